/*
 * Info button that shows, in a small OK popup, the description of the mission component selected
 * in the R&D results overlay. The popup's OK button only closes it.
 */
using UnityEngine;

public class ETRDResultsInfoButtonER : WidgetEventReceiver
{
    public ETRDResultsOverlay ETRDResultsOverlayScriptRef;


    private void OnClick()
    {
        // The component ID is read at click time, so the text follows the overlay's current
        // selection.
        string msnCmpDescription = GameWorldScriptRef.MissionComponentsManagerRef.GetMissionComponentDescription(ETRDResultsOverlayScriptRef.CurrSelectedMsnCmpID);

        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), msnCmpDescription,
                                                                             new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), true);
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
