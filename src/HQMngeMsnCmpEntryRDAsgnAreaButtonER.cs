/*
 * Answers a click on the dummy assignment area with an OK popup saying the rocket program must be
 * opened before SET staff can be assigned. OK dismisses the popup.
 */
using UnityEngine;

public class HQMngeMsnCmpEntryRDAsgnAreaButtonER : WidgetEventReceiver
{
    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", "Information", "The rocket program needs to be opened first before attempting to assign SET personnel to it.", new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), true);
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }
}
