/*
 * Handles the scrub button on a mission row. A click asks for confirmation in a yes/no popup. Yes
 * cancels the row's mission with a refund and closes the popup, and no only closes the popup.
 */
using UnityEngine;

public class VABMainMissionEntryScrubButtonER : WidgetEventReceiver 
{
	public VABMainMissionEntry VABMainMissionEntry;
	
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		// Make sure you pass 'true' to addAsOverlay, so that you create a base screen for
		// the overlay itself, such that the InGameBaseScreen is not accidentaly exposed to this overlay.
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
		                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
		                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRM_CANCEL_MISSION"),
		                                                                                  GameWorldScriptRef,
		                                                                                  OnScrubMissionPopupYesButtonClicked,
		                                                                                  OnScrubMissionPopupNoButtonClicked,
		                                                                                  true,
		                                                                                  false);
	}
	
	void OnScrubMissionPopupYesButtonClicked()
	{
		var player = GamePlayerScriptRef.Player;
		var msn = VABMainMissionEntry.ScheduledMission;
		
		// The refund covers every rocket and payload ID of the configuration. These are resolved
		// using the rockets currently assigned to the mission, which is fetched again by ID from
		// the player rather than taken from the row itself.
		player.CancelScheduledMissionAndGiveARefund(msn.ID,
		                                            GameWorldScriptRef.MissionsConfigurationsManagerRef.GetAllMissionComponentsRocketsAndPayloadsIDs(msn.PgmCtgID,
		                                                                                                                                             msn.PgmID,
		                                                                                                                                             msn.MsnCnfgID,
		                                                                                                                                             player.GetScheduledOrInProgressMission(msn.ID).AssignedRocketsIDs),
		                                            GameWorldScriptRef.MissionsConfigurationsManagerRef);
		
		// Closes the confirmation popup only after the cancellation has been applied.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	
	void OnScrubMissionPopupNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
