/*
 * Shows an OK popup telling the player that the selected program category is already open.
 * Clicking OK removes just that popup.
 */
using UnityEngine;

public class HQPgmCtgsPgmAlrdyOpButtonER : WidgetEventReceiver
{
    public HQPgmCtgsOverlay HQPgmCtgsOverlay;
    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("PGM_CTG_ALREADY_OPENED"), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), false);
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }
}
