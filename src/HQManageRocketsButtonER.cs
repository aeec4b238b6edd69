/*
 * Opens the rocket management list when the player has at least one rocket. Otherwise it asks a
 * yes/no question: yes replaces the popup with the rocket program list, and no just closes the
 * popup.
 */
using UnityEngine;

public class HQManageRocketsButtonER: WidgetEventReceiver
{
	//----------------------------------------------------------------
	public HQManageRocketsButtonER() {} // HQManageRocketsButtonER()
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		// Only whether the returned list is empty matters here.
		if (GamePlayerScriptRef.Player.GetAllRocketsMissionComponentsIDs(true).Count > 0) {
			SceneOrchestratorScriptRef.AddHQMngeMsnCmpsListOverlayToBaseScreen(HQOpnRckPgmMngeMsnCmpsListOverlay.ManageMissionComponentsListType.RocketsOnly);
		} else {
			SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen(
			"BaseScreens/InGameBaseScreen",
			GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_ACTIVE_ROCKET_PROGRAMS"),
			GameWorldScriptRef,
			new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnYesButtonClicked),
			new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnNoButtonClicked),
			true,
			false);
		}
		
	} // OnClick()
	
	//--------------------------------------------------------------------
	private void OnYesButtonClicked()
	{
		// The question popup is removed before the rocket program list is added, so the question
		// does not stay above the new overlay.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		SceneOrchestratorScriptRef.AddHQOpnRckPgmListOverlayToBaseScreen();
		
	} // OnYesButtonClicked()
	
	//--------------------------------------------------------------------
	private void OnNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
	} // OnNoButtonClicked()
	
} // End of HQManageRocketsButtonER
