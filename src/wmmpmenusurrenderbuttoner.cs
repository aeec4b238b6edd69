/*
 * Confirms a multiplayer surrender through a yes/no pop-up. On yes, it closes the pop-up and
 * closes out the turn data in the game world. It then passes the game stream, misc data, invite
 * code and resign turn to the PBEM manager, along with the orchestrator and the base screen path.
 */
using UnityEngine;

public class WMMPMenuSurrenderButtonER : WidgetEventReceiverWorldMapMenu 
{	
	#region Functions - Unity event functions
	#endregion	
	
	#region Functions - Event handling
	private void OnClick()
	{							
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen",
			GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRM_ABANDON_GAME"),
			GameWorldScriptRef,
			OnSurrenderYesButtonClicked, OnSurrenderNoButtonClicked, true, false);
	}
	
	private void OnSurrenderYesButtonClicked()
	{
		// The pop-up is removed before the end-turn update and upload start.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);					
		
		string inviteCode;
		int resignTurn;
		// This fills inviteCode and resignTurn through out parameters, and the next call consumes
		// them; an empty string is passed as the last argument.
		this.GameWorldScriptRef.UpdateMultiplayerFilestreamEndTurn(out inviteCode, out resignTurn, string.Empty);
		
		// resignTurn is sent as its decimal string, for example 12 becomes "12".
		this.PBEMManagerScriptRef.UploadGameInstanceResignedGameAndPopScene(this.GameWorldScriptRef.GetMPGameMemoryStreamForReading(), this.GameWorldScriptRef.MiscDataFromMPGame, inviteCode, resignTurn.ToString(), SceneOrchestratorScriptRef, "BaseScreens/WorldMapBaseScreen");				
	}	
	
	private void OnSurrenderNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	#endregion	
}
