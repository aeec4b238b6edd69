/*
 * Shows the details of one mission configuration, picked by program category ID, program ID and
 * configuration ID, in two modes: while browsing programs, or as the results screen after a
 * mission simulation. A caller first calls one of the two SetValues methods, which store the IDs,
 * the mode and any results, and then Initialize, which opens the macro diagram when browsing or
 * the per-season micro diagram for results. Every panel method goes through
 * EnablePanelAndDisableTheRest, so only one of InformationPanels is visible at a time. The micro
 * diagram keeps the current step and the chosen tab, so picking another step redraws the same tab:
 * mission components, flight crew or flight controllers. In results mode, Update also sets the
 * base screen header each frame and, on its first run, starts a popup chain: an outcome summary,
 * then the goals achieved.
 */
using UnityEngine;
using System.Collections.Generic;	// For Lists
using System;

public class MsnCnfgInfoOverlay : UIScreenOrOverlay {
   
	// Inspector assigned
	public GameObject[] InformationPanels;
	public GameObject MacroViewButton;
	public GameObject MissionStepsButton;
    public GameObject MissionComponentsButton;
    public GameObject MissionControlLayoutButton;
    public GameObject FlightCrewLayoutButton;
	public GameObject MissionConfigurationDetailMacroDiagramNode;
    public UITexture MissionComponentsDiagramTexture;
    public GameObject MissionControlLayoutPositionNode;
    public UILabel FlightCrewLayoutMessageLabel;
	public GameObject FlightCrewLayoutPositionNode;
	public GameObject GoalsButton;
	public UILabel MissionConfigurationDetailMicroDiagramBottomPanelLabel;
	/// <summary>
	/// Cleared before each repopulation of the micro diagram's bottom panel. Mission component
	/// entries and flight crew or flight controller entries share this one grid, so switching tabs
	/// replaces the entries rather than adding to them.
	/// </summary>
	public GameObject MsnCmpsThumbnailsGridGO;
	public UIGrid MsnCmpsThumbnailsGrid;
    public UIScrollView MsnCmpsPanel;
	/// <summary>
	/// Instantiated once per involvement in the current step, for every tab. Each instance must
	/// carry a MsnCnfgInfoMCEntry component, which is fetched and initialized right after
	/// instantiation.
	/// </summary>
	public GameObject MsnCngInfoMCEntryPrefab;
	public UILabel MissionStepsTitleLabel;
	public UILabel InformationLabel;
	public UILabel InformationLabelBottomMicroDiagram;
	public UILabel InformationLabelBottomRightMicroDiagram;
	public UILabel InformationLabelBottomMacroDiagram;
	/// <summary>
	/// Both outcome labels are hidden in browsing mode. In results mode the value label shows the
	/// outcome of the currently selected step.
	/// </summary>
	public UILabel MissionStepOutcomeLabel;
	public UILabel MissionStepOutcomeValueLabel;
	public GameObject MissionConfigurationDetailNode;
	public UIButton MissionComponentsRadioButton;
	public UIButton FlightControllersRadioButton;
	public UIButton FlightCrewRadioButton;

	// Member variables
	private string _selectedPgmCtgID = string.Empty;
	private string _selectedPgmID = string.Empty;
	/// <summary>
	/// -1 marks "no configuration chosen". CheckForPublicFieldsValidity rejects it, along with
	/// empty program and category IDs.
	/// </summary>
	private int _selectedMsnCnfgID = -1;

	// The following variables are used only when ScreenUsageType is AsMissionSimResults
	private int _currSeason;
	/// <summary>
	/// Starts at 0, so the first micro diagram checks and describes step 0 until
	/// PopulateDataForStepID changes it.
	/// </summary>
	private int _currStepID;
	/// <summary>
	/// Read by indexing with a step ID in PopulateDataForStepID, so it needs an entry at every step
	/// ID the diagram can select.
	/// </summary>
	private List<MissionStep> _missionSteps;
	private MissionOutcome.MissionOutcomeT _missionOutcome;
	private MissionComponentsUpdateResults _msnCmpsUpdateResults;
	private MissionAssignmentsUpdateResults _flightCrewAssignmentsUpdateResults;
	private MissionAssignmentsUpdateResults _flightControllersAssignmentsUpdateResults;
	private List<int> _fallenAstronautsIDs;
	private List<string> _goalsAchievedDuringMissionSim;
	/// <summary>
	/// The sign picks the "granted" or "deducted" wording in the outcome popup, and only its
	/// absolute value is shown.
	/// </summary>
	private int _pointsEarnedOrDeducted;
	/// <summary>
	/// When true, the outcome summary popup is skipped and the chain goes straight to the goals
	/// list.
	/// </summary>
	private bool _missionWasRunFromInsideMissionControl;

	// Enums
	public enum ScreenUsageT { InInitiateAndManageProgramScreen, AsMissionSimResults };
	/// <summary>
	/// The numeric values double as indexes into InformationPanels.
	/// </summary>
	private enum InformationPanelsT { MacroViewPanel, MicroViewPanel, MissionComponentsPanel, MissionControlLayoutPanel, FlightCrewLayoutPanel };
    public enum MicroDiagramSelectedOption { MissionComponents, FlightControllers, Astronauts }

    // Member variables
    private ScreenUsageT _screenUsageType;
    /// <summary>
    /// Defaults to MissionComponents, the first member. It is kept across step changes so
    /// PopulateDataForStepID redraws whichever tab was last chosen.
    /// </summary>
    private MicroDiagramSelectedOption _microDiagramSelectedOption;
    // Properties accessors
    public string SelectedPgmCtgID { get { return _selectedPgmCtgID; } }
    public string SelectedPgmID { get { return _selectedPgmID; } }
    public int SelectedMsnCnfgID { get { return _selectedMsnCnfgID; } }
	public ScreenUsageT ScreenUsageType { get { return _screenUsageType; } }

