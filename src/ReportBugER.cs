/*
 * Asks the player to confirm opening a bug report. On Yes it closes the popup first and then opens
 * two external forum pages in the default browser through Application.OpenURL. On No it only
 * closes the popup.
 */
using UnityEngine;

public class ReportBugER : WidgetEventReceiver {

	#region Event Receiver
	void OnClick() {
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("OPEN_BUG_REPORT"), GameWorldScriptRef, OnReportBugYesButtonClicked, OnReportBugNoButtonClicked, true, false);
	}
	#endregion
	
	void OnReportBugYesButtonClicked() {
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		Application.OpenURL("http://www.forum-one.example/forums/tt.asp?forumid=1312");
      Application.OpenURL("http://www.forum-two.example/forum/viewforum.php?f=262");
	}
	
	void OnReportBugNoButtonClicked() {
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false); 
	}		
}
