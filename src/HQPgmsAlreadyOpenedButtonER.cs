/// <summary>
/// On click, shows a small OK popup on the in-game base screen. It has a localized information
/// title and two localized messages on separate lines, and pressing OK removes the topmost overlay.
/// </summary>
public class HQPgmsAlreadyOpenedButtonER : WidgetEventReceiver
{
	private void OnClick()
	{
		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
		                                                                               GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
		                                                                               GameWorldScriptRef.GetCommonGameWorldOrUIString("PGM_ALREADY_OPENED") + "\n" + GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECT_MSN_CNFG_RIGHT_PANEL"),
		                                                                               this.OnOKButtonClicked, false);
	}
	
	private void OnOKButtonClicked()
	{	
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