	// ---------------------------------------------- CheckForPublicFieldsValidity ----------------------------------------------
	protected override bool CheckForPublicFieldsValidity () {
		// Both SetValues methods fill these three. A false result makes Initialize log an error
		// and build nothing.
		if (SelectedPgmCtgID.Equals (string.Empty) || SelectedPgmID.Equals (string.Empty) || SelectedMsnCnfgID == -1)
			return false;

		return true;
	}

    // ---------------------------------- SetValuesWhenShownInInitiateAndManageProgramsScreen -----------------------------------
    public void SetValuesWhenShownInInitiateAndManageProgramsScreen(string selectedPgmCtgID, string selectedPgmID, int selectedMsnCnfgID) {
        _screenUsageType = ScreenUsageT.InInitiateAndManageProgramScreen;
        _selectedPgmCtgID = selectedPgmCtgID;
        _selectedPgmID = selectedPgmID;
		_selectedMsnCnfgID = selectedMsnCnfgID;
		// No simulation ran in this mode, so there is no step outcome to show.
		MissionStepOutcomeLabel.gameObject.SetActive(false);
		MissionStepOutcomeValueLabel.gameObject.SetActive(false);
	}

	// ---------------------------------------- SetValuesWhenShownAsMissionSimResults ---------------------------------------
	public void SetValuesWhenShownAsMissionSimResults( string selectedPgmCtgID, string selectedPgmID, int selectedMsnCnfgID, int season, List<MissionStep> missionSteps,
														MissionOutcome.MissionOutcomeT missionOutcome, MissionComponentsUpdateResults msnCmpsUpdateResults, 
														MissionAssignmentsUpdateResults flightCrewAssignmentsUpdateResults,
														MissionAssignmentsUpdateResults flightControllersAssignmentsUpdateResults, 
														List<int> fallenAstronautsIDs, List<string> goalsAchievedDuringMissionSim, 
														int pointsEarnedOrDeducted, bool missionWasRunFromInsideMissionControl) {
		_screenUsageType = ScreenUsageT.AsMissionSimResults;
		_selectedPgmCtgID = selectedPgmCtgID;
		_selectedPgmID = selectedPgmID;
		_selectedMsnCnfgID = selectedMsnCnfgID;
		_currSeason = season;
        // The results lists are stored as references, not copied, so later changes by the caller
        // are visible here.
        _missionSteps = missionSteps;
        _missionOutcome = missionOutcome;
        _msnCmpsUpdateResults = msnCmpsUpdateResults;
		_flightCrewAssignmentsUpdateResults = flightCrewAssignmentsUpdateResults;
		_flightControllersAssignmentsUpdateResults = flightControllersAssignmentsUpdateResults;
		_fallenAstronautsIDs = fallenAstronautsIDs;
		_goalsAchievedDuringMissionSim = goalsAchievedDuringMissionSim;
		_pointsEarnedOrDeducted = pointsEarnedOrDeducted;
		_missionWasRunFromInsideMissionControl = missionWasRunFromInsideMissionControl;
		// In results mode the macro view cannot be reached, leaving only the micro diagram and the
		// layout panels.
		MacroViewButton.SetActive(false);
    }

    public override void Initialize() {
		base.Initialize();
		// Initialize must follow a SetValues call; otherwise the IDs are still unset and the
		// screen stays empty.
		if (!CheckForPublicFieldsValidity ()) {
			Debug.LogError ("Invalid public fields!");
			return;
		}
			
        MissionStepsTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CNFG") + ": " + GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationName(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);

        // The mode chooses the starting panel: the whole-configuration macro diagram when
        // browsing, or the season's micro diagram for results.
        if (_screenUsageType == ScreenUsageT.InInitiateAndManageProgramScreen)
            ShowMsnCnfgDetailsMacroDiagram();
		else if (_screenUsageType == ScreenUsageT.AsMissionSimResults)
			ShowMsnCnfgDetailsMicroDiagram();
		
		RefreshScreen();
	}

	// ------------------------------------------ Update -------------------------------------------
	protected override void Update() {
        base.Update();

        if (_screenUsageType == ScreenUsageT.AsMissionSimResults) {
			// Runs every frame while in results mode and assumes the top base screen at index 0
			// has an InGameBaseScreen component.
			SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("END_SEASON"),
                                                                                                                GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_RESULTS"), false, false, true);
			// Starts the popup chain only once, on the first frame after the overlay is shown
			// rather than during Initialize.
			if (!_firstUpdateHasRan) {
				_firstUpdateHasRan = true;
				DisplayInitialPopupWhenUsingScreenAsMissionSimResults ();
			}		
		}
	}

