/*
 * Drives ending a season from the world map. A click first checks for scheduled missions whose
 * components are not assigned, and if any exist it sends the player to the vehicle assembly
 * building. Otherwise it asks for confirmation, with a different message when SET personnel are
 * still available. Confirming auto-saves in single-player modes and advances the season. It then
 * opens the first follow-up that applies: research results, resuming missions in progress,
 * launching scheduled missions, or ending the turn.
 */
using UnityEngine;

public class WMEndSeasonButtonER : WidgetEventReceiver
{
	void OnClick()
	{
		Debug.Log("End season!");
		ProceedToEndSeason();
	}
	
	private void CheckSuggestionsForEndOfFirstSeason()
	{
		var player = GamePlayerScriptRef.Player;
		
		var astrCenterState = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.AstronautCenter);
		var mcState = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.MissionControl);
		var vabState = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding);
		
		var count = 0;
		count += astrCenterState.ConstructionHasNotBegunYet() ? 1 : 0;
		count += mcState.ConstructionHasNotBegunYet() ? 1 : 0;
		count += vabState.ConstructionHasNotBegunYet() ? 1 : 0;
		
		// Check for new player and display an additional warning if necessary.
		if (count > 0)
		{
			var msg =  "The following building" + (count > 1 ? "s aren't" : " isn't") + " under construction yet:\n";
			msg += !astrCenterState.IsUnderConstruction() ? "* Astronaut Center.\n" : string.Empty;
			msg += !mcState.IsUnderConstruction() ? "* Mission Control Center.\n" : string.Empty;
			msg += !vabState.IsUnderConstruction() ? "* Vehicle Assembly Building.\n" : string.Empty;
			msg += "We strongly suggest you start the construction process for " + (count > 1 ? "these" : "this") + " building" + (count > 1 ? "s" : string.Empty)
				+ " before ending this season. Do you still want to proceed?";
			
			SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen",
			                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("WARNING"),
			                                                                                  msg,
			                                                                                  GameWorldScriptRef,
			                                                                                  OnEndCurrentSeasonYesButtonClicked,
			                                                                                  OnSuggestionsForFirstSeasonNoButtonClicked,
			                                                                                  true,
			                                                                                  false);
		}
	}
	
	void OnSuggestionsForFirstSeasonNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	
	private void ProceedToEndSeason()
	{
		var player = GamePlayerScriptRef.Player;
		
		// Called before the scheduled-mission checks that follow.
		player.PrepareToFetchScheduledMissions();
		
		// Unassembled scheduled missions take priority. Instead of a confirmation, an OK popup
		// leads to the assembly building, and the season is not ended.
		if (player.HasScheduledMissions() && (!player.AreMissionComponentsFromScheduledMissionsAssigned()))
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen",
			                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("UNASSEMBLED_MISSIONS_REDIRECTING_VAB"),
			                                                                     OnRedirectToVehicleAssemblyBuildingOKButtonClicked,
			                                                                     true);
		}
		else if (player.GetPersonnelAvailableCount(PersonnelManager.EmployeeTypeT.SET) > 0)
		{
			// Any available SET personnel, even a count of 1, swap the confirmation text for the
			// unassigned-SET warning. Both yes buttons end the season in the same way.
			SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen",
			                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
			                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("WARNING_UNASSIGNED_SET"),
			                                                                                  GameWorldScriptRef,
			                                                                                  OnEndCurrentSeasonYesButtonClicked,
			                                                                                  OnEndCurrentSeasonNoButtonClicked,
			                                                                                  true,
			                                                                                  false);
		}
		else
		{
			SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/WorldMapBaseScreen",
			                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
			                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("END_CURRENT_SEASON"),
			                                                                                  GameWorldScriptRef,
			                                                                                  OnEndCurrentSeasonYesButtonClicked,
			                                                                                  OnEndCurrentSeasonNoButtonClicked,
			                                                                                  true,
			                                                                                  false);
		}
	}
	
	void OnRedirectToVehicleAssemblyBuildingOKButtonClicked()
	{
		// The popup is removed before the new scene is pushed with the assembly building overlay.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		SceneOrchestratorScriptRef.PushSceneInGameScreenAndAddVABMainOverlayToBaseScreen();
	}
	
	/////////////////////////////////////////////////////////////
	/// End season action related methods
	/////////////////////////////////////////////////////////////
	void OnEndCurrentSeasonYesButtonClicked()
	{
		Debug.Log("Ending season.");
		
		// The auto-save happens before the season advances, and only in single-player modes.
		if (GameModeT.IsSinglePlayerGameMode(GameWorldScriptRef.GameMode))
		{
			GameWorldScriptRef.SaveDataAutoSave();
		}
		
		var player = GamePlayerScriptRef.Player;
		
		player.AdvanceSeasonRightAfterEndSeason(GameWorldScriptRef);
		// Called after the season advances and before the checks below that ask about missions in
		// progress.
		player.PrepareToFetchMissionsInProgress();
		
		// Follow-up screens are chosen in a fixed priority, and only one of them opens: components
		// scheduled for research first, then missions in progress, then scheduled missions to
		// launch.
		if (player.HasMissionComponentsScheduledForRD())
		{
			SceneOrchestratorScriptRef.ChangeSceneInGameScreenAndAddETRDResultsOverlayToBaseScreen();
		}
		else if (player.HasMissionsInProgressToFetch())
		{
			SceneOrchestratorScriptRef.ChangeSceneInGameScreenAndAddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType.ResumeOngoingMission);
		}
		else if (player.HasScheduledMissions())
		{
			SceneOrchestratorScriptRef.ChangeSceneInGameScreenAndAddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType.LaunchMission);
		}
		else
		{
			// With nothing else to show, this branch closes the popup and ends the turn. It then
			// goes either to the interseason overlay or back to the multiplayer lobby.
			SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
			SceneOrchestratorScriptRef.EndTurnAndChangeSceneInGameScreenAndAddETInterseasonOverlayToBaseScreenOrMoveBackToMPLobby(GameWorldScriptRef, PBEMManagerScriptRef);
		}
	}
	
	void OnEndCurrentSeasonNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
