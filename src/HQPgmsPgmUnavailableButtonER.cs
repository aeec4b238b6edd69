/// <summary>
/// On click, checks whether the category of the overlay's selected program can be opened with the
/// player's achieved goals. The overlay's IDs are read at click time. If the category can be
/// opened, it shows the missing-requirements overlay for that program. Otherwise it shows an OK
/// popup saying the category cannot be opened yet, and pressing OK removes the topmost overlay.
/// </summary>
public class HQPgmsPgmUnavailableButtonER : WidgetEventReceiver
{
	public HQPgmsOverlay HQPgmsOverlay;
	
	private void OnClick()
	{
		ProgramsManager PgmsManagerScript = GameWorldScriptRef.ProgramsManagerRef;
		
		bool canOpenProgramCategory = PgmsManagerScript.CanOpenProgramCategory(HQPgmsOverlay.SelectedPgmCtgID, GamePlayerScriptRef.Player.GoalsAchievedIDs);
		string errMsg = string.Empty;
		
		if(canOpenProgramCategory)
		{
			SceneOrchestratorScriptRef.AddHQMissingReqsOverlayToBaseScreen(HQMissingReqsOverlay.HQMissingReqsOverlayType.MissingReqsPgm,
			                                                               HQPgmsOverlay.SelectedPgmCtgID,
			                                                               HQPgmsOverlay.SelectedPgmID);
		}
		else
		{
			errMsg = "This program belongs to a program category that cannot be opened yet due to unfulfilled goals.";
			
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
			                                                                               GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			                                                                               errMsg,
			                                                                               this.OnOKButtonClicked, false);
		}
	}
	
	private void OnOKButtonClicked()
	{	
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
