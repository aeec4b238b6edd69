/*
 * Drives one headquarters button whose meaning switches between scheduling, unscheduling and
 * scrubbing a mission configuration. SetValues stores the mode and mission ID and relabels the
 * button, and a click dispatches on the stored mode. Every mode opens a popup on the in-game base
 * screen instead of acting at once, and the real change happens only in that popup's callback. The
 * selected category, program and configuration are read from the HQMsnCnfgsOverlay reference when
 * each handler runs. Every callback closes the topmost overlay, and most callbacks that change the
 * player's missions then refresh that overlay.
 */
using UnityEngine;

public class HQSchedMissionButtonER : WidgetEventReceiver {

	/// <summary>
	/// Percentage that a component's current reliability must reach to avoid the low-reliability
	/// warning; a value strictly below it counts as unreliable.
	/// </summary>
	private const float MinReliabilityThreshold = 80f;
   
   /// <summary>
   /// SetValues picks the mode, and both the label lookup and OnClick dispatch on it.
   /// </summary>
   public enum State { ScheduleMission, UnscheduleMission, CancelScheduledAndAssembledMission };

   /// <summary>
   /// Supplies the selected category, program, configuration, cost, default rockets and staffing
   /// needs that every handler reads at the moment it runs.
   /// </summary>
   public HQMsnCnfgsOverlay HQMsnCnfgsOverlay;
   public UILabel Label;

	private State _state;
	/// <summary>
	/// Only the scrub path and the assemble-now path use this ID, to look up the player's scheduled
	/// or in-progress mission.
	/// </summary>
	private int _msnID;

	/// <summary>
	/// Must run before the first click, because OnClick and the popup callbacks rely on the stored
	/// mode and ID. The label text comes from the game world string table; a mode outside the three
	/// known ones leaves the label empty.
	/// </summary>
	public void SetValues(State state, int msnID, GameWorld gameWorld) {
		_state = state;
		_msnID = msnID;
		string label = string.Empty;
		if (_state == State.ScheduleMission) {
			label = gameWorld.GetCommonGameWorldOrUIString("SCHEDULE_MISSION");
		} else if (_state == State.UnscheduleMission) {
			label = gameWorld.GetCommonGameWorldOrUIString("UNSCHED_MISSION");
		} else if (_state == State.CancelScheduledAndAssembledMission) {
			label = gameWorld.GetCommonGameWorldOrUIString("SCRUB_MISSION");
		}
		Label.text = label;
	}

   private void OnClick() {
		// A mode other than the three listed falls through every branch and the click does
		// nothing.
		if (_state == State.ScheduleMission) {
			OnClickScheduleMission();
		} else if (_state == State.UnscheduleMission) {
			OnClickUnscheduleMission();
		} else if (_state == State.CancelScheduledAndAssembledMission) {
			OnClickScrubMission();
		}  
   }

