/*
 * Receiver for the multiple mission configurations button on a program row: a click shows an
 * information popup, and its OK handler closes that popup by removing the topmost overlay.
 */
using UnityEngine;

public class HQPgmCtgsPgmMultiMsnCnfgsButtonER : WidgetEventReceiver
{
	private void OnClick()
	{
        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(PrefabDefines.InGameBaseScreen, GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                                                                                GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECTED_PGM_MORE_ONE_MSN_CNFG"), OnOKButtonClicked);
	}

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }
}
