/*
 * Handles confirm on the VAB assignments screens and moves to the next step. From mission control,
 * it opens the flight crew screen when the configuration's flight crew layout has slots, and
 * finishes otherwise; from flight crew it always finishes. Finishing in the first season deducts
 * the mission cost, shows an information popup and waits for its OK. Later seasons go straight to
 * RemoveAssignmentOverlayAndContinue, which closes the screen or pops the scene.
 */
using UnityEngine;

public class VABAssignmentsConfirmButtonER : WidgetEventReceiver 
{	
	public VABAssignmentsOverlay VABAssignmentsOverlayRef;
	
	void OnClick()
	{
		// when zero slots, don't add flight crew screen
		bool displayDoneInformationDialog = false;

		if (VABAssignmentsOverlay.IsMissionControlAssignmentOverlay(VABAssignmentsOverlayRef.AssignmentsOverlayType))
		{
			MissionsConfigurationsManager missionConfigurationsManagerRef = GameWorldScriptRef.MissionsConfigurationsManagerRef;
			MissionAssignmentsManager missionAssigmentsManagerRef =  GameWorldScriptRef.MissionAssignmentsManagerRef;
			
			// The slot count comes from the flight crew layout of the selected program category,
			// program and mission configuration.
			int numSlots = missionAssigmentsManagerRef.GetNumSlots(missionConfigurationsManagerRef.GetMissionConfigurationFlightCrewLayoutID(VABAssignmentsOverlayRef.SelectedPgmCtgID, VABAssignmentsOverlayRef.SelectedPgmID, VABAssignmentsOverlayRef.SelectedMsnCnfgID));	
			
			if (numSlots > 0)
			{
				AddFlightCrewAssignmentOverlay();
			}
			else
			{
				displayDoneInformationDialog = true;
			}
		}
		else if (VABAssignmentsOverlay.IsFlightCrewAssignmentOverlay(VABAssignmentsOverlayRef.AssignmentsOverlayType))
		{
			displayDoneInformationDialog = true;
		}
		
		if (displayDoneInformationDialog)
		{
			DisplayAssignmentDoneInformationDialog();
		}
			
	}
	
	private void AddFlightCrewAssignmentOverlay()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		// The assignments screen is a base overlay with its layout overlay above it, so a second
		// removal clears it in every season.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		string flightCrewViewPath = 
			SceneOrchestratorScriptRef.GetVABAssignmentsOverlayFlightCrewPath(
				GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationFlightCrewLayoutID(VABAssignmentsOverlayRef.SelectedPgmCtgID, VABAssignmentsOverlayRef.SelectedPgmID, VABAssignmentsOverlayRef.SelectedMsnCnfgID), false);
		
		// The new screen keeps the season phase: a first-season screen leads to
		// FlightCrewForFirstSeason, any other to the subsequent-season type, with the same
		// selections, season and pop-scene flag.
		SceneOrchestratorScriptRef.AddVABAssignmentsOverlayToBaseScreen(VABAssignmentsOverlay.IsFirstSeasonAssignment(VABAssignmentsOverlayRef.AssignmentsOverlayType) ? 
			VABAssignmentsOverlay.AssignmentsOverlayT.FlightCrewForFirstSeason : VABAssignmentsOverlay.AssignmentsOverlayT.FlightCrewForSubsequentSeason, flightCrewViewPath, 
			VABAssignmentsOverlayRef.SelectedSchedMsnID, VABAssignmentsOverlayRef.SelectedPgmCtgID, VABAssignmentsOverlayRef.SelectedPgmID, VABAssignmentsOverlayRef.SelectedMsnCnfgID, VABAssignmentsOverlayRef.SelectedSeason, 
			GameWorldScriptRef.MissionsConfigurationsManagerRef, VABAssignmentsOverlayRef.MustPopSceneWhenBackButtonIsPressed);
	}
	
	private void DisplayAssignmentDoneInformationDialog()
	{
		string messageText = string.Empty;
		
		// show confirmation popup
		if (VABAssignmentsOverlayRef.IsAssignmentsOverlayForFirstSeason())
		{
			MissionsConfigurationsManager missionConfigurationsManagerRef = GameWorldScriptRef.MissionsConfigurationsManagerRef;
			Player player = GamePlayerScriptRef.Player;
			ScheduledMissionBase scheduledMission = player.GetScheduledOrInProgressMission(VABAssignmentsOverlayRef.SelectedSchedMsnID);
			
			// apply cost of mission (with reductions for tasks completed) to player's funds
			float missionCost = missionConfigurationsManagerRef.GetMissionConfigurationTotalCostWithReductionsForTasksAchieved(VABAssignmentsOverlayRef.SelectedPgmCtgID, VABAssignmentsOverlayRef.SelectedPgmID, VABAssignmentsOverlayRef.SelectedMsnCnfgID,
				scheduledMission.AssignedRocketsIDs, player);
			// The cost is deducted when the dialog is built, before the player presses OK; the
			// popup only reports it, so a cost of 12.5 is shown as $12.5.
			player.SubstractFromFunds(missionCost);
			
			messageText = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_HAS_BEEN_ASSEMBLED") + "\n" + 
							StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(missionCost) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("DEDUCTED_FROM_YOUR_FUNDS");

			// OnConfirmationPopupOKButtonClicked runs when OK is pressed, so closing the screen
			// waits until then.
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), messageText, OnConfirmationPopupOKButtonClicked, true);
		}
		else
		{
			RemoveAssignmentOverlayAndContinue();
		}	
	}
	
	private void OnConfirmationPopupOKButtonClicked()
	{
		// Removes the popup first so the two removals that follow reach the assignments overlays.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

		RemoveAssignmentOverlayAndContinue();
	}
	
	private void RemoveAssignmentOverlayAndContinue()
	{
		if (VABAssignmentsOverlay.IsFirstSeasonAssignment(VABAssignmentsOverlayRef.AssignmentsOverlayType))
		{
			// Only first-season assignments mark the scheduled mission as assembled, reading it as
			// a ScheduledMissionToLaunch.
			ScheduledMissionToLaunch scheduledMissionToUpdateAsRef =  GamePlayerScriptRef.Player.GetNonCancelledScheduledMission(VABAssignmentsOverlayRef.SelectedSchedMsnID) as ScheduledMissionToLaunch;
			scheduledMissionToUpdateAsRef.ScheduledMissionState = ScheduledMissionStateT.SCHED_MSN_STATE_ASSEMBLED;
			
			// The flag stored when the screen was opened decides whether to leave the scene or
			// close back to the parent mission overlay.
			if (VABAssignmentsOverlayRef.MustPopSceneWhenBackButtonIsPressed)
			{
				SceneOrchestratorScriptRef.PopScene(true, true);	
			}
			else
			{
				// remove current overlay 
				SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);	
				SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
				
				// will end up displaying the parent mission overlay...
			}
		}
		else
		{
			// remove current overlay 
			SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);	
			SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
			
			// will end up displaying the mission control overlay...
		}
	}
	
	private void OnNoMoreScheduledMissionsPopupOKButtonClicked()
	{
		SceneOrchestratorScriptRef.PopScene(true, true);	
	}
}
