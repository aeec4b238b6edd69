/*
 * Info button on the launch overlay that shows the name and description of the displayed scheduled
 * mission in a small OK popup.
 */
using UnityEngine;

public class HQLaunchSchedMsnInfoButtonER : WidgetEventReceiver
{
    public ETLaunchSchedMsnsOverlay ETLaunchSchedMsnsOverlayScriptRef;


    private void OnClick()
    {
        // The mission is read at click time, so the popup matches whatever the launch overlay
        // shows after its last refresh.
        ScheduledMissionBase currScheduledMisson = ETLaunchSchedMsnsOverlayScriptRef.CurrScheduledMission;

        string schedMissionName = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationName(currScheduledMisson.PgmCtgID, currScheduledMisson.PgmID, currScheduledMisson.MsnCnfgID);
        string schedMissionDescription = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationDescription(currScheduledMisson.PgmCtgID, currScheduledMisson.PgmID, currScheduledMisson.MsnCnfgID);

        // The mission name becomes the popup title and its description the body. The OK callback
        // only removes the popup.
        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", schedMissionName, schedMissionDescription,
                                                                             new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), true);
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
