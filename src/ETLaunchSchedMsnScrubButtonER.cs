/*
 * Scrub button that asks for a yes/no confirmation. On yes, it cancels the displayed scheduled
 * mission with a refund and redraws the launch overlay; on no, it only closes the popup.
 */
using UnityEngine;

public class ETLaunchSchedMsnScrubButtonER : WidgetEventReceiver
{
    public ETLaunchSchedMsnsOverlay ETLaunchSchedMsnsOverlayRef;


    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRM_SCRUB"), GameWorldScriptRef, new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnYesButtonClicked), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnNoButtonClicked), true, false);
    }

    private void OnYesButtonClicked()
    {
        // The confirmation popup is removed first, so the refresh below works on the launch
        // overlay.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

        Player player = GamePlayerScriptRef.Player;
        ScheduledMissionBase schedMsn = ETLaunchSchedMsnsOverlayRef.CurrScheduledMission;

        // The refund takes every rocket and payload ID that the configuration and the assigned
        // rockets resolve to. These IDs are looked up before the mission is cancelled.
        player.CancelScheduledMissionAndGiveARefund(schedMsn.ID, GameWorldScriptRef.MissionsConfigurationsManagerRef.GetAllMissionComponentsRocketsAndPayloadsIDs(schedMsn.PgmCtgID, schedMsn.PgmID, schedMsn.MsnCnfgID, schedMsn.AssignedRocketsIDs), GameWorldScriptRef.MissionsConfigurationsManagerRef);

        // The refresh loads the next scheduled or postponed mission. If none remain, it closes the
        // overlay and shows the no-more-missions popup.
        ETLaunchSchedMsnsOverlayRef.ForceRefreshScreen();
    }

    private void OnNoButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