	/// <summary>
	/// Runs the checks in priority order and shows the message for the first check that fails. A
	/// blocking failure gets a single-OK popup whose callback only closes it. Only when no blocking
	/// check fails does the player get a three-choice popup: assemble now, assemble later, or
	/// cancel.
	/// </summary>
	private void OnClickScheduleMission() {
      Player player = GameWorldScriptRef.GamePlayerScriptRef.Player;
      string pgmCtgID = HQMsnCnfgsOverlay.SelectedPgmCtgID;
      string pgmID = HQMsnCnfgsOverlay.SelectedPgmID;
      int msnCnfgID = HQMsnCnfgsOverlay.SelectedMsnCnfgID;
      SpaceCenterBuildingState vabState = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding);
      string okButtonText = string.Empty;
      string noButtonText = string.Empty;
      string option3Text = string.Empty;
      string title = GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION");
      string message;
      MessagePopupOverlayGameLogic.PopupTypeT popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpInvalid;
      // Without a constructed vehicle assembly building none of the mission checks run, and the
      // player only gets the construct-it-first message.
      if (vabState.HasBeenConstructed()) {
            MissionsConfigurationsManager missionsConfigurationsManager = GameWorldScriptRef.MissionsConfigurationsManagerRef;
            MissionComponentsManager missionComponentsManager = GameWorldScriptRef.MissionComponentsManagerRef;
            int numMissionsScheduledOrInProgess = player.GetNumScheduledMissions();
            float msnCnfgCost = HQMsnCnfgsOverlay.MsnCnfgCost;
            // IDs of every rocket and payload the configuration needs, built from the player's
            // default rockets for it; the availability check below uses them.
            System.Collections.Generic.List<string> rocketsAndPayloadsIds = missionsConfigurationsManager.GetAllMissionComponentsRocketsAndPayloadsIDs(pgmCtgID, pgmID, msnCnfgID, player.GetDefaultRocketsForMsnCnfgAsStringList(pgmCtgID, pgmID, msnCnfgID, missionsConfigurationsManager));
            System.Collections.Generic.List<string> notAvailOrScheduledMCRockets = new System.Collections.Generic.List<string>();
            // Receives the unavailable count from the availability check, then is overwritten by
            // the low-reliability count if that branch is reached.
            int count; 

            // Retrieving flight controllers
            int numFlightControllersRequired = HQMsnCnfgsOverlay.NumFlightControllersRequired;
            int numEmployeesMissionConfigurationsInProgress = player.GetNumEmployeesRequiredForMissionsInProgress(GameWorldScriptRef.MissionsConfigurationsManagerRef, GameWorldScriptRef.MissionAssignmentsManagerRef, GameWorldScriptRef.MissionsSimulationsManagerRef, GameWorldScriptRef.GoalsManagerRef, PersonnelManager.EmployeeTypeT.MISSIONCONTROL, false);
            int numEmployeesMissionConfigurationsScheduled = player.GetNumEmployeesRequiredForScheduledMissions(GameWorldScriptRef.MissionsConfigurationsManagerRef, GameWorldScriptRef.MissionAssignmentsManagerRef, PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
            int numEmployeesMissionConfigScheduledOrInProgress =  numEmployeesMissionConfigurationsInProgress + numEmployeesMissionConfigurationsScheduled;
            int totalNumMCs = player.GetPersonnelAvailableOrAssignedCount(PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
            // Free flight controllers equal staff minus those committed to in-progress and
            // scheduled missions. Staff in training are already excluded from the total. For
            // example, 10 total, 3 in progress and 2 scheduled leaves 5. The result can go
            // negative, and then the comparison below simply fails.
            int availableMCs = totalNumMCs - numEmployeesMissionConfigScheduledOrInProgress;

            // Retrieving astronauts
            int numAstronautsRequired = HQMsnCnfgsOverlay.NumAstronautsRequired;

            // Determining if the player meets dependencies to schedule/execute the mission
            bool playerFullfillsStrictGoalsDependencies = missionsConfigurationsManager.PlayerFullfillsStrictGoalsDependencies(player, HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID);
            bool playerFullfillsPermanentMsnCmpsDependencies = missionsConfigurationsManager.PlayerFullfillsPermanentMsnCmpsDependencies(player, HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID);
            System.Collections.Generic.List<string> noncompleteGoals = new System.Collections.Generic.List<string>();

            // A season limit of zero blocks scheduling outright, before any comparison with
            // missions already scheduled or running. With a limit of 3 and 3 missions scheduled or
            // in progress, the next branch blocks instead.
            if (player.MaxNumLaunchesAllowedNextSeason == 0) {
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_MISSIONS_CAN_BE_ASSEMBLED_AND_LAUNCHED");
            }
            else if (numMissionsScheduledOrInProgess >= player.MaxNumLaunchesAllowedNextSeason)
            {
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("MAX_NUMBER_OF_MISSIONS_REACHED");
            }
            else if (player.AreMissionComponentsUnavailable(rocketsAndPayloadsIds, out notAvailOrScheduledMCRockets, out count)) {
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CANNOT_BE_SCHEDULED_BECAUSE_MSN_CMPS");
                message += GameWorldScriptRef.GetCommonGameWorldOrUIString("IS_ARE") + " ";
                message += GameWorldScriptRef.GetCommonGameWorldOrUIString("CURRENTLY_UNAVAILABLE") + " ";
                message += GameWorldScriptRef.GetCommonGameWorldOrUIString("SEASON_S");
                message += ":\n";
                foreach (string s in notAvailOrScheduledMCRockets) {
                    message += "\n-" + missionComponentsManager.GetMissionComponentName(s);
                }

                
            } else if (!missionsConfigurationsManager.PlayerCanAffordMissionConfigurationTotalCostWithReductionsForTasksAchieved(HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID, HQMsnCnfgsOverlay.DefaultRocketsForSelectedMsnCnfg, player)) {
                  // The affordability test is delegated to the configuration manager, while the
                  // message quotes the overlay's MsnCnfgCost, so the two figures come from
                  // different sources.
                  popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                  message = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_COST_IS") + " " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(msnCnfgCost) + ". " + GameWorldScriptRef.GetCommonGameWorldOrUIString("NOT_ENOUGH_FUNDS_MISSION");
            } else if (numFlightControllersRequired > totalNumMCs) {
                  // Rejects a configuration that needs more flight controllers than the player has
                  // in total, before the next branch checks how many are still free.
                  popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                  message = GameWorldScriptRef.GetCommonGameWorldOrUIString("NEED_AT_LEAST") + " " + numFlightControllersRequired + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CONTROLLERS_AVAILABLE_IN_ORDER_TO_SCHED");
            } else if (availableMCs < numFlightControllersRequired) {
                // With 10 flight controllers, 3 committed to missions in progress, 2 to scheduled
                // missions and 6 required, the total check passes (6 ≤ 10), but this one fails
                // because only 5 are free. The message reports both committed counts.
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("EVEN_THOUGH") + " " + totalNumMCs + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("AVAILABLE_FLIGHT_CONTROLLERS_YOU_CANNOT") + " " + numEmployeesMissionConfigurationsInProgress.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CONTROLLERS_SCHEDULED_ONES") + " " + numEmployeesMissionConfigurationsScheduled.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("AND_THIS_MISSION_REQUIRES") + " " + numFlightControllersRequired + ".";
            } else if (numAstronautsRequired > player.GetPersonnelAvailableCount(PersonnelManager.EmployeeTypeT.ASTRONAUTS)) {
                // Astronauts are compared with the available count only, while flight controllers
                // used the available-or-assigned total. The crew noun in the message is looked up
                // per space agency.
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("NEED_AT_LEAST") + " " + numAstronautsRequired + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CREW_TYPE_PLURAL-" + player.SpaceAgency) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("AVAILABLE_IN_ORDER_TO_SCHEDULE");
            } else if (!playerFullfillsStrictGoalsDependencies && !playerFullfillsPermanentMsnCmpsDependencies) {
                  // When both dependency checks fail, one combined message replaces the two
                  // separate ones below, so this branch has to stay ahead of them.
                  popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                  message = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_CANNOT_BE_SCHEDULED_UNF_GOALS_UNDEPLOYED_MSN_CMPS");
            } else if (!playerFullfillsStrictGoalsDependencies) { 
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_CANNOT_BE_SCHEDULED_UNF_GOALS");
            } else if (!playerFullfillsPermanentMsnCmpsDependencies) {
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_CANNOT_BE_SCHEDULED_UNDEPLOYED_MSN_CMPS");
            } else if (missionsConfigurationsManager.PlayerHasPenaltiesForIncompleteGoals(player, HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID, noncompleteGoals)) {
                // Incomplete goals only trigger a warning. The goals the check put into
                // noncompleteGoals are listed by name, and the player can still assemble now or
                // later.
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpThreeOptions;
                title = GameWorldScriptRef.GetCommonGameWorldOrUIString("WARNING");
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("GOALS_IMPACT_CHANCE_OF_SUCCESS") + "\n";
                foreach (string goalID in noncompleteGoals) 
                    message += "- " + GameWorldScriptRef.GoalsManagerRef.GetGoalName(goalID) + "\n"; 
                okButtonText = GameWorldScriptRef.GetCommonGameWorldOrUIString("YES_ASSEMBLE_NOW");
                noButtonText = GameWorldScriptRef.GetCommonGameWorldOrUIString("YES_ASSEMBLE_LATER");
                option3Text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NO");
            } else if ((count = CheckForAtLeastOneMissionComponentNotBeingReliableEnough(HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID, missionsConfigurationsManager, player, MinReliabilityThreshold)) > 0) {
                // Low reliability is also only a warning, and it is checked after the goals
                // warning, so a mission with both problems shows only the goals warning.
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpThreeOptions;
                title = GameWorldScriptRef.GetCommonGameWorldOrUIString("WARNING");
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("THERE_IS_ARE") + " ";
                message += count.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_COMPONENT_S") + " ";
                message += GameWorldScriptRef.GetCommonGameWorldOrUIString("REQ_FOR_THIS_MISSION_THAT") + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("HAS_HAVE_RELIABILITY") + " " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(MinReliabilityThreshold) + ". ";
                message += GameWorldScriptRef.GetCommonGameWorldOrUIString("STILL_WANT_TO_SCHEDULE") + "\n";
                okButtonText = GameWorldScriptRef.GetCommonGameWorldOrUIString("YES_ASSEMBLE_NOW");
                noButtonText = GameWorldScriptRef.GetCommonGameWorldOrUIString("YES_ASSEMBLE_LATER");
                option3Text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NO");
            } else {
                // Every check passed, so the player gets a plain confirmation with assemble now,
                // assemble later and cancel.
                popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpThreeOptions;
                title = GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION");
                message = GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECTED_MSN_SCHED_ASM");
                okButtonText = GameWorldScriptRef.GetCommonGameWorldOrUIString("ASSEMBLE_NOW");
                noButtonText = GameWorldScriptRef.GetCommonGameWorldOrUIString("ASSEMBLE_LATER");
                option3Text = GameWorldScriptRef.GetCommonGameWorldOrUIString("CANCEL"); 
            }           
        } else {
            popupType = MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK;
            title = GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION");
            message = GameWorldScriptRef.GetCommonGameWorldOrUIString("VAB_NEEDS_TO_BE_CONSTRUCTED_FIRST");
        }
        // Shows the popup matching popupType. The three button texts map in order to the Option1,
        // Option2 and Option3 callbacks.
        if (popupType == MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpOK) { 
                SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", title, message, OnScheduleMissionPopupOKButtonClicked, true);
        } else if (popupType == MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpTwoOptions) { 
                SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", title, message, GameWorldScriptRef, OnScheduleMissionPopupYesButtonClicked, OnScheduleMissionPopupNoButtonClicked, true, false);
        } else if (popupType == MessagePopupOverlayGameLogic.PopupTypeT.MessagePopUpThreeOptions) {
                SceneOrchestratorScriptRef.AddMessagePopUpThreeOptionsSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", title, message, okButtonText, noButtonText, option3Text, OnScheduleMissionPopupOption1Clicked, OnScheduleMissionPopupOption2Clicked, OnScheduleMissionPopupOption3Clicked, false, true);
        }
	}

	/// <summary>
	/// Only asks for confirmation; the mission is removed in the Yes callback.
	/// </summary>
	private void OnClickUnscheduleMission() {
      SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("UNSCHEDULE_SELECTED_MISSION_CONFIRMATION"), GameWorldScriptRef, OnUnscheduleMissionPopupYesButtonClicked, OnUnscheduleMissionPopupNoButtonClicked, true, false);
	}   

