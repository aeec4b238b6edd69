/*
 * Opens the list of the player's opened programs, or shows an OK popup when no program has been
 * opened yet; the popup's OK callback only closes it again.
 */
using UnityEngine;

public class HQManageProgramsButtonER: WidgetEventReceiver
{
	//----------------------------------------------------------------
	public HQManageProgramsButtonER() {} // HQManageProgramsButtonER()
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		// With zero opened program IDs the popup branch runs instead of an empty list.
		if (GamePlayerScriptRef.Player.OpenedPgmsIDs.Count > 0) {
			// No solar system element is chosen here; the list type alone asks for the player's
			// opened programs.
			SceneOrchestratorScriptRef.AddHQSolarSystemListOverlayToBaseScreen(SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED, HQPgmCtgsOpenedPgmsListOverlay.ListType.PlayerOpenedPrograms);
		} else {
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(
			"BaseScreens/InGameBaseScreen",
			GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_PGMS_OPENED_YET_CLICK_EARTH"),
			new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked),
			true);
		}
		
	} // OnClick()
	
	//--------------------------------------------------------------------
	private void OnOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
	} // OnOKButtonClicked()
	
} // End of HQManageProgramsButtonER
