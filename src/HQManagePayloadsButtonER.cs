/*
 * Opens the payload management list when the player owns at least one payload. Otherwise it shows
 * a small OK popup saying none are available, and that popup's OK callback removes it as the
 * topmost overlay.
 */
using UnityEngine;

public class HQManagePayloadsButtonER: WidgetEventReceiver
{
	//----------------------------------------------------------------
	public HQManagePayloadsButtonER() {} // HQManagePayloadsButtonER()
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		// Only the count is tested, so an empty list leads to the popup rather than to an empty
		// overlay.
		if (GamePlayerScriptRef.Player.GetAllPayloadsMissionComponentsIDs(true).Count > 0) {
			SceneOrchestratorScriptRef.AddHQMngeMsnCmpsListOverlayToBaseScreen(HQOpnRckPgmMngeMsnCmpsListOverlay.ManageMissionComponentsListType.PayloadsOnly);
		} else {
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(
			"BaseScreens/InGameBaseScreen",
			GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_PAYLOADS_AVAILABLE"),
			new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked),
			true);
		}
		
	} // OnClick()
	
	//--------------------------------------------------------------------
	private void OnOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
	} // OnOKButtonClicked()
	
} // End of HQManagePayloadsButtonER