	// -------------------------------- DisplayInitialPopupWhenUsingScreenAsMissionSimResults -------------------------------
	private void DisplayInitialPopupWhenUsingScreenAsMissionSimResults() {
		if (_screenUsageType == ScreenUsageT.AsMissionSimResults) {
			if (!_missionWasRunFromInsideMissionControl) {
				// Example: with _pointsEarnedOrDeducted at -15, the second line uses the DEDUCTED
				// string and shows 15. With 0 or any positive value, it uses GRANTED.
				string messageString = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_OUTCOME") + ": " + MissionOutcome.MissionOutcomeToString(_missionOutcome) + ".\n";
				messageString += GameWorldScriptRef.GetCommonGameWorldOrUIString("PRESTIGE_POINTS") + " (" + GameWorldScriptRef.GetCommonGameWorldOrUIString((_pointsEarnedOrDeducted >= 0 
														? "GRANTED" : "DEDUCTED")) + "): " + Mathf.Abs(_pointsEarnedOrDeducted) + ".\n";
				messageString += GameWorldScriptRef.GetCommonGameWorldOrUIString("NUMBER_OF_GOALS_ACHIEVED") + ": " + _goalsAchievedDuringMissionSim.Count + ".";
                // The deceased line appears only when at least one astronaut fell. The crew noun
                // is looked up by a key suffixed with the player's space agency, so each agency
                // can have its own wording.
                if (_fallenAstronautsIDs.Count > 0)
                    messageString += "\n" + GameWorldScriptRef.GetCommonGameWorldOrUIString("NUMBER_OF_DECEASED") + " " + 
													 GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CREW_TYPE_PLURAL_LOWERCASE-" + GamePlayerScriptRef.Player.SpaceAgency) + ": " + _fallenAstronautsIDs.Count + ".";

				// The OK callback continues the chain by closing this popup and then showing the
				// goals list.
				SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), 
																					messageString, OnMissionOutcomePopUpOKButtonClicked, true);
			} else {
				// Missions run from inside mission control skip the summary and go straight to the
				// goals list.
				DisplayGoalsAchievedDuringMissionSim ();
			}
		}
	}

	private void OnMissionOutcomePopUpOKButtonClicked() {
		// Closes the summary popup first, then moves on to the goals step of the chain.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		DisplayGoalsAchievedDuringMissionSim ();
	}

	// -------------------------------------- DisplayGoalsAchievedDuringMissionSim -------------------------------------
	private void DisplayGoalsAchievedDuringMissionSim() {
		if (_screenUsageType == ScreenUsageT.AsMissionSimResults) {
			// With no goals achieved, no overlay is added and the chain ends here.
			if (_goalsAchievedDuringMissionSim.Count > 0) {
				SceneOrchestratorScriptRef.AddGoalsListOverlayToBaseScreen (GameWorldScriptRef.GetCommonGameWorldOrUIString ("GOALS_ACHIEVED_THIS_MISSION"), _goalsAchievedDuringMissionSim, null);
			}
		}
	}

	public void ShowMsnCnfgDetailsMacroDiagram() {
		// The macro view hides the radio group; SetRadioGroupButtonsActive(false) also checks the
		// mission steps toggle so it is selected when the group returns.
		EnablePanelAndDisableTheRest (InformationPanelsT.MacroViewPanel);
		SetRadioGroupButtonsActive(false);

		// Removes any diagram from an earlier call, so repeated calls don't stack instances under
		// the node.
		DeleteAllChildren(MissionConfigurationDetailMacroDiagramNode);

		string macroDiagramResourcePath = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMacroDiagramPrefix(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);
		// The resource path is the macro diagram base path, then the configuration's prefix, a
		// literal "+", and the suffix for the current screen resolution.
		string macroDiagramFullResourcePath = ResourcesPathProvider.GetMsnCnfgDetailMacroDiagramBasePath() + macroDiagramResourcePath  
											+ "+" + SceneOrchestratorScriptRef.GetSuffixBasedOnCurrentScreenResolution();

        GameObject detailMacroDiagram = InstantiateAndParentGameObject(macroDiagramFullResourcePath, MissionConfigurationDetailMacroDiagramNode.transform, -1);

		// Gives the diagram a reference back to this overlay.
		detailMacroDiagram.GetComponent<HQMsnCnfgMacroDiagramDetail>().SetValues(this);

		// Inside information label
		MissionsConfigurationsManager mcMgrRef = GameWorldScriptRef.MissionsConfigurationsManagerRef;

		InformationLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MACRO_DIAGRAM") + "\n"
                                + GameWorldScriptRef.GetCommonGameWorldOrUIString("NUMBER_OF_SEASONS") + ": "
                                + mcMgrRef.GetMissionConfigurationDurationInSeasons(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);

		// Information label at bottom of screen - part 1
		Player player = GamePlayerScriptRef.Player;
		float totalCost = mcMgrRef.GetMissionConfigurationTotalCostWithReductionsForTasksAchieved(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, null, player);
		string avgDifficultyLevelAsFormattedPercentage = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(mcMgrRef.GetMissionConfigurationAverageDifficultyFactorAccrossAllSeasonsAsPercentage(
										SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, GameWorldScriptRef.MissionsSimulationsManagerRef));
		// The prestige shown depends on how many times the player has already run this
		// configuration.
		int prestigePointsBeingGranted = mcMgrRef.GetPrestigeGrantedIncludingGoals(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, 
																					player.GetMissionRunCount(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID), GameWorldScriptRef.GoalsManagerRef, player);
		// Get num flight controllers and flight crew required
		int numFlightControllersRequired = GameWorldScriptRef.MissionAssignmentsManagerRef.GetNumSlots(mcMgrRef.GetMissionConfigurationMissionControlLayoutID(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID));
		int numFlightCrewRequired = GameWorldScriptRef.MissionAssignmentsManagerRef.GetNumSlots(mcMgrRef.GetMissionConfigurationFlightCrewLayoutID(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID));

		List<string> goalsAchievedIDsWithPenalties = new List<string> ();
		// Besides returning the flag, this call fills goalsAchievedIDsWithPenalties with the goal
		// IDs it considers.
		bool playerHasReliabilityPenaltiesForIncompleteGoals = GameWorldScriptRef.MissionsConfigurationsManagerRef.PlayerHasPenaltiesForIncompleteGoals (player, SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, goalsAchievedIDsWithPenalties);
		InformationLabelBottomMacroDiagram.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_COST") + ": " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(totalCost) + "\n"
												+ GameWorldScriptRef.GetCommonGameWorldOrUIString("AVG_DIFFICULTY_LEVEL") + ": " + avgDifficultyLevelAsFormattedPercentage + "\n"
												+ GameWorldScriptRef.GetCommonGameWorldOrUIString("PRESTIGE_POINTS_GRANTED") + ": " + prestigePointsBeingGranted + "\n"
                                                + GameWorldScriptRef.GetCommonGameWorldOrUIString("NUMBER_OF") + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CONTROLLERS") + " "
                                                                                        + GameWorldScriptRef.GetCommonGameWorldOrUIString("REQUIRED") + ": " + numFlightControllersRequired + "\n"
                                                + GameWorldScriptRef.GetCommonGameWorldOrUIString("NUMBER_OF") + " " 
                                                                                        + GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CREW_TYPE_PLURAL_LOWERCASE-" + player.SpaceAgency) + " "
                                                                                        + GameWorldScriptRef.GetCommonGameWorldOrUIString("REQUIRED") + ": " + numFlightCrewRequired + "\n";
		InformationLabelBottomMacroDiagram.text +=  GameWorldScriptRef.GetCommonGameWorldOrUIString("RELIABILITY_PENALTY_DUE_TO_UNACHIEVED_GOALS") + ": ";
		if (playerHasReliabilityPenaltiesForIncompleteGoals) {
			InformationLabelBottomMacroDiagram.text += GameWorldScriptRef.GetCommonGameWorldOrUIString ("YES") + " (";
			// Joins goal names with " - " and closes the parenthesis after the last one. Example:
			// goals A, B and C produce "YES (A - B - C).". The loop writes "A - B - " and the
			// final line adds "C).".
			for (int i = 0; i < goalsAchievedIDsWithPenalties.Count - 1; i++) {
				InformationLabelBottomMacroDiagram.text += GameWorldScriptRef.GoalsManagerRef.GetGoalName (goalsAchievedIDsWithPenalties[i]) + " - ";
			}
			InformationLabelBottomMacroDiagram.text += GameWorldScriptRef.GoalsManagerRef.GetGoalName (goalsAchievedIDsWithPenalties[goalsAchievedIDsWithPenalties.Count-1]) + ").";
		} else {
			InformationLabelBottomMacroDiagram.text += GameWorldScriptRef.GetCommonGameWorldOrUIString("NO") + ".";
		}
    }

    public void ShowMsnCnfgDetailsMicroDiagram() {
        ShowMsnCnfgDetailsMicroDiagram(_currSeason);	// For InputManagerScreen
    }
    
    // ------------------------------------------ ShowMsnCnfgDetailsMicroDiagram ---------------------------------------

    public void ShowMsnCnfgDetailsMicroDiagram(int currSeason) {
		// The micro view hides the other panels and clears the macro diagram's bottom text.
		EnablePanelAndDisableTheRest (InformationPanelsT.MicroViewPanel);
		_currSeason = currSeason;
		// Unlike the macro view, the radio group stays visible here, so the user can switch to the
		// layout panels.
		SetRadioGroupButtonsActive(true);

        // Clears the previous season's step diagram before a new one is instantiated.
        DeleteAllChildren(MissionConfigurationDetailNode);

		_currSeason = currSeason;

        // In order to have the info available to figure out the details of the diagram, we need to load the Msn details
        // (only for this case, where HQ is up, we need to do this ourselves - otherwise, it is sent during
        // object construction)
        MissionsConfigurationsManager msnCnfgsMgr = GameWorldScriptRef.MissionsConfigurationsManagerRef;
        MissionsSimulationsManager msnSimMgr = GameWorldScriptRef.MissionsSimulationsManagerRef;
		MissionComponentsManager msnCmpsMgr = GameWorldScriptRef.MissionComponentsManagerRef;
		Player player = GamePlayerScriptRef.Player;
        GoalsManager goalsMgr = GameWorldScriptRef.GoalsManagerRef;
		             
		// The season is loaded into the simulation manager before anything is built. Later, the
		// components used and the step data are read back from that manager.
		msnSimMgr.LoadMissionConfiguration (SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, currSeason,
		                                   GameWorldScriptRef.MissionsConfigurationsManagerRef, GameWorldScriptRef.MissionAssignmentsManagerRef,
		                                   player.GetDefaultRocketsForMsnCnfgAsStringList(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, msnCnfgsMgr),
		                                   goalsMgr, player);

        // The micro diagram resource path depends on the season, and the current screen resolution
        // suffix is appended to it.
        string microDiagramResourcePath = ResourcesPathProvider.GetMsnCnfgDetailMicroDiagram(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, currSeason)
												+ SceneOrchestratorScriptRef.GetSuffixBasedOnCurrentScreenResolution();
        GameObject detailMicroDiagramMsnSteps = InstantiateAndParentGameObject(microDiagramResourcePath, MissionConfigurationDetailNode.transform, -1);

		HQMsnCnfgMicroDiagramDetail detailMicroDiagramComponent = detailMicroDiagramMsnSteps.GetComponent<HQMsnCnfgMicroDiagramDetail>();
		// Gives the diagram a reference back to this overlay.
		detailMicroDiagramComponent.SetValues(this, null);
		// Checks the checkbox of the current step. The diagram must have at least _currStepID + 1
		// checkboxes.
		detailMicroDiagramComponent.MissionStepsCheckboxes [_currStepID].isChecked = true;

		// Mission Components
		string msnCmpsStr = string.Empty;
		// Builds the right-hand list, one line per component used this season; entries with an
		// empty ID are skipped.
		List<MissionComponentUsed> msnCmpsInSeason = msnSimMgr.GetMissionComponentsUsed ();
		foreach (MissionComponentUsed msnCmpUsed in msnCmpsInSeason) {
			if (msnCmpUsed.MsnCmpID.Equals (string.Empty))
				continue;
			MissionComponent msnCmp = null;
			// Check first if the Player has an advanced (evolved) copy of the mission component
			// If he does, we want to display that one (and not the one from the MissionComponentsManager)
			if (player.HasMissionComponent (msnCmpUsed.MsnCmpID)) {
				// The player's own copy takes priority over the manager's, so current reliability
				// reflects the player's progress; the name still comes from the manager.
				msnCmp = player.GetMissionComponent (msnCmpUsed.MsnCmpID);
			} else {
				msnCmp = msnCmpsMgr.GetMissionComponent (msnCmpUsed.MsnCmpID);
			}
			// Results mode shows the reliability before the mission and the current one, joined by
			// "->". Browsing mode shows only the current reliability.
			if (_screenUsageType == ScreenUsageT.AsMissionSimResults) {
				MissionComponentsUpdateResultsEntry msnCmpUpdate = _msnCmpsUpdateResults.GetResultsForMissionComponentID (msnCmpUsed.MsnCmpID);
				msnCmpsStr += "\n" + msnCmpsMgr.GetMissionComponentName (msnCmpUsed.MsnCmpID) + " (" 
					+ StringsFormatter.GetPercentageFormattedStringOneDecimalPlace (msnCmpUpdate.PreviousReliability) 
					+ "->" + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace (msnCmp.CurrReliability) + ")";
			} else {
				msnCmpsStr += "\n" + msnCmpsMgr.GetMissionComponentName (msnCmpUsed.MsnCmpID) + " (" 
					+ StringsFormatter.GetPercentageFormattedStringOneDecimalPlace (msnCmp.CurrReliability) + ")";
			}
		}
		InformationLabelBottomRightMicroDiagram.text = msnCmpsStr;

		// Fills the step labels and the bottom panel for the current step, using whichever tab was
		// last selected.
		PopulateDataForStepID (_currStepID);
	}

	// ------------------------------------------------ PopulateDataForStepID ------------------------------------------
	public void PopulateDataForStepID(int stepID) {
		// Reads the step from the simulation manager. This relies on
		// ShowMsnCnfgDetailsMicroDiagram having loaded the configuration for the season.
		MissionStep missionStep = GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionStep(stepID);

        // Stored so that the tab-switching methods and DisplayGoalsListOverlay act on this step.
        _currStepID = stepID;

        EnableOrDisableFlightControllersAndFlightCrewRadioButtons(missionStep);

		// The goals button is shown only when the step has at least one achieved goal ID.
		GoalsButton.SetActive(missionStep.GoalsAchievedIDs.Count > 0);

		// Mission step information - first line
		InformationLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_STEP") + ": " + missionStep.Name;
		if (_screenUsageType == ScreenUsageT.AsMissionSimResults) {
            // Update Mission Step Outcome label
            MissionStepOutcomeValueLabel.text = MissionStepOutcome.MissionStepOutcomeToString(_missionSteps[stepID].MissionStepOutcome);
        }

        // Mission step information - bottom
        string missionStepInfo = string.Empty;
		// Lists prestige on success for the first run, the second run, and any later run.
		missionStepInfo = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_STEP_INFORMATION") + ":\n" 
						+ GameWorldScriptRef.GetCommonGameWorldOrUIString("PRESTIGE_POINTS_GRANTED") + ":\n    "
						+ missionStep.GetPrestigeGrantedOnSuccessAsInt(MissionRunCountT.MSN_RUN_COUNT_FIRST_TIME) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("FIRST") + " - "
						+ missionStep.GetPrestigeGrantedOnSuccessAsInt(MissionRunCountT.MSN_RUN_COUNT_SECOND_TIME) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SECOND") + " - "
						+ missionStep.GetPrestigeGrantedOnSuccessAsInt(MissionRunCountT.MSN_RUN_COUNT_LATER_TIME) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("LATER") + "\n";
		missionStepInfo += GameWorldScriptRef.GetCommonGameWorldOrUIString("GoalsAchieved") + ": "
						+ missionStep.GoalsAchievedIDs.Count.ToString();
		InformationLabelBottomMicroDiagram.text = missionStepInfo;

        // Redraws the bottom panel for the tab last chosen, so changing step keeps the user on the
        // same tab.
        switch( _microDiagramSelectedOption ) {
			case MicroDiagramSelectedOption.MissionComponents:
				PopulateMissionComponentsForCurrentMsnStep();
				break;
			case MicroDiagramSelectedOption.Astronauts:
				PopulateFlightControllersOrFlightCrewForCurrentMsnStep(PersonnelManager.EmployeeTypeT.ASTRONAUTS);
				break;
			case MicroDiagramSelectedOption.FlightControllers:
				PopulateFlightControllersOrFlightCrewForCurrentMsnStep(PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
				break;
		}
    }

	// ---------------------------------- PopulateMissionComponentsForCurrentMsnStep -------------------------------------------
	public void PopulateMissionComponentsForCurrentMsnStep() {
		PopulateMissionComponentsForMissionStep (GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionStep (_currStepID));
	}

    // ----------------------------------------------- PopulateMissionComponentsForMissionStep ---------------------------------------
    private void PopulateMissionComponentsForMissionStep(MissionStep missionStep) {

        // Records the tab so the next step change redraws mission components.
        _microDiagramSelectedOption = MicroDiagramSelectedOption.MissionComponents;
        MissionConfigurationDetailMicroDiagramBottomPanelLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CMPS_INVOLVED_MSN_STEP");

		// Get the list of Mission Components involved in this step, and display them with their current reliabilities
		MissionComponentsManager msnCmpsMgrRef = GameWorldScriptRef.MissionComponentsManagerRef;
        
		// Entries are named "1", "2", "3" and so on, in creation order.
		int idCounter = 1;
        // Removes the previous tab's or step's entries before adding new ones.
        ClearTableOrGrid(MsnCmpsThumbnailsGridGO);
        foreach (MissionComponentInvolvementInMissionStep msnCmpInvolvementInStep in missionStep.MsnStepMsnCmpInvolvements) {
			GameObject msnCmpIconInfoPanel = InstantiateAndParentGameObject(MsnCngInfoMCEntryPrefab, MsnCmpsThumbnailsGrid.transform, -1);
			msnCmpIconInfoPanel.name = idCounter.ToString();
            idCounter++;

			MsnCnfgInfoMCEntry msnCmpEntry = msnCmpIconInfoPanel.GetComponent<MsnCnfgInfoMCEntry> ();
			msnCmpEntry.Initialize ();
			if (_screenUsageType == ScreenUsageT.InInitiateAndManageProgramScreen) {
				// In browsing mode, reliability comes from the player's copy if the player has the
				// component. Otherwise it is the manager's initial reliability including transfer,
				// and it stays 0 when the ID is empty, meaning the component is unknown.
				float msnCmpInitialReliability = 0.0f;
 
                // First check if the mission component is currently assigned to the player
                // If it is, then we need to consider that reliability and not the global one

                // Check if it is used inside the player class
                if (GamePlayerScriptRef.Player.HasMissionComponent(msnCmpInvolvementInStep.ID)) {
					msnCmpInitialReliability = GamePlayerScriptRef.Player.GetMissionComponent(msnCmpInvolvementInStep.ID).CurrReliability;
				} else		// It cannot be in player class if the ID is the unknown one
				if (!msnCmpInvolvementInStep.ID.Equals(string.Empty)) {
					msnCmpInitialReliability = msnCmpsMgrRef.GetMissionComponentInitialReliabilityInclRelTransfer(msnCmpInvolvementInStep.ID, GamePlayerScriptRef.Player);
				}
				msnCmpEntry.SetValuesForMissionComponent(msnCmpInvolvementInStep.ID, msnCmpInitialReliability, msnCmpInvolvementInStep.Involvement);
			} else if (_screenUsageType == ScreenUsageT.AsMissionSimResults) {
				// From the result object, get the update value and set values
				MissionComponentsUpdateResultsEntry msnCmpUpdateResultsEntry = _msnCmpsUpdateResults.GetResultsForMissionComponentID(msnCmpInvolvementInStep.ID);
				// Results mode shows the upgrade factor from the mission results instead of a
				// reliability.
				msnCmpEntry.SetValuesForMissionComponent(msnCmpInvolvementInStep.ID, msnCmpUpdateResultsEntry.UpgradeFactor);
			}	
		}
        // Lays out the grid after all entries are added.
        MsnCmpsThumbnailsGrid.Reposition();
	}

    // ---------------------------- EnableOrDisableFlightControllersAndFlightCrewRadioButtons ------------------
    private void EnableOrDisableFlightControllersAndFlightCrewRadioButtons(MissionStep missionStep) {
        EmployeeInvolvementInMissionStepBase[] msnCrewInvolvementInStepTypeList = null;

        msnCrewInvolvementInStepTypeList = missionStep.MsnStepsAstronautsInvolvements.ToArray();
        // Each radio button is enabled only when the step has at least one involvement of that
        // type.
        FlightCrewRadioButton.isEnabled = (msnCrewInvolvementInStepTypeList.Length > 0);

        msnCrewInvolvementInStepTypeList = missionStep.MsnStepsFlightControllersInvolvements.ToArray();
        FlightControllersRadioButton.isEnabled = (msnCrewInvolvementInStepTypeList.Length > 0);
    }

    // ------------------------- PopulateFlightControllersOrFlightCrewForCurrentMsnStep ---------------------------
    public void PopulateFlightControllersOrFlightCrewForCurrentMsnStep(PersonnelManager.EmployeeTypeT employeeType) {
		PopulateFlightControllersOrFlightCrewForMissionStep(employeeType, GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionStep(_currStepID));
	}

    // ------------------------------ PopulateFlightControllersOrFlightCrewForMissionStep -------------------------
    private void PopulateFlightControllersOrFlightCrewForMissionStep(PersonnelManager.EmployeeTypeT employeeType, MissionStep missionStep) {
        Debug.Log("Populating employee type " + employeeType);
        // Besides filling the grid, this records the chosen tab and sets the bottom panel title.
        if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS) {
            _microDiagramSelectedOption = MicroDiagramSelectedOption.Astronauts;
            MissionConfigurationDetailMicroDiagramBottomPanelLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CREW_INVOLVED_MSN_STEP");
        } else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL) {
			_microDiagramSelectedOption = MicroDiagramSelectedOption.FlightControllers;
			MissionConfigurationDetailMicroDiagramBottomPanelLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CONTROLLERS_INVOLVED_MSN_STEP");
		}

		int idCounter = 1;
        EmployeeInvolvementInMissionStepBase[] msnCrewInvolvementInStepTypeList = null;
        string layoutName = string.Empty;
        // The matching layout ID is needed so that each involvement's slot ID can be resolved
        // against the right layout.
        if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS) {
            msnCrewInvolvementInStepTypeList = missionStep.MsnStepsAstronautsInvolvements.ToArray();
			layoutName = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationFlightCrewLayoutID(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);
        } else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL) {
            msnCrewInvolvementInStepTypeList = missionStep.MsnStepsFlightControllersInvolvements.ToArray();
			layoutName = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID);
        }

        Player player = GamePlayerScriptRef.Player;

        ClearTableOrGrid(MsnCmpsThumbnailsGridGO);
        foreach (EmployeeInvolvementInMissionStepBase employeeInvolvement in msnCrewInvolvementInStepTypeList) {
            GameObject msnCmpIconInfoPanel = InstantiateAndParentGameObject(MsnCngInfoMCEntryPrefab, MsnCmpsThumbnailsGrid.transform, -1);
            msnCmpIconInfoPanel.name = idCounter.ToString();
            idCounter++;

			// Get specialityIndex from the slotID of the assignment
			int 						 specialityIndex;
			PersonnelManager.EmployeeTypeT employeeTypeForSpeciality;
            string 			 			 slotName;
			// Resolves the slot into the speciality index, the employee type tied to that
			// speciality, and the slot's display name.
			GameWorldScriptRef.MissionAssignmentsManagerRef.GetSpecialityIndexEmployeeTypeAndSlotNameForAssignmentSlot(layoutName, employeeInvolvement.SlotID, out specialityIndex, out employeeTypeForSpeciality, out slotName);

			MsnCnfgInfoMCEntry msnCmpEntry = msnCmpIconInfoPanel.GetComponent<MsnCnfgInfoMCEntry> ();
			msnCmpEntry.Initialize ();
			if (_screenUsageType == ScreenUsageT.InInitiateAndManageProgramScreen) {
				// Browsing mode has no assigned employee yet, so the entry shows the slot name
				// with a zero update value.
				msnCmpEntry.SetValuesForFlightCrewOrFlightControllers(_microDiagramSelectedOption, slotName, employeeTypeForSpeciality, specialityIndex, 0.0f, employeeInvolvement.Involvement);
			} else if (_screenUsageType == ScreenUsageT.AsMissionSimResults) {
				MissionAssignmentUpdateResultEntry assignmentUpdateResult = null;
				float employeeUpdateResult = 0.0f;
				// From the result object, get the update value and set values
				if (_microDiagramSelectedOption == MicroDiagramSelectedOption.Astronauts) {
					// Assignment results are indexed by slot ID. Flight crew use the first update
					// result, while flight controllers use the result at their speciality index.
					assignmentUpdateResult = _flightCrewAssignmentsUpdateResults.UpdateResults[employeeInvolvement.SlotID];
					employeeUpdateResult = assignmentUpdateResult.UpdateResults[0];
				} else if (_microDiagramSelectedOption == MicroDiagramSelectedOption.FlightControllers) {
					assignmentUpdateResult = _flightControllersAssignmentsUpdateResults.UpdateResults[employeeInvolvement.SlotID];
					employeeUpdateResult = assignmentUpdateResult.UpdateResults[specialityIndex];
				}

				// Now, need to find the employee in the solo flight crew or flight controllers (active, inactive) lists
				Employee.ActiveOrInactiveStatusT employeeActiveOrInactiveStatus;		// Find first if its active avaibale, inactive available
				// Finds the assigned employee by global ID among the player's employees and
				// reports whether they are active or fallen.
				Employee employee = player.GetActiveOrInactiveEmployeeBasedOnGlobalID (assignmentUpdateResult.EmployeeType, assignmentUpdateResult.EmployeeGlobalID, out employeeActiveOrInactiveStatus);
				// Active employees show their update value; fallen crew get a fallen entry with no
				// value. For any other status the entry keeps only what Initialize set.
				if (employeeActiveOrInactiveStatus == Employee.ActiveOrInactiveStatusT.Active) {
					msnCmpEntry.SetValuesForFlightCrewOrFlightControllers (_microDiagramSelectedOption, employee.Name + "\n(" + slotName + ")", assignmentUpdateResult.EmployeeType, specialityIndex, employeeUpdateResult);
				} else if (employeeActiveOrInactiveStatus == Employee.ActiveOrInactiveStatusT.Fallen) {
					msnCmpEntry.SetValuesForFallenFlightCrew (_microDiagramSelectedOption, employee.Name + "\n(" + slotName + ")", assignmentUpdateResult.EmployeeType, specialityIndex);
				}
			}
		}
        // Lays out the grid after all entries are added.
        MsnCmpsThumbnailsGrid.Reposition();
    }

    // ----------------------- DisplayGoalsListOverlay ------------------------------
    public void DisplayGoalsListOverlay() {
        // Get all the goals completed in this step, including all cancelled goals
        MissionStep currMissionStep = GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionStep(_currStepID);
        // Unlike the goals button check, this list also includes all cancelled goals.
        List<string> goalsAchieved = currMissionStep.GetGoalsAchievedIDs(GoalsRetrieveModeT.GetGoalsAndAllCancelledGoals, GameWorldScriptRef.GoalsManagerRef, GamePlayerScriptRef.Player);
		SceneOrchestratorScriptRef.AddGoalsListOverlayToBaseScreen(GameWorldScriptRef.GetCommonGameWorldOrUIString("GOALS_LIST"), goalsAchieved, null);
    }

	public void ShowMissionComponentsDiagram(){
		// Only switches the panel and sets its title; no content is built here.
		EnablePanelAndDisableTheRest (InformationPanelsT.MissionComponentsPanel);
		SetRadioGroupButtonsActive (true);

		// Populate information label
		InformationLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_COMPONENTS");
	}

	public void ShowMissionControlLayout() {
		EnablePanelAndDisableTheRest(InformationPanelsT.MissionControlLayoutPanel);
		SetRadioGroupButtonsActive(true);

		DeleteAllChildren(MissionControlLayoutPositionNode);

		// Load the VAB Assignments Layout Overlay
		VABAssignmentsOverlay.AssignmentsOverlayT	missionControlType = (VABAssignmentsOverlay.AssignmentsOverlayT) 
															(_currSeason == 1? VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForFirstSeason 
										                         			 : VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForSubsequentSeason);
		string missionControlLayoutResourcePath = SceneOrchestratorScriptRef.GetVABAssignmentsOverlayMissionControlPath( 
															GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID), true);
		// Moved onto this overlay's layer so the layout draws with the panel.
		GameObject missionControlLayoutInstance = InstantiateAndParentGameObject(missionControlLayoutResourcePath, MissionControlLayoutPositionNode.transform, gameObject.layer);
		// The layout instance fills its own slots from the configuration IDs and the chosen season
		// type.
		missionControlLayoutInstance.GetComponent<VABAssignmentsLayoutOverlay>().SetSlotsInfoWhenDisplayedInsideMissionConfigurationInformationOverlay(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, missionControlType, 
																													GameWorldScriptRef.MissionsConfigurationsManagerRef, GameWorldScriptRef.MissionAssignmentsManagerRef);
		InformationLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_CONTROL_LAYOUT");
	}

	public void ShowFlightCrewLayout() {
		EnablePanelAndDisableTheRest(InformationPanelsT.FlightCrewLayoutPanel);
		SetRadioGroupButtonsActive(true);

		DeleteAllChildren(FlightCrewLayoutPositionNode);

		// Load the VAB Assignments Layout Overlay
		string flightCrewLayoutResourcePath = SceneOrchestratorScriptRef.GetVABAssignmentsOverlayFlightCrewPath( 
													GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationFlightCrewLayoutID(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID), true);
		// A path containing "FC-NONE" means the configuration has no flight crew layout. Nothing
		// is instantiated, but the title is still set.
		if (!flightCrewLayoutResourcePath.Contains("FC-NONE")) {
            VABAssignmentsOverlay.AssignmentsOverlayT astronautsType = (VABAssignmentsOverlay.AssignmentsOverlayT)(_currSeason == 1 ? VABAssignmentsOverlay.AssignmentsOverlayT.FlightCrewForFirstSeason
                                                                                                      : VABAssignmentsOverlay.AssignmentsOverlayT.FlightCrewForSubsequentSeason);
            GameObject flightCrewLayoutInstance = InstantiateAndParentGameObject(flightCrewLayoutResourcePath, FlightCrewLayoutPositionNode.transform, gameObject.layer);
			flightCrewLayoutInstance.GetComponent<VABAssignmentsLayoutOverlay>().SetSlotsInfoWhenDisplayedInsideMissionConfigurationInformationOverlay(SelectedPgmCtgID, SelectedPgmID, SelectedMsnCnfgID, astronautsType,
																														GameWorldScriptRef.MissionsConfigurationsManagerRef, GameWorldScriptRef.MissionAssignmentsManagerRef);
		}
		InformationLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CREW_LAYOUT");
	}
    	
    private void EnablePanelAndDisableTheRest(InformationPanelsT informationPanelType) {
		int informationPanelTypeAsInt = (int)informationPanelType;
        // Example: MissionComponentsPanel (value 2) activates element 2 and deactivates all the
        // others.
        for (int i = 0; i < InformationPanels.Length; i++)
            InformationPanels[i].SetActive(informationPanelTypeAsInt == i);

		// Clears the bottom labels of whichever diagram is not shown, so stale text doesn't stay
		// on screen.
		if (informationPanelType != InformationPanelsT.MacroViewPanel)
			InformationLabelBottomMacroDiagram.text = string.Empty;

		if (informationPanelType != InformationPanelsT.MicroViewPanel) {
			InformationLabelBottomMicroDiagram.text = string.Empty;
			InformationLabelBottomRightMicroDiagram.text = string.Empty;
		}
    }

	private void SetRadioGroupButtonsActive(bool active) {
		// The steps toggle is checked before the group is hidden, so it is the selected option
		// when the group is shown again.
		if (!active)
			MissionStepsButton.GetComponent<UIToggle>().isChecked = true;
		MissionStepsButton.SetActive(active);
		MissionControlLayoutButton.SetActive(active);
		FlightCrewLayoutButton.SetActive(active);

		// The flight crew layout button is enabled only if the simulation manager reports more
		// than zero astronauts for the current season.
		FlightCrewLayoutButton.GetComponent<UIButton>().isEnabled = GameWorldScriptRef.MissionsSimulationsManagerRef.GetNumAstronauts(_selectedPgmCtgID, _selectedPgmID, _selectedMsnCnfgID, _currSeason) > 0;
	}

    private void DeleteAllChildren(GameObject gameObjectNode) {
        // GetComponentInChildren also searches the object itself first, so this returns the node's
        // own Transform. The loop runs backward because DestroyImmediate removes each child at
        // once, which shifts the indexes.
        Transform children = gameObjectNode.GetComponentInChildren<Transform>();
        for (int i = children.childCount - 1; i >= 0; i--)
            DestroyImmediate(children.GetChild(i).gameObject);
    }
  
}