	/// <summary>
	/// Only asks for confirmation; the cancellation and refund happen in the Yes callback.
	/// </summary>
	private void OnClickScrubMission() {
      SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SCRUB_SELECTED_MISSION_CONFIRMATION"), GameWorldScriptRef, OnScrubMissionPopupYesButtonClicked, OnScrubMissionPopupNoButtonClicked, true, false);
	}

	#region Schedule Mission Popup Methods
	private void OnScheduleMissionPopupOKButtonClicked() {
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}

	private void OnScheduleMissionPopupYesButtonClicked() {
        // Schedules before closing the popup and refreshing, so the refreshed overlay already
        // contains the new mission.
        ScheduleMissionInner();
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        HQMsnCnfgsOverlay.ForceRefreshScreen();
	}

    /// <summary>
    /// Looks up the mission control layout, the flight crew layout and the duration in seasons for
    /// the current overlay selection. It then records a scheduled mission with the overlay's
    /// default rockets. Every scheduling path calls this, so all of them store the same data.
    /// </summary>
    private void ScheduleMissionInner() {
        ProgramCategoryGroupIDT programCategoryGroupID = GameWorldScriptRef.ProgramsManagerRef.GetProgramCategoryGroupID(HQMsnCnfgsOverlay.SelectedPgmCtgID);
        string missionControlLayoutID = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID);
        string flightCrewLayoutID = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationFlightCrewLayoutID(HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID);
        int duration = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationDurationInSeasons(HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID);
        GameWorldScriptRef.GamePlayerScriptRef.Player.AddScheduledMission(programCategoryGroupID, HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID, duration, HQMsnCnfgsOverlay.DefaultRocketsForSelectedMsnCnfg, missionControlLayoutID, flightCrewLayoutID, GameWorldScriptRef.MissionAssignmentsManagerRef);
    }

	private void OnScheduleMissionPopupNoButtonClicked() {
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	#endregion

	#region Unschedule Mission Popup Methods
	private void OnUnscheduleMissionPopupYesButtonClicked() {
		// Deletes by the overlay's current selection, not by the stored mission ID.
		GameWorldScriptRef.GamePlayerScriptRef.Player.DeleteScheduledMission(HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID, false);
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		HQMsnCnfgsOverlay.ForceRefreshScreen();
	}

	private void OnUnscheduleMissionPopupNoButtonClicked() {
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	#endregion

	#region Schedule Mission Popup Methods
	private void OnScheduleMissionPopupOption1Clicked() {
		// Assemble now: schedules and closes the popup, then pushes the vehicle assembly mission
		// control assignments screen for the mission found under _msnID instead of refreshing the
		// overlay.
		ScheduleMissionInner();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		ScheduledMissionBase msn = GamePlayerScriptRef.Player.GetScheduledOrInProgressMission(_msnID);
		SceneOrchestratorScriptRef.PushSceneInGameScreenAndAddVABMissionControlAssignmentsOverlayToBaseScreen(GameWorldScriptRef.MissionsConfigurationsManagerRef, msn, true); 
	}

	private void OnScheduleMissionPopupOption2Clicked() {
		// Assemble later: schedules and stays on the overlay, which is refreshed to show the new
		// mission.
		ScheduleMissionInner();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        HQMsnCnfgsOverlay.ForceRefreshScreen();
	}

	private void OnScheduleMissionPopupOption3Clicked() {
		// Cancel: closes the popup without scheduling anything.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	#endregion

	#region Scrub Mission Popup Methods
	private void OnScrubMissionPopupYesButtonClicked() {
		Player player = GamePlayerScriptRef.Player;
		// This mission's assigned rockets build the component list passed for the refund, whereas
		// scheduling used the overlay's default rockets.
		ScheduledMissionBase msn = player.GetScheduledOrInProgressMission(_msnID);
		player.CancelScheduledMissionAndGiveARefund(_msnID, GameWorldScriptRef.MissionsConfigurationsManagerRef.GetAllMissionComponentsRocketsAndPayloadsIDs(HQMsnCnfgsOverlay.SelectedPgmCtgID, HQMsnCnfgsOverlay.SelectedPgmID, HQMsnCnfgsOverlay.SelectedMsnCnfgID, msn.AssignedRocketsIDs), GameWorldScriptRef.MissionsConfigurationsManagerRef);
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		HQMsnCnfgsOverlay.ForceRefreshScreen();
	}

	private void OnScrubMissionPopupNoButtonClicked() {
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	#endregion

	#region Helper Methods
	/// <summary>
	/// Checks whether at lease one of the selected mission components is below a certain reliability threshold.
	/// </summary>
	/// <returns>the number of mission components below the threshold</returns>
   	private int CheckForAtLeastOneMissionComponentNotBeingReliableEnough(string pgmCtgID, string pgmID, int msnCnfgID, MissionsConfigurationsManager missionsConfigurationsManager, Player player, float reliabilityThreshold) {
		int count = 0;
		System.Collections.Generic.List<string> rocketsAndPayloadsIds = missionsConfigurationsManager.GetAllMissionComponentsRocketsAndPayloadsIDs(pgmCtgID, pgmID, msnCnfgID, player.GetDefaultRocketsForMsnCnfgAsStringList(pgmCtgID, pgmID, msnCnfgID, GameWorldScriptRef.MissionsConfigurationsManagerRef));
		// Counts each listed ID whose current reliability is strictly below the threshold, so an
		// ID listed twice counts twice. With reliabilities 75, 80 and 92 and a threshold of 80 the
		// result is 1. An empty list gives 0, which the caller treats as no warning.
		foreach (string id in rocketsAndPayloadsIds) {
			if (player.GetMissionComponentCurrReliability(id) < reliabilityThreshold) {
				count += 1;
			}
		}
        return count;
	}
	#endregion
}
