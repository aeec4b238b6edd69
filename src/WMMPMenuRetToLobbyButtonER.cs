using UnityEngine;

/// <summary>
/// Returns to the multiplayer lobby after uploading the local game state.
/// </summary>
public class WMMPMenuRetToLobbyButtonER : WidgetEventReceiverWorldMapMenu 
{
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		// Message: This is an action that, if done, will discard
		// any modification to the game world remote storage (as the only working copy is in the local one).
		// So, please, prompt to the user that he/she should make use of the "Save Progress" button to prevent this.
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen",
		                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
		                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRM_RETURN_TO_MP_LOBBY"),
		                                                                                  GameWorldScriptRef,
		                                                                                  OnGoBackToMultiplayerLobbyYesButtonClicked,
		                                                                                  OnGoBackToMultiplayerLobbyNoButtonClicked,
		                                                                                  true,
		                                                                                  false);
	}
	
	void OnGoBackToMultiplayerLobbyYesButtonClicked()
	{
		// The confirmation popup is removed before the upload begins.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

		string md5CheckSum;
		int filestreamLength;

		// Fills in the checksum and stream length before uploading; only the length is sent.
		GameWorldScriptRef.UpdateMultiplayerFilestreamUpdateProgress(out md5CheckSum, out filestreamLength);
		
		PBEMManagerScriptRef.UploadGameInstanceInProgressAndPopScene(GameWorldScriptRef.GetMPGameMemoryStreamForReading(),
		                                                             GameWorldScriptRef.MiscDataFromMPGame,
		                                                             GameWorldScriptRef.PBEMLoginName,
		                                                             filestreamLength.ToString(),
		                                                             SceneOrchestratorScriptRef,
		                                                             "BaseScreens/WorldMapBaseScreen");	
	}
	
	void OnGoBackToMultiplayerLobbyNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
