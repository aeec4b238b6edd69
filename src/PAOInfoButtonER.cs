/// <summary>
/// On click shows a small OK popup with the office title and a fixed advice text, and pressing OK
/// removes the topmost overlay again.
/// </summary>
public class PAOInfoButtonER : WidgetEventReceiver
{
	private void OnClick()
	{
		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("PUBLIC_AFFAIRS_OFFICE"), "This window will display advice related to both the short term and long term goals.", OnOKButtonClicked, true);
	}
	
	private void OnOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
