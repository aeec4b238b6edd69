/*
 * Runs the mission simulation screen: it loads a mission season through the simulations manager,
 * rolls each mission step's outcome, shows that outcome with timed suspense, popups and status
 * lamps, and at the end applies the mission's effects to the player before handing over to the
 * results overlay. SetValues has to follow Initialize, because it uses the managers that
 * Initialize caches. SetValues then either plays the season step by step inside mission control,
 * driven each frame by Update, or resolves every step at once in a loop and jumps straight to
 * results. In the played path, MoveToNextMissionStep advances the current step and
 * AnimateMissionStepOutcomeSuspense computes and reveals its outcome in two parts around a
 * saving-throw popup. Once the mission is over, ProcessMissionIsOver settles rewards, records and
 * personnel, and a three-state fade sequence changes the scene. Most state lives in private flags,
 * timers and counters that these per-frame methods read and reset in turn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Implements game logic related to mission simulation screen.
/// </summary>
public class MissionSimBaseScreen : UIScreenOrOverlay
{
	#region Internal types

	/// <summary>
	/// Warning: don't change the actual order of the merged lists, since at runtime some scripts
	/// may be accessing the icomponents directly by their indices.
	/// </summary>
	public enum StatusIndicatorsType
	{
		/// <summary>
		/// Each value is cast to int and used as an index into StatusIndicators, so that array's
		/// first three entries must be the nominal, warning and failure lamps in exactly this
		/// order.
		/// </summary>
		AllSystemsNominal = 0,
		Warning = 1,
		Failure = 2,
		NumStatusIndicatorsTypes
	}

	/// <summary>
	/// States of the end-of-mission overlay, stepped through once per frame by
	/// DisplayingMissionOutcome: fade in fills the labels and starts the tween, displaying waits
	/// six seconds, and fading out stops audio, restores the camera and changes the scene. The
	/// field holding it starts at the first value by default.
	/// </summary>
	private enum DisplayMissionOutcomeStateT
	{
		DisplayMissionOutcomeStartFadeIn = 0,
		DisplayMissionOutcomeDisplaying,
		DisplayMissionOutcomeStartFadingOut,
	}

	#endregion


	#region Interface to UNITY objects

	/// <summary>
	/// Indexed in Initialize by the player's zero-based space agency index, so it needs one texture
	/// per agency.
	/// </summary>
	public Texture[] MissionSimConsoleBackgrounds;

	public UITexture BackgroundTexture;
	public BackgroundSwitchManager BackgroundSwitchManager;

	/// <summary>
	/// Indexed by mission control slot ID: SetMissionControlAndFlightCrewsIndicatorsLabels labels
	/// entry i with slot i of the mission control layout, and the lamp methods address entries by
	/// the SlotID of each flight controller involvement, so every SlotID must be a valid index
	/// here.
	/// </summary>
	public MissionSimBaseScreenIndicatorPersonnel[] MissionControlPositionsIndicators;
	/// <summary>
	/// Same scheme for the flight crew layout: entry i shows crew slot i, and the lamp methods use
	/// each astronaut involvement's SlotID as the index.
	/// </summary>
	public MissionSimBaseScreenIndicatorPersonnel[] FlightCrewPositionsIndicators;

	/// <summary>
	/// ClearBottomRightPanelStats disables the first three entries of each of these arrays, so each
	/// array needs at least three entries.
	/// </summary>
	public NameReliabilityInvolvementEntry[] MissionComponentsEntries;
	public NameReliabilityInvolvementEntry[] FlightControllersEntries;
	public NameReliabilityInvolvementEntry[] AstronautsEntries;

	/// <summary>
	/// Addressed only through StatusIndicatorsType casts, so the lamp for each status sits at that
	/// value's index.
	/// </summary>
	public MissionSimBaseScreenIndicatorStatus[] StatusIndicators;

	public Transform MsnCnfgDetailDiagramParentNode;
	/// <summary>
	/// Instantiated under MsnCnfgDetailDiagramParentNode only when the mission runs inside mission
	/// control; FlashCurrentMissionStep reads its step checkboxes every half second.
	/// </summary>
	private GameObject _msnCnfgDetailDiagram;

	public UILabel PreparingMissionLabel;
	public UIButton StartButton;
	public UILabel MissionStepNameLabelScriptRef;
	public UILabel MissionComponentNameLabel;
	/// <summary>
	/// UpdateMissionStepProbabilityOfSuccessBar moves this indicator vertically between the min and
	/// max points; only their local y positions are used, and the indicator keeps its own x and z.
	/// </summary>
	public GameObject MissionStepSuccessIndicator;
	public Transform MissionStepSuccessMinPoint;
	public Transform MissionStepSuccessMaxPoint;

	/// <summary>
	/// The animation player: this screen starts its loading coroutine, pauses and resumes it around
	/// the saving-throw popups, ends its mission in ProcessMissionCommon and reads the current
	/// step's duration to pace the suspense dots.
	/// </summary>
	public MsnSimPlayer MissionSimPlayer;

	#endregion


	#region Internal members

	/// <summary>
	/// Holds the personnel assignments: AssignedFlightControllers and AssignedFlightCrew are
	/// indexed by the involvements' SlotID, and a catastrophic failure empties crew slots here.
	/// </summary>
	private ScheduledMissionBase _scheduledMission;
	private int _missionID;
	private string _pgmCtgID;
	private string _pgmID;
	private int _msnCnfgID;
	/// <summary>
	/// _season is compared with _numSeasons, taken from the scheduled mission's TotalSeasons, to
	/// detect the program's last season, which ends the program and clears its tasks achieved on
	/// success.
	/// </summary>
	private int _season;
	private int _numSeasons;
	/// <summary>
	/// Decides whether a scrub becomes the first or the second postponement outcome in
	/// ProcessStepMissionScrubbedAndPostponedForXDays.
	/// </summary>
	private bool _missionAlreadyPostponedForXDays;
	private ProgramCategoryGroupIDT _categoryGroupID;

	/// <summary>
	/// -1 means no jump is pending; when it holds a step index, MoveToNextMissionStep jumps to that
	/// step instead of fetching the next one and then resets it to -1.
	/// </summary>
	private int _skipToStep = -1;
	/// <summary>
	/// Used for the first dice roll, the saving throw, the forced failure-overlay roll, the lamp
	/// shuffles and the post-mission updates, so all those draws come from this one source in call
	/// order.
	/// </summary>
	private SPMRandom _spmRandom;

	/// <summary>
	/// True when the season is played with animations; false makes SetValues resolve the whole
	/// season synchronously and go straight to the results overlay.
	/// </summary>
	private bool _runMissionFromInsideMissionControl;
	/// <summary>
	/// The step being resolved: its probability, involved lamps, goals, prestige, task and fallen
	/// crew are all read from it.
	/// </summary>
	private MissionStep _currMissionStep;
	private string _missionControlLayoutID;
	private string _flightCrewLayoutID;

	/// <summary>
	/// _missionStarted switches Update from the loading branch to the simulation branch;
	/// _missionPaused only stops RunUpdateMissionStarted, while step flashing and the suspense
	/// animation keep running.
	/// </summary>
	private bool _missionStarted;
	private bool _missionPaused;

	/// <summary>
	/// _needsToDisplayExplosion is raised when a failing step has an explosion clip to play; while
	/// it is up MoveToNextMissionStep returns early, until _isDisplayingExplosion is set through
	/// its property, after which the next call ends the mission.
	/// </summary>
	private bool _needsToDisplayExplosion;
	private bool _isDisplayingExplosion;
	private bool _explosionIsOver;
	private bool _missionIsOver;
	/// <summary>
	/// A float so nearly-successful steps can add half points; it is truncated to int whenever it
	/// is recorded or granted, so 6.5 becomes 6 and -7.5 becomes -7.
	/// </summary>
	private float _accumulatedPlayerPoints;

	/// <summary>
	/// Per-step flags cleared by MoveToNextMissionStep: the first marks that the first dice roll
	/// has run, the second that the step's verdict has been shown, which stops the suspense
	/// branches for the rest of the step.
	/// </summary>
	private bool _missionStepComputationPartOneHasBeenComputed;
	private bool _lastMissionStepOutcomeHasBeenComputed;
	/// <summary>
	/// Outcome of the step just resolved; it drives MoveToNextMissionStep's branching and, once the
	/// mission is over, ProcessMissionIsOver's. NOT_YET_COMPUTED here means the first roll failed
	/// and the saving throw is still pending.
	/// </summary>
	private MissionStepOutcome.MissionStepOutcomeT _lastMissionStepOutcome;
	/// <summary>
	/// Set to successful in Initialize and changed only by failed or scrubbed steps, so a mission
	/// whose steps end in minor glitches still finishes as successful.
	/// </summary>
	private MissionOutcome.MissionOutcomeT _missionOutcome;

	/// <summary>
	/// Filled by the post-mission manager calls in the ProcessMission methods and handed to the
	/// results overlay; for a scrub only the mission components result is set.
	/// </summary>
	private MissionComponentsUpdateResults _missionComponentsUpdateResults;
	private MissionAssignmentsUpdateResults _flightCrewAssignmentsUpdateResults;
	private MissionAssignmentsUpdateResults _flightControllersAssignmentsUpdateResults;
	/// <summary>
	/// IDs of the astronauts lost in a catastrophic final step, handed to the results overlay.
	/// </summary>
	private List<int> _fallenAstronautsIDs = new List<int>();
	/// <summary>
	/// Recreated in Initialize and filled by ComputeAndAddAchievedGoalsToPlayer as successful and
	/// nearly successful steps are processed.
	/// </summary>
	private List<string> _goalsAchievedDuringMissionSim;

	/// <summary>
	/// Taken from the simulations manager right after LoadMissionConfiguration, so it matches the
	/// configuration loaded for this run.
	/// </summary>
	private List<MissionComponentUsed> _missionComponentsUsed;
	// The steps flown, kept because ending the season may load the next season's configuration.
	private List<MissionStep> _missionSteps;

	/// <summary>
	/// Cached in Initialize; SetValues and the step processing use them, so Initialize has to run
	/// first.
	/// </summary>
	private MissionsSimulationsManager _msnsSimMngr;
	private MissionsConfigurationsManager _msnsCnfgMngr;
	private Player _player;
	private TasksManager _tasksManager;

	/// <summary>
	/// Saved in Initialize before the UI camera is switched to a solid colour clear, and written
	/// back two seconds into the outcome fade-out.
	/// </summary>
	private UnityEngine.CameraClearFlags _UIRootCameraOriginalClearFlags;

	/// <summary>
	/// Seconds since the last dot was added to the preparing label.
	/// </summary>
	private float _preparingMissionLabelTimer;

	/// <summary>
	/// Index of the step the animation should play next: set to the step count when an explosion
	/// replaces the next step, to the jump target on a skip, to the manager's choice on a normal
	/// advance, and to -1 when no step is left.
	/// </summary>
	public int NextMissionStepToAnimate = -1;
	/// <summary>
	/// Slot IDs of the controllers and astronauts involved in the current step, refilled and
	/// shuffled each time the failure lamps are picked.
	/// </summary>
	private List<int> _missionControlPositionsIndicatorsIndicesFailureOverlay = new List<int>();
	private List<int> _flightCrewsPositionsIndicatorsIndicesFailureOverlay = new List<int>();

	/// <summary>
	/// Raised right after ProcessMissionIsOver runs in the played path, so that processing happens
	/// once and later frames only drive the outcome overlay.
	/// </summary>
	private bool _displayingMissionOutcome = false;
	private float _flashCurrMissionStepTimer;
	/// <summary>
	/// Suspense pacing: the timer measures the current cycle and the counter counts dots from 0 up
	/// to 4, after which the verdict is due.
	/// </summary>
	private float _missionStepOutcomeSuspenseTimer;
	private int _missionStepOutcomeSuspenseCounter;

	/// <summary>
	/// Values carried between frames: part one of a played step stores its sums and saving-throw
	/// odds here, and part two reads them after the first popup closes and stores the saving-throw
	/// roll and thresholds.
	/// </summary>
	private float _missionComponentsSumLastStep;
	private float _flightControllersSumLastStep;
	private float _flightCrewSumLastStep;
	private float _savingThrowProbOfSuccess;
	private float _savingThrowRandomNumber;
	private float _savingThrowChanceToFail;
	private float _savingThrowMaxValueForCatastrophic;
	private float _savingThrowMaxValueForFailure;
	/// <summary>
	/// 0 no popup, 1 first popup open, 2 first popup closed and saving throw due, 3 second popup
	/// open; AnimateMissionStepOutcomeSuspense moves through these values.
	/// </summary>
	private int _displaySavingThrowPopupState;
	/// <summary>
	/// Unscaled seconds the current popup has been open: the first closes itself after 6, the
	/// second after 3.5.
	/// </summary>
	private float _displayingSavingThrowPopupCounter;
	/// <summary>
	/// Overlay returned when the first popup opens; the second popup sets its final failure,
	/// warning or nominal state.
	/// </summary>
	private MissionSimFailureOverlay _missionSimFailureOverlay;
	/// <summary>
	/// Rolled each step with a 20 in 100 chance; when set, the involved positions blink even on a
	/// successful first roll and the verdict text stays empty.
	/// </summary>
	private bool _mustShowFailureOverlay;

	#endregion


	#region Trimming variables in No-MissionEditor version

	/// <summary>
	/// Diagnostic labels that the dice-roll methods fill with the sums, roll, chance to fail and
	/// comparison of each step.
	/// </summary>
	public UILabel ProbabilityOfSuccessForMissionStepLabel;
	public UILabel MsnCmpsInvolvedNumStepsLabel;
	public UILabel RandomNumberLabel;
	public UILabel DivisionFactorLabel;
	public UILabel SavingThrowLabel;

	/// <summary>
	/// Played forward to fade the outcome overlay in and in reverse to fade it out.
	/// </summary>
	public TweenAlpha MissionOutcomeOverlayTweenAlpha;

	/// <summary>
	/// The overlay background takes the success, failure or postponed colour according to the
	/// mission outcome.
	/// </summary>
	public Color MissionDiagramOverlaySuccessColor;
	public Color MissionDiagramOverlayFailureColor;
	public Color MissionDiagramOverlayPostponedColor;
	public UISprite MissionDiagramOverlayBackground;
	public UILabel MissionOutcomeLabel;
	public UILabel SeasonNumberLabel;
	public UILabel PrestigePointsEarnedDeductedLabel;
	public UILabel PrestigePointsEarnedDeductedValueLabel;
	public GameObject PrestigePointsBackground;
	#endregion


	#region Display Mission Outcome Component

	/// <summary>
	/// Time.time at which the current outcome-overlay state began; each state measures its delays
	/// from it.
	/// </summary>
	private float _displayMissionOutcomeCurrStateStartTime;
	private DisplayMissionOutcomeStateT _displayMissionOutcomeState;
	/// <summary>
	/// One-shot guards for the fade-out state, so audio is stopped once and the scene change is
	/// requested once even though that state keeps running every frame.
	/// </summary>
	private bool _musicFadeOutStarted;
	private bool _changingStateToSimMsnResults;

	#endregion


	#region Proxy methods to UNITY objects

	/// <summary>
	/// 
	/// </summary>
	public void MissionLoaded()
	{
		PreparingMissionLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("ALL_SYSTEMS_GO") + "\n";

		// The final text depends only on the season: season 1 gets the launch message, later
		// seasons the resume message.
		PreparingMissionLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString((_season == 1) ? "MISSION_READY_LAUNCH" : "MISSION_READY_RESUME");

		// Start is disabled in Initialize and enabled here, once the mission animation has loaded.
		StartButton.isEnabled = true;
	}

	/// <summary>
	/// 
	/// </summary>
	public void StartMission()
	{
		// From here Update runs the simulation branch instead of the loading label.
		_missionStarted = true;

		PreparingMissionLabel.gameObject.SetActive(false);
		SetMissionStepNameLabelText(_currMissionStep.Name);

		Dictionary<string,float> penalizationsForMsnCmps;

		// The first step's probability is computed for display only; the roll itself happens later
		// in AnimateMissionStepOutcomeSuspense. The value is truncated to an int percentage for
		// the bar, so 79.5 shows as 79.
		float probOfSuccess = ComputeProbabilityOfSuccessForMissionStep(_currMissionStep, out penalizationsForMsnCmps);

		UpdateMissionStepProbabilityOfSuccessBar((int)(probOfSuccess));
		UpdateBottomRightPanelStats(penalizationsForMsnCmps);
	}

	/// <summary>
	/// 
	/// </summary>
	public bool MissionPaused
	{
		get { return _missionPaused; }
	}

	/// <summary>
	/// 
	/// </summary>
	public void PauseMission(bool pause)
	{
		// Only this screen's flag changes; the animation player has its own pause, which the
		// saving-throw popups use.
		_missionPaused = pause;
	}

	/// <summary>
	/// 
	/// </summary>
	public bool NeedsToDisplayExplosion
	{
		// Public setters let other code raise the explosion flags; MoveToNextMissionStep and
		// AnimateMissionStepOutcomeSuspense read _needsToDisplayExplosion, and
		// MoveToNextMissionStep also reads _isDisplayingExplosion.
		get { return _needsToDisplayExplosion; }
		set { _needsToDisplayExplosion = value; }
	}

	/// <summary>
	/// 
	/// </summary>
	public bool IsDisplayingExplosion
	{
		get { return _isDisplayingExplosion; }
		set { _isDisplayingExplosion = value; }
	}

	/// <summary>
	/// 
	/// </summary>
	public bool ExplosionIsOver
	{
		get { return _explosionIsOver; }
		set { _explosionIsOver = value; }
	}

	/// <summary>
	/// 
	/// </summary>
	public bool MissionIsOver
	{
		get { return _missionIsOver; }
	}

	/// <summary>
	/// 
	/// </summary>
	public void AdvanceStep()
	{
		if (!_missionStarted || _missionPaused)
		{
			return;
		}
	}

	#endregion


	#region Interface to SceneOrchestrator

	/// <summary>
	/// 
	/// </summary>
	public void SetValues(ScheduledMissionBase scheduledMission,
						  int missionID,
	                      string pgmCtgID,
						  string pgmID,
	                      int msnCnfgID,
						  int season,
						  List<string> rocketsForMsnCnfg,
						  bool missionAlreadyPostponedForXDays,
						  ProgramCategoryGroupIDT categoryGroupID,
						  int firstStepToPlay,
						  SPMRandom spmRandom,
						  bool runMissionFromInsideMissionControl)
	{
		// Uses _msnsSimMngr, which Initialize assigns, so Initialize must run first; the
		// identifiers stored here serve every later step and the results overlay.
		_scheduledMission = scheduledMission;

		_missionID = missionID;
		_pgmCtgID = pgmCtgID;
		_pgmID = pgmID;
		_msnCnfgID = msnCnfgID;
		_season = season;
		// The season count comes from the scheduled mission rather than the arguments; _season ==
		// _numSeasons later marks the program's last season.
		_numSeasons = _scheduledMission.TotalSeasons;
		_missionAlreadyPostponedForXDays = missionAlreadyPostponedForXDays;
		_categoryGroupID = categoryGroupID;
		_spmRandom = spmRandom;
		_runMissionFromInsideMissionControl = runMissionFromInsideMissionControl;

		MissionsConfigurationsManager msnCfgMngr = GameWorldScriptRef.MissionsConfigurationsManagerRef;
		GoalsManager goalsManager = GameWorldScriptRef.GoalsManagerRef;

		// this call will create a random/deterministic mission simulation and 
		// build a list of mission steps (credits will also be computed in the
		// case of a random mission simulation) that will be provided to the
		// MissionSimPlayer
		_msnsSimMngr.LoadMissionConfiguration(_pgmCtgID, _pgmID, _msnCnfgID, _season, msnCfgMngr, GameWorldScriptRef.MissionAssignmentsManagerRef, rocketsForMsnCnfg, goalsManager, GameWorldScriptRef.GamePlayerScriptRef.Player);

		// mission components used
		_missionComponentsUsed = _msnsSimMngr.GetMissionComponentsUsed();
		// Both lists belong to the configuration just loaded, so they must be fetched after
		// LoadMissionConfiguration.
		_missionSteps = _msnsSimMngr.GetMissionSteps();

		if (_runMissionFromInsideMissionControl)
		{
			// Only the played path loads the animation and the micro diagram; the whole-season
			// path never starts the animation loading.
			List<LaunchInformation> launchesInformation = msnCfgMngr.GetMissionConfigurationLaunchesInformation(pgmCtgID, pgmID, msnCnfgID);

			StartCoroutine(MissionSimPlayer.LoadAndDisplayMission(_pgmCtgID,
			                                                      _pgmID,
			                                                      _msnCnfgID,
			                                                      _season,
			                                                      firstStepToPlay,
			                                                      launchesInformation,
			                                                      rocketsForMsnCnfg,
			                                                      MsnAnimsBundlesLocalizerScriptRef,
			                                                      AssetsProviderScriptRef,
				GamePlayerScriptRef.Player.SpaceAgency));

			// The diagram resource path is the configuration's micro diagram plus a suffix for the
			// current screen resolution; FlashCurrentMissionStep later indexes its checkboxes by
			// step ID.
			_msnCnfgDetailDiagram = InstantiateAndParentGameObject(ResourcesPathProvider.GetMsnCnfgDetailMicroDiagram(_pgmCtgID, _pgmID, _msnCnfgID, _season) + SceneOrchestratorScriptRef.GetSuffixBasedOnCurrentScreenResolution(), MsnCnfgDetailDiagramParentNode, 10);
		}

		// firstStepToPlay is a step index into the loaded configuration, the same index handed to
		// the animation loader above.
		_currMissionStep = GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionStep(firstStepToPlay);

		// The layout IDs let the indicator labels map slot indices to slot names.
		_missionControlLayoutID = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationMissionControlLayoutID(pgmCtgID, pgmID, msnCnfgID);
		_flightCrewLayoutID = GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationFlightCrewLayoutID(pgmCtgID, pgmID, msnCnfgID);

		if (!_runMissionFromInsideMissionControl)
		{
			// The whole-season path ends here: every step is resolved in one call and the scene
			// changes to the results.
			SimulateTheWholeSeasonAndSkipToMissionResults();
		}
		else
		{
			SetMissionControlAndFlightCrewsIndicatorsLabels();
		}
	}

	#endregion


	#region UIModule framework methods

	/// <summary>
	/// 
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		// Any ambient audio is stopped before the mission's own music and effects play.
		AmbientMusicManagerScriptRef.StopAllAudio();

		// steal camera
		_UIRootCameraOriginalClearFlags = UIRootCameraScriptRef.clearFlags;
		// The UI camera clears to a solid colour while this screen is up.
		UIRootCameraScriptRef.clearFlags = UnityEngine.CameraClearFlags.SolidColor;

		_goalsAchievedDuringMissionSim = new List<string>();

		// Managers and player are cached once per initialization and shared by every step.
		_msnsSimMngr = GameWorldScriptRef.MissionsSimulationsManagerRef;
		_msnsCnfgMngr = GameWorldScriptRef.MissionsConfigurationsManagerRef;
		_player = GameWorldScriptRef.GamePlayerScriptRef.Player;

		_tasksManager = GameWorldScriptRef.TasksManagerRef;

		_missionIsOver = false;
		// Resets run state: no jump pending, no points, and a successful mission outcome until a
		// step says otherwise.
		_skipToStep = -1;

		_accumulatedPlayerPoints = 0.0f;
		_missionOutcome = MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL;

		// Start is disabled here and enabled by MissionLoaded.
		StartButton.isEnabled = false;
		PreparingMissionLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PREPARING_MISSION") + "\n";

		ClearBottomRightPanelStats();
		BackgroundTexture.mainTexture = MissionSimConsoleBackgrounds[GamePlayerScriptRef.Player.SpaceAgencyAsZeroBasedIndex];

		// Five numbered background names are built: an agency whose enum name is X gets MSC-X-001
		// to MSC-X-005, the number padded to three digits.
		string[] backgroundResourceNames = new string[5];

		SpaceAgencyT spaceAgency = GamePlayerScriptRef.Player.SpaceAgency;

		for (int i = 1; i <= 5; ++i)
		{
			string spaceAgency2 = string.Empty;

			// Each of the five images draws NASA or Soviet on its own from the world's random
			// source, so a GSA player can get a mix of both sets.
			if (spaceAgency == SpaceAgencyT.GSA)
			{
				// In the backgrounds folder we just have Soviet or NASA, not GSA for flags up.

				spaceAgency2 = (GameWorldScriptRef.spmRandom.RandomNext(11) < 5) ? "NASA" : "Soviet";
			}
			else
			{
				spaceAgency2 = spaceAgency.ToString();
			}

			string backgroundResourceName = "MSC-" + spaceAgency2 + "-" + string.Format("{0:" + "000" + "}", i);

			backgroundResourceNames[(i - 1)] = backgroundResourceName;
		}

		// The five names replace whatever the switch manager held before.
		this.BackgroundSwitchManager.ClearAndSetNewBackgroundNames(backgroundResourceNames);
	}

	/// <summary>
	/// 
	/// </summary>
	protected override void Update()
	{
		if (_missionStarted)
		{
			// While paused only the end-of-mission processing stops; flashing and the suspense
			// animation continue, which lets the saving-throw popups time out.
			if (!_missionPaused)
			{
				RunUpdateMissionStarted();
			}

			FlashCurrentMissionStep();

			AnimateMissionStepOutcomeSuspense();
		}
		else
		{
			// Before Start, the preparing label grows dots until the animation player reports it
			// has loaded.
			if (!MissionSimPlayer.MissionLoaded)
			{
				UpdatePreparingMissionLabel();
			}
		}
	}

	#endregion


	#region Update methods

	/// <summary>
	/// 
	/// </summary>
	protected void UpdatePreparingMissionLabel()
	{
		_preparingMissionLabelTimer += Time.deltaTime;

		// The timer resets to zero, so any overshoot past 1.5 seconds is dropped and dots arrive
		// slightly slower than one per 1.5 seconds.
		if (_preparingMissionLabelTimer > 1.5)
		{
			_preparingMissionLabelTimer = 0.0f;
			PreparingMissionLabel.text += ".";
		}
	}

	/// <summary>
	/// 
	/// </summary>
	private void SimulateTheWholeSeasonAndSkipToMissionResults()
	{
		// Each pass rolls the current step without animation and advances; MoveToNextMissionStep
		// sets _missionIsOver on a failure without explosion, a scrub, the last step or an
		// exhausted sequence.
		while (!_missionIsOver)
		{
			_lastMissionStepOutcome = SimulateMissionStepOutsideMC(_currMissionStep);

			MoveToNextMissionStep();
		}

		// Settles rewards, records and personnel once, then hands the results to the scene
		// orchestrator with the points truncated to int.
		ProcessMissionIsOver();

		SceneOrchestratorScriptRef.ChangeSceneInGameScreenAndAddETMissionSimResultsOverlayToBaseScreen(_pgmCtgID,
		                                                                                               _pgmID,
		                                                                                               _msnCnfgID,
		                                                                                               _season,
                                                                                                       _missionSteps,
		                                                                                               _missionOutcome,
		                                                                                               _missionComponentsUpdateResults,
		                                                                                               _flightCrewAssignmentsUpdateResults,
		                                                                                               _flightControllersAssignmentsUpdateResults,
		                                                                                               _fallenAstronautsIDs,
		                                                                                               _goalsAchievedDuringMissionSim,
		                                                                                               (int)_accumulatedPlayerPoints,
		                                                                                               _runMissionFromInsideMissionControl);
	}

	/// <summary>
	/// 
	/// </summary>
	protected void RunUpdateMissionStarted()
	{
		if (_displayingMissionOutcome)
		{
			DisplayingMissionOutcome();
		}
		else
		{
			if (_missionIsOver)
			{
				// Runs on the first frame the mission is over; raising _displayingMissionOutcome
				// right after stops it from running again and switches to the overlay sequence.
				ProcessMissionIsOver();
				_displayingMissionOutcome = true;
			}
		}
	}

	/// <summary>
	/// 
	/// </summary>
	private void ProcessMissionIsOver()
	{
		// The record-report flag drops for scrubs, and the last-season flag is raised by a failure
		// or by the final season; both go to ProcessMissionCommon.
		bool showMissionRecordInMissionRecordsReport = true;
		bool lastSeasonOfProgramWasMissionExecuted = false;

		// Minor glitches, solved or not, count as mission success here; the outcome recorded is
		// still _missionOutcome, which a glitch does not change.
		if ((_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_SUCCESSFUL)
			|| (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH)
		    || (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH_SOLVED))
		{
			ProcessMissionSuccessful(_spmRandom);
		}
		else if ((_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC)
		         || (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE))
		{
			// A failed or catastrophic final step ends the whole program, not only this season.
			ProcessMissionFailed(_spmRandom);
			lastSeasonOfProgramWasMissionExecuted = true;
		}
		else if (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS)
		{
			ProcessMissionScrubbedAndPostponedForXDays(_spmRandom);
			showMissionRecordInMissionRecordsReport = false;
		}
		else if (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON)
		{
			ProcessMissionScrubbedAndPostponedForXDaysSecondTimeInSameSeason(_spmRandom);
			showMissionRecordInMissionRecordsReport = false;
		}
		else
		{
			Debug.LogError("Invalid last mission step outcome: " + _lastMissionStepOutcome);
		}

		// Example: season 3 of 3 ends the program even after a success, so the mission in progress
		// is deleted below.
		if (_season == _numSeasons)
		{
			lastSeasonOfProgramWasMissionExecuted = true;
		}

		// the lastSeasonOfProgramWasMissionExecuted will be needed if we end up allowing
		// multiseason scrubs to continue and the scrubbed mission should still cause the
		// mission to terminate
		ProcessMissionCommon(lastSeasonOfProgramWasMissionExecuted, showMissionRecordInMissionRecordsReport);

		// Deletion comes after ProcessMissionCommon, which still looks the mission up by ID to
		// unassign its personnel.
		if (lastSeasonOfProgramWasMissionExecuted)
		{
			_player.DeleteMissionInProgress(_missionID);
		}
	}

	/// <summary>
	/// 
	/// </summary>
	protected void FlashCurrentMissionStep()
	{
		_flashCurrMissionStepTimer += Time.deltaTime;

		// Every half second the current step's checkbox flips, with the dummy checkbox set to the
		// opposite value; this needs the micro diagram, which only the played path creates, and
		// the step ID must be a valid checkbox index.
		if (_flashCurrMissionStepTimer > 0.5f)
		{
			_flashCurrMissionStepTimer = 0.0f;

			HQMsnCnfgMicroDiagramDetail msnCfnMicroDiag = _msnCnfgDetailDiagram.GetComponent<HQMsnCnfgMicroDiagramDetail>();
			UIToggle checkBox = msnCfnMicroDiag.MissionStepsCheckboxes[_currMissionStep.ID];
			UIToggle dummyCheckbox = msnCfnMicroDiag.DummyCheckbox;

			if (checkBox.isChecked)
			{
				dummyCheckbox.isChecked = true;
				checkBox.isChecked = false;
			}
			else
			{
				dummyCheckbox.isChecked = false;
				checkBox.isChecked = true;
			}
		}
	}

	/// <summary>
	/// 
	/// </summary>
	protected void AnimateMissionStepOutcomeSuspense()
	{
		// case mission is already over
		if (_missionIsOver)
		{
			// no more sttring manipulation
			MissionStepNameLabelScriptRef.text = string.Empty;
		}
		else
		{
			// case there is an explosion to be played before changing to
			// a new scene when the mission is over
			if (_needsToDisplayExplosion)
			{
				// no more sttring manipulation
				return;
			}

			// case outcome has not been computed
			if (!_lastMissionStepOutcomeHasBeenComputed)
			{
				// A cycle is one sixth of the step animation's duration. Example: a 12 second step
				// gives 2 second cycles; part one runs after the first cycle, a dot follows on the
				// next frame, three more come 2 seconds apart, and the verdict shows about 8
				// seconds in unless a popup intervenes.
				float durationOfSuspenseCycle = MissionSimPlayer.CurrMissionStepTotalDuration / 6.0f;

				_missionStepOutcomeSuspenseTimer += Time.deltaTime;

				if (_missionStepOutcomeSuspenseTimer > durationOfSuspenseCycle)
				{
					// Runs the first dice roll once per step; the timer is not reset here, so the
					// very next frame falls through to the dot branch.
					if ((_missionStepOutcomeSuspenseCounter == 0)
						&& (!_missionStepComputationPartOneHasBeenComputed))
					{
						_lastMissionStepOutcome = SimulateMissionStepFromInsideMCPart1(_currMissionStep, out _missionComponentsSumLastStep, out _flightControllersSumLastStep, out _flightCrewSumLastStep, out _savingThrowProbOfSuccess);
						_missionStepComputationPartOneHasBeenComputed = true;
						// Drawn before the lamps are set, so a successful roll can still blink the
						// involved positions.
						_mustShowFailureOverlay = (_spmRandom.RandomNext(0f, 100.0f) <= 20.0f);

						// case the step was not computed or it must show a failure even if
						// there wasn't one
						if ((_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_NOT_YET_COMPUTED)
							|| (_mustShowFailureOverlay))
						{
							// blinking all systems nominal status indicator
							StatusIndicators[(int)StatusIndicatorsType.AllSystemsNominal].SetState(MissionSimBaseScreenIndicator.StateType.Blinking);

							// involved mission control and flight crew lighting indicator overlay
							ComputeMissionControlAndFlightCrewPositionsIndicesInvolvedInThisMissionStep(_missionControlPositionsIndicatorsIndicesFailureOverlay, _flightCrewsPositionsIndicatorsIndicesFailureOverlay);
							// Only a random subset of the involved positions is picked for the
							// failure display.
							SetSelectedInvolvedMissionControlAndFlightCrewPositionsIndicatorsToBlink(_missionControlPositionsIndicatorsIndicesFailureOverlay, _flightCrewsPositionsIndicatorsIndicesFailureOverlay, _spmRandom);
						}
					}
					// case it's time to update the show and make a decision
					else if (_missionStepOutcomeSuspenseCounter == 4)
					{
						// After the fourth dot the verdict is due: the counter and popup state
						// reset, and the timer stays above the cycle length so the popup branches
						// below run on the following frames without waiting.
						_missionStepOutcomeSuspenseCounter = 0;
						_displaySavingThrowPopupState = 0;

						// case last check hasn't been made yet
						if (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_NOT_YET_COMPUTED)
						{
							// pause mission sim since we cannot stop the counter
							MissionSimPlayer.PauseUnpauseMission(true);

							// A pending outcome means the first roll failed: the animation is held
							// while the first popup shows the component sum and the saving-throw
							// odds, and the lamps switch from nominal to a blinking warning.
							DisplaySavingThrowFirstPopup(_currMissionStep);

							// full off all systems nominal indicator since the popup is going to be displayed
							StatusIndicators[(int)StatusIndicatorsType.AllSystemsNominal].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);

							// blinking warning status indicator
							StatusIndicators[(int)StatusIndicatorsType.Warning].SetState(MissionSimBaseScreenIndicator.StateType.Blinking);
						}
						else
						{
							// A final outcome from part one: marking the verdict shown stops this
							// method's timed branches for the rest of the step, and the label gets
							// the outcome word, or nothing when the failure overlay was forced.
							_lastMissionStepOutcomeHasBeenComputed = true;
							MissionStepNameLabelScriptRef.text += " " + GetAnimateMissionStepOutcomeSuspenseString(_lastMissionStepOutcome);
						}
					}
					else if (_displaySavingThrowPopupState == 1)
					{
						// popup will close itself after a while
						_displayingSavingThrowPopupCounter += Time.unscaledDeltaTime;
						// The first popup closes itself after 6 unscaled seconds, so the countdown
						// also runs while the game time scale is zero.
						if (_displayingSavingThrowPopupCounter > 6.0f)
						{
							OnDisplaySavingThrowFirstPopUpOKButtonClicked();
						}
					}
					else if (_displaySavingThrowPopupState == 2)
					{
						// State 2 runs the saving throw once, storing its roll and thresholds, and
						// then opens the second popup.
						_displayingSavingThrowPopupCounter = 0.0f;

						if (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_NOT_YET_COMPUTED)
						{
							_lastMissionStepOutcome = SimulateMissionStepFromInsideMCPart2(_currMissionStep, _missionComponentsSumLastStep, _flightControllersSumLastStep, _flightCrewSumLastStep, _savingThrowProbOfSuccess, out _savingThrowRandomNumber, out _savingThrowChanceToFail, out _savingThrowMaxValueForCatastrophic, out _savingThrowMaxValueForFailure);
						}

						DisplaySavingThrowSecondPopup();
					}
					else if (_displaySavingThrowPopupState == 3)
					{
						// popup will close itself after a while
						_displayingSavingThrowPopupCounter += Time.unscaledDeltaTime;
						// The second popup stays 3.5 unscaled seconds before the sequence ends and
						// the animation resumes.
						if (_displayingSavingThrowPopupCounter > 3.5f)
						{
							OnDisplaySavingThrowSecondPopUpOKButtonClicked();

							_mustShowFailureOverlay = false;
						}
					}
					else
					{
						// Between milestones each elapsed cycle adds a dot and restarts the timer.
						_missionStepOutcomeSuspenseTimer = 0.0f;
						MissionStepNameLabelScriptRef.text += ".";
						_missionStepOutcomeSuspenseCounter++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Refills both lists with the SlotIDs of the current step's flight controller and astronaut
	/// involvements, clearing old contents first; duplicate slot IDs in the involvements are kept.
	/// </summary>
	private void ComputeMissionControlAndFlightCrewPositionsIndicesInvolvedInThisMissionStep(List<int> missionControlPositionsIndicatorsIndicesFailureOverlay, List<int> flightCrewsPositionsIndicatorsIndicesFailureOverlay)
	{
		missionControlPositionsIndicatorsIndicesFailureOverlay.Clear();
		flightCrewsPositionsIndicatorsIndicesFailureOverlay.Clear();

		for (int i = 0; i < _currMissionStep.MsnStepsFlightControllersInvolvements.Count; ++i)
		{
			missionControlPositionsIndicatorsIndicesFailureOverlay.Add(_currMissionStep.MsnStepsFlightControllersInvolvements[i].SlotID);
		}

		for (int i = 0; i < _currMissionStep.MsnStepsAstronautsInvolvements.Count; ++i)
		{
			flightCrewsPositionsIndicatorsIndicesFailureOverlay.Add(_currMissionStep.MsnStepsAstronautsInvolvements[i].SlotID);
		}
	}

	/// <summary>
	/// Sets popup state 1 and opens the failure overlay; the text carries the component sum from
	/// part one and the saving-throw success chance, both formatted by StringsFormatter as
	/// percentages.
	/// </summary>
	private void DisplaySavingThrowFirstPopup(MissionStep currMissionStep)
	{
		_displaySavingThrowPopupState = 1;

		// problems have been encountered
		string description = GameWorldScriptRef.GetCommonGameWorldOrUIString("PROBLEM_WORKING_ON_IT") + "\n\n";
		description += GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CMPS_AVG_REL") + ": " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(_missionComponentsSumLastStep) + "\n";
		description += GameWorldScriptRef.GetCommonGameWorldOrUIString("CHANCES_OF_SUCCESS") + ": " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(_savingThrowProbOfSuccess);

		_missionSimFailureOverlay = SceneOrchestratorScriptRef.AddMissionSimFailureOverlayToMissionSimBaseScreen(GameWorldScriptRef.GetCommonGameWorldOrUIString("PROBLEM_ENCOUNTERED"), description);
	}

	/// <summary>
	/// Called from the 6 second timeout; it only advances to state 2, so the saving throw runs on
	/// the next frame that reaches the popup branches.
	/// </summary>
	private void OnDisplaySavingThrowFirstPopUpOKButtonClicked()
	{
		_displaySavingThrowPopupState = 2;
	}


	/// <summary>
	/// With the outcome known, the overlay and the three status lamps are set to match: failures
	/// light only the failure lamp, success or a solved glitch lights the nominal lamp and the
	/// involved controller lamps, and an unsolved minor glitch turns the overlay to warning while
	/// the lamps stay as they were, with the warning lamp still blinking.
	/// </summary>
	private void DisplaySavingThrowSecondPopup()
	{
		_displaySavingThrowPopupState = 3;

		// problems have been encountered
		if ((_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC)
			|| (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE))
		{
			_missionSimFailureOverlay.SetFailure();
		}
		else if (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH)
		{
			_missionSimFailureOverlay.SetWarning();
		}
		else if ((_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH_SOLVED)
		         || (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_SUCCESSFUL))
		{
			_missionSimFailureOverlay.SetAllSystemsNominal();
		}

		// at this point we know the exact outcome of this step
		// lights indicator should be set correctly
		// each one of the indicators should be in the appropriate
		// state based on the status
		if ((_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC)
			|| (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE))
		{
			StatusIndicators[(int)StatusIndicatorsType.AllSystemsNominal].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
			StatusIndicators[(int)StatusIndicatorsType.Warning].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
			StatusIndicators[(int)StatusIndicatorsType.Failure].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOn);
		}
		else if ((_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH_SOLVED)
		         || (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_SUCCESSFUL))
		{
			StatusIndicators[(int)StatusIndicatorsType.AllSystemsNominal].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOn);
			StatusIndicators[(int)StatusIndicatorsType.Warning].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
			StatusIndicators[(int)StatusIndicatorsType.Failure].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);

			SetAllInvolvedMissionControlPositionsIndicatorsToFullyTurnedOn();
		}
	}

	/// <summary>
	/// Ends the popup sequence: the topmost overlay, the one the first popup opened unless another
	/// was pushed above it, is removed, the verdict is marked shown and the animation resumes.
	/// </summary>
	private void OnDisplaySavingThrowSecondPopUpOKButtonClicked()
	{
		_displaySavingThrowPopupState = 0;

		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		_lastMissionStepOutcomeHasBeenComputed = true;
		MissionSimPlayer.PauseUnpauseMission(false);
	}

	/// <summary>
	/// Returns the word appended to the step label: empty whenever the failure overlay was forced
	/// and for outcomes not listed, such as a solved minor glitch; both postponement outcomes read
	/// as failed.
	/// </summary>
	private string GetAnimateMissionStepOutcomeSuspenseString(MissionStepOutcome.MissionStepOutcomeT missionStepOutcome)
	{
		string missionStatus = string.Empty;

		if (!_mustShowFailureOverlay)
		{
			switch (missionStepOutcome)
			{
				case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC:
				case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE:
			    case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS:
			    case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON:
					missionStatus = GameWorldScriptRef.GetCommonGameWorldOrUIString("FAILED");
					break;

				case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH:
					missionStatus = GameWorldScriptRef.GetCommonGameWorldOrUIString("NEAR_MISS");
					break;

				case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_SUCCESSFUL:
					missionStatus = GameWorldScriptRef.GetCommonGameWorldOrUIString("SUCCESS");
					break;
			}
		}

		return missionStatus;
	}

	/// <summary>
	/// 
	/// </summary>
	public void MoveToNextMissionStep()
	{
		// The per-step flags are cleared first, even on the early explosion return, so the next
		// step starts its suspense from scratch.
		_missionStepComputationPartOneHasBeenComputed = false;
		_lastMissionStepOutcomeHasBeenComputed = false;

		// An explosion was queued and is now playing: the mission ends without processing another
		// outcome.
		if (_isDisplayingExplosion)
		{
			_missionIsOver = true;
		}
		else
		{
			if (_needsToDisplayExplosion)
			{
				// Explosion queued but not yet playing: nothing advances, and the outcome is not
				// passed on to the simulations manager.
				return;
			}

			// catastrophic (crew can perish) or failure
			if ((_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC)
				|| (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE))
			{
				// Failure bookkeeping runs before the explosion decision; the mission ends now
				// unless a plain failure on a step that must explode has an explosion clip, in
				// which case ending waits for the explosion.
				ProcessStepFailed();

				if ((MissionSimPlayer.MissionAnimation.HasExplosionClipAtTheEnd)
					&& (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE)
					&& (_currMissionStep.MustShowAnExplosionIfFails()))
				{
					_needsToDisplayExplosion = true;
				}
				else
				{
					_missionIsOver = true;
				}
			}
				// minor glitch
			else if (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH)
			{
				// An unsolved glitch keeps the mission going with half the step's points.
				ProcessStepNearlySuccessful();
			}
				// minor glitch solved or successful
			else if ((_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_SUCCESSFUL)
				|| (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH_SOLVED))
			{
				// Success and a solved glitch are processed the same way.
				ProcessStepSuccessful();
			}
				// mission scrubbed and postponed for X days
			else if (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS)
			{
				// A scrub ends the mission at once.
				_missionIsOver = true;
				ProcessStepMissionScrubbedAndPostponedForXDays();
			}
			else
			{
				Debug.LogError("Invalid last mission step outcome: " + _lastMissionStepOutcome);
			}
		}

		// still needed to set the JM message correctly
		_msnsSimMngr.SetLastMissionStepOutcome(_lastMissionStepOutcome);

		Debug.Log("Moving on to the next mission step.");

		// case something like an explosion will take place
		// in lieu of the next mission step animation
		if (_needsToDisplayExplosion)
		{
			// The step count is one past the last step index, so no regular step matches it.
			NextMissionStepToAnimate = GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionStepsCount();
		}
		// case the mission is over since there are
		// no more steps to process
		else if (!_missionIsOver)
		{
			// first check if the last mission step is a goal
			// case we know this is the last one
			if (((_skipToStep == -1) && (!GameWorldScriptRef.MissionsSimulationsManagerRef.HasMoreSteps()))
			    || (_currMissionStep.LastMissionStepInSequence == true))
			{
				// With no jump pending and no steps left, or when the current step is flagged last
				// in its sequence, the mission ends on this step.
				_missionIsOver = true;
			}
			// otherwise skip/get next mission step
			else if ((_skipToStep != -1) || GameWorldScriptRef.MissionsSimulationsManagerRef.HasMoreSteps())
			{
				if (_skipToStep != -1)
				{
					Debug.Log("Skipping to mission step " + _skipToStep + ": " + _currMissionStep.Name);

					// A pending jump wins over the normal sequence and is consumed here.
					NextMissionStepToAnimate = _skipToStep;
					_currMissionStep = GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionStep(_skipToStep);
					_skipToStep = -1;
				}
				else if (GameWorldScriptRef.MissionsSimulationsManagerRef.HasMoreSteps())
				{
					Debug.Log("Fetching mission step: " + _currMissionStep.Name);

					MissionStep nextMissionStep = GameWorldScriptRef.MissionsSimulationsManagerRef.GetNextMissionStep(GamePlayerScriptRef.Player, out NextMissionStepToAnimate);
					// Every remaining step was skipped, so the mission ends on the step last played.
					if (nextMissionStep == null)
					{
						NextMissionStepToAnimate = -1;
						_missionIsOver = true;
						// Returning here skips the label and bar updates, leaving the last step's
						// display in place.
						return;
					}
					_currMissionStep = nextMissionStep;
				}


				SetMissionStepNameLabelText(_currMissionStep.Name);

				Dictionary<string,float> penalizationsForMsnCmps;

				// The new step's probability is shown at once, and the lamps go back to nominal
				// with the involved positions lit.
				float probOfSuccess = ComputeProbabilityOfSuccessForMissionStep(_currMissionStep, out penalizationsForMsnCmps);

				UpdateMissionStepProbabilityOfSuccessBar((int)(probOfSuccess));
				UpdateBottomRightPanelStats(penalizationsForMsnCmps);
			}
		}
	}

	/// <summary>
	/// 
	/// </summary>
	private void SetMissionStepNameLabelText(string missionStepName)
	{
		// The label reads the _currMissionStep field, so callers set it before calling.
		MissionStepNameLabelScriptRef.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_STEP_NAME") + ": " + _currMissionStep.Name;
	}

	/// <summary>
	/// 
	/// </summary>
	private void UpdateMissionStepProbabilityOfSuccessBar(int probabilityOfSuccess)
	{
		// Integer math: with the max point 200 units above the min and a probability of 79, the
		// indicator sits 79 * 200 / 100 = 158 units above the min point; 0 puts it on the min and
		// 100 on the max.
		int totalHeight = (int)(MissionStepSuccessMaxPoint.localPosition.y - MissionStepSuccessMinPoint.localPosition.y);

		totalHeight = (probabilityOfSuccess * totalHeight) / 100;

		Vector3 successIndicatorPos = new Vector3(MissionStepSuccessIndicator.transform.localPosition.x, MissionStepSuccessIndicator.transform.localPosition.y, MissionStepSuccessIndicator.transform.localPosition.z);

		MissionStepSuccessIndicator.transform.localPosition = new Vector3(successIndicatorPos.x, MissionStepSuccessMinPoint.localPosition.y + totalHeight, successIndicatorPos.z);
	}

	/// <summary>
	/// 
	/// </summary>
	private void ClearBottomRightPanelStats()
	{
		// Disables a fixed three entries in each of the three panel arrays.
		for (int i = 0; i < 3; ++i)
		{
			MissionComponentsEntries[i].Enable(false);
			FlightControllersEntries[i].Enable(false);
			AstronautsEntries[i].Enable(false);
		}
	}

	/// <summary>
	/// 
	/// </summary>
	private void SetMissionControlAndFlightCrewsIndicatorsLabels()
	{
		MissionAssignmentsManager missionAssignmentsMngr = GameWorldScriptRef.MissionAssignmentsManagerRef;

		// Indicator i is labelled with slot i of the layout, so the indicator order must follow
		// the layout's slot numbering.
		for (int i = 0; i < MissionControlPositionsIndicators.Length; ++i)
		{
			string fcSlotNameInMC = missionAssignmentsMngr.GetSlotName(_missionControlLayoutID, i);

			MissionControlPositionsIndicators[i].SetValues(fcSlotNameInMC);
		}

		for (int i = 0; i < FlightCrewPositionsIndicators.Length; ++i)
		{
			string fcSlotName = missionAssignmentsMngr.GetSlotName(_flightCrewLayoutID, i);

			FlightCrewPositionsIndicators[i].SetValues(fcSlotName);
		}
	}

	private void SetSelectedInvolvedMissionControlAndFlightCrewPositionsIndicatorsToBlink(List<int> missionControlPositionsIndicatorsIndicesFailureOverlay, List<int> flightCrewsPositionsIndicatorsIndicesFailureOverlay, SPMRandom spmRandom)
	{
		// Shuffling first makes the picked positions a random subset: after the shuffle, the first
		// howMany entries light up.
		missionControlPositionsIndicatorsIndicesFailureOverlay.Shuffle(spmRandom);
		flightCrewsPositionsIndicatorsIndicesFailureOverlay.Shuffle(spmRandom);

		int howMany;

		if (missionControlPositionsIndicatorsIndicesFailureOverlay.Count > 0)
		{
			if (missionControlPositionsIndicatorsIndicesFailureOverlay.Count > 1)
			{
				// With more than one position the count comes from spmRandom with bounds 1 and
				// half the list size by integer division, e.g. 6 involved controllers give bounds
				// 1 and 3; a single position always lights.
				howMany = spmRandom.RandomNext(1, missionControlPositionsIndicatorsIndicesFailureOverlay.Count/2);
			}
			else
			{
				howMany = 1;
			}

			for (int i = 0; i < howMany; ++i)
			{
				// Mission control picks blink.
				MissionControlPositionsIndicators[missionControlPositionsIndicatorsIndicesFailureOverlay[i]].SetState(MissionSimBaseScreenIndicator.StateType.Blinking);
			}
		}

		if (flightCrewsPositionsIndicatorsIndicesFailureOverlay.Count > 0)
		{
			if (flightCrewsPositionsIndicatorsIndicesFailureOverlay.Count > 1)
			{
				howMany = spmRandom.RandomNext(1, flightCrewsPositionsIndicatorsIndicesFailureOverlay.Count/2);
			}
			else
			{
				howMany = 1;
			}

			for (int i = 0; i < howMany; ++i)
			{
				// Flight crew picks are lit fully rather than blinking.
				FlightCrewPositionsIndicators[flightCrewsPositionsIndicatorsIndicesFailureOverlay[i]].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOn);
			}
		}
	}


	/// <summary>
	/// Turns every mission control lamp off, then lights the current step's controller slots; used
	/// when a new step is shown and after a successful saving throw.
	/// </summary>
	private void SetAllInvolvedMissionControlPositionsIndicatorsToFullyTurnedOn()
	{
		// full off all
		for (int i = 0; i < MissionControlPositionsIndicators.Length; ++i)
		{
			MissionControlPositionsIndicators[i].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
		}

		// full on the involved ones. Since at this point all ok, we use the current step indices
		for (int i = 0; i < _currMissionStep.MsnStepsFlightControllersInvolvements.Count; ++i)
		{
			int slotID = _currMissionStep.MsnStepsFlightControllersInvolvements[i].SlotID;
			MissionControlPositionsIndicators[slotID].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOn);
		}
	}

	/// <summary>
	/// Turns every flight crew lamp off, then lights the current step's astronaut slots; used when
	/// a new step is shown.
	/// </summary>
	private void SetAllInvolvedFlightCrewPositionsIndicatorsToFullyTurnedOn()
	{
		// full off all
		for (int i = 0; i < FlightCrewPositionsIndicators.Length; ++i)
		{
			FlightCrewPositionsIndicators[i].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
		}

		// full on the involved ones. Since at this point all ok, we use the current step indices
		for (int i = 0; i < _currMissionStep.MsnStepsAstronautsInvolvements.Count; ++i)
		{
			int slotID = _currMissionStep.MsnStepsAstronautsInvolvements[i].SlotID;
			FlightCrewPositionsIndicators[slotID].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOn);
		}
	}

	/// <summary>
	///
	/// </summary>
	private void UpdateBottomRightPanelStats(Dictionary<string,float> penalizationsForMsnCmps)
	{
		// Resets the lamps for a new step: involved positions lit and status lamps back to all
		// systems nominal.
		SetAllInvolvedMissionControlPositionsIndicatorsToFullyTurnedOn();
		SetAllInvolvedFlightCrewPositionsIndicatorsToFullyTurnedOn();

		// set all systems nominal status
		StatusIndicators[(int)StatusIndicatorsType.AllSystemsNominal].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOn);

		// full off remaining
		StatusIndicators[(int)StatusIndicatorsType.Warning].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
		StatusIndicators[(int)StatusIndicatorsType.Failure].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
	}

	/// <summary>
	/// 
	/// </summary>
	private void AddMissionRecordToPlayer(Player player, MissionOutcome.MissionOutcomeT missionOutcome, int points, bool mustTerminateMission)
	{
        // program is terminated if the mission has been executed or a mission
        // failure where the crew can perish ocurred
        bool programContinues = !mustTerminateMission ? (_season != _numSeasons) : false;

        // Example: a success in season 2 of 3 records that the program continues, season 3 of 3
        // records that it does not, and any call with mustTerminateMission true records that it
        // does not regardless of season.
        List<MissionStepRecord> msnStepRecords = new List<MissionStepRecord>();
		ConvertFromMsnStep2MsnStepRecordT(GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionSteps(), msnStepRecords);

        // Stamped with the world's current year and period and this run's identifiers, with one
        // step record per step returned by GetMissionSteps.
        MissionRecord missionRecord = new MissionRecord(missionOutcome,
		                                                _season,
                                                        programContinues,
		                                                GameWorldScriptRef.CurrYear,
                                                        GameWorldScriptRef.CurrPeriod,
		                                                points,
		                                                _categoryGroupID,
		                                                _pgmCtgID,
		                                                _pgmID,
		                                                _msnCnfgID,
		                                                msnStepRecords,
		                                                _missionComponentsUpdateResults);

		player.AddMissionRecord(missionRecord);

	}

	/// <summary>
	/// 
	/// </summary>
	private void ConvertFromMsnStep2MsnStepRecordT(List<MissionStep> msnSteps, List<MissionStepRecord> msnStepRecords)
	{
		// The target list is cleared first; each record keeps only its step's outcome, in step
		// order.
		msnStepRecords.Clear();

		foreach (MissionStep msnStep in msnSteps)
		{
			msnStepRecords.Add(new MissionStepRecord(msnStep.MissionStepOutcome));
		}
	}

	/// <summary>
	/// Convenience overloads that discard the out values their callers do not need; all of them
	/// funnel into the six-parameter version below.
	/// </summary>
	private float ComputeProbabilityOfSuccessForMissionStep(MissionStep missionStep)
	{
		float missionComponentsSum;
		float flightControllersSum;
		float flightCrewSum;
		Dictionary<string, float> penalizationsForMsnCmps;
		float savingThrowProbOfSuccess;

		return ComputeProbabilityOfSuccessForMissionStep(missionStep, out missionComponentsSum, out flightControllersSum, out flightCrewSum, out penalizationsForMsnCmps, out savingThrowProbOfSuccess);
	}

	private float ComputeProbabilityOfSuccessForMissionStep(MissionStep missionStep, out Dictionary<string,float> penalizationsForMsnCmps)
	{
		float missionComponentsSum;
		float flightControllersSum;
		float flightCrewSum;
		float savingThrowProbOfSuccess;

		return ComputeProbabilityOfSuccessForMissionStep(missionStep, out missionComponentsSum, out flightControllersSum, out flightCrewSum, out penalizationsForMsnCmps, out savingThrowProbOfSuccess);
	}

	private float ComputeProbabilityOfSuccessForMissionStep(MissionStep missionStep, out float missionComponentsSum, out float flightControllersSum, out float flightCrewSum, out float savingThrowProbOfSuccess)
	{
		Dictionary<string,float> penalizationsForMsnCmps;

		return ComputeProbabilityOfSuccessForMissionStep(missionStep, out missionComponentsSum, out flightControllersSum, out flightCrewSum, out penalizationsForMsnCmps, out savingThrowProbOfSuccess);
	}

	/// <summary>
	/// 
	/// </summary>
	private float ComputeProbabilityOfSuccessForMissionStep(MissionStep missionStep, out float missionComponentsSum, out float flightControllersSum, out float flightCrewSum, out Dictionary<string,float> penalizationsForMsnCmps, out float savingThrowProbOfSuccess)
	{
		float probOfSuccess = 0;

		Player player = GamePlayerScriptRef.Player;
		// A fresh dictionary on each call; it keeps the first nonzero penalization seen for each
		// component ID.
		penalizationsForMsnCmps = new Dictionary<string, float>();

		missionComponentsSum = 0.0f;

		foreach (MissionComponentInvolvementInMissionStep msnCmpInvIter in missionStep.MsnStepMsnCmpInvolvements)
		{
			// Component term: involvement times reliability plus penalization, floored at zero,
			// over 100. Example: involvement 60 at reliability 90 and involvement 40 at 80 give 54
			// + 32 = 86; a penalization of -100 on the first floors it to 0 and leaves 32.
			float msnCmpRel = _player.GetMissionComponentCurrReliability(msnCmpInvIter.ID);

			float penalization = _msnsCnfgMngr.GetPlayersMissionComponentsPenalizationForUnachievedGoals(_player, _pgmCtgID, _pgmID, _msnCnfgID, msnCmpInvIter.ID);

			if ((penalization != 0.0f)
				&& (!penalizationsForMsnCmps.ContainsKey(msnCmpInvIter.ID)))
			{
				penalizationsForMsnCmps.Add(msnCmpInvIter.ID, penalization);
			}

			float prob = Mathf.Max(0.0f, msnCmpRel + penalization);

			missionComponentsSum += ((msnCmpInvIter.Involvement * prob) / 100.0f);
		}

		flightControllersSum = 0.0f;

		foreach (FlightControllerInvolvementInMissionStep fcInvIter in missionStep.MsnStepsFlightControllersInvolvements)
		{
			int slotID = fcInvIter.SlotID;

			// Flight controller assignment
			MissionPersonnelAssignmentSlot aMissionAssignment = _scheduledMission.AssignedFlightControllers[slotID];

			// Controller term: involvement times the competency of the skill this slot uses, over
			// 100, so involvement 100 at competency 70 adds 70; a missing employee is logged and
			// adds nothing.
			Employee currEmployee = player.GetActiveEmployee(aMissionAssignment.EmployeeType, aMissionAssignment.EmployeeID);

			if (currEmployee != null)
			{
				flightControllersSum += ((fcInvIter.Involvement * currEmployee.GetSkillCompetency(aMissionAssignment.SkillUsedIndex)) / 100.0f);
			}
			else
			{
				Debug.LogError("Cannot find requested employee with ID: " + aMissionAssignment.EmployeeID);
			}
		}

		flightCrewSum = 0.0f;

		foreach (FlightCrewInvolvementInMissionStep fcInvIter in missionStep.MsnStepsAstronautsInvolvements)
		{
			int slotID = fcInvIter.SlotID;

			// Flight crew assignment
			MissionPersonnelAssignmentSlot missionAssignment = _scheduledMission.AssignedFlightCrew[slotID];

			// Crew term: for each astronaut, each used skill's competency weighted by its
			// involvement over 100, e.g. skills of 80 and 60 at 50 each give 40 + 30 = 70.
			// SkillsInvolvements is read at the same index as SkillsUsedIndices, so the two lists
			// must line up.
			Employee currAstronaut = player.GetActiveEmployee(missionAssignment.EmployeeType, missionAssignment.EmployeeID);
			float skillsSumForAstronaut = 0.0f;

			for (int skillIter = 0; skillIter < fcInvIter.SkillsUsedIndices.Count; skillIter++)
			{
				skillsSumForAstronaut += (currAstronaut.GetSkillCompetency(fcInvIter.SkillsUsedIndices[skillIter]) * fcInvIter.SkillsInvolvements[skillIter]) / 100.0f;
			}

			flightCrewSum += skillsSumForAstronaut;
		}

		// Saving-throw odds multiply the component and controller sums: 86 and 70 give 60.2. They
		// leave only through their out value; the step probability below does not use the
		// controllers.
		savingThrowProbOfSuccess = missionComponentsSum * flightControllersSum / 100.0f; // 12.85

		// Crew only counts when present and when components exceed 70: 86 and 70 give 0.75 * 86 +
		// 0.25 * 70 = 82. At 70 or below, or with no crew contribution, the probability is the
		// component sum alone, and a weak crew can pull a strong component sum down.
		if (flightCrewSum > 0.0f && missionComponentsSum > 70.0f)
		{
			probOfSuccess = 0.75f * missionComponentsSum + 0.25f * flightCrewSum; // 12.89
		}
		else
		{
			probOfSuccess = missionComponentsSum; // 12.90
		}

		return (probOfSuccess);
	}

    /// <summary>
    /// Resolves a step with no popups: the first roll, then the saving throw only if that roll
    /// failed, then one tagging of the components' performance with the result. The saving throw's
    /// diagnostic outputs are discarded.
    /// </summary>
    private MissionStepOutcome.MissionStepOutcomeT SimulateMissionStepOutsideMC(MissionStep missionStep)
    {
        MissionStepOutcome.MissionStepOutcomeT missionStepOutcome; // 12.8

        // 12.85 and 12.89 and 12.90
        float missionComponentsSum;
        float flightControllersSum;
        float flightCrewSum;
        float savingThrowProbOfSuccess;

        // 12.97 & 12.99 & 12.101 & 12.102
        bool successful = SimulateMissionStepFirstDiceRoll(missionStep, out missionComponentsSum, out flightControllersSum, out flightCrewSum, out savingThrowProbOfSuccess);

        // this failed
        if (!successful)
        {
            // 12.103 to 12.129
            float randomNumber;
            float chanceToFail;
            float maxValueForCatastrophic;
            float maxValueForFailure;

            missionStepOutcome = SimulateMissionStepSavingThrow(missionStep, missionComponentsSum, flightControllersSum, flightCrewSum, savingThrowProbOfSuccess, out randomNumber, out chanceToFail, out maxValueForCatastrophic, out maxValueForFailure);
        }
        else
        {
            missionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_SUCCESSFUL;
        }

        TagMissionComponentsPerformanceAfterSimulateMissionStep(missionStep, missionStepOutcome);

        return missionStepOutcome;
    }

    /// <summary>
    /// First half of a played step: on success the outcome is final and the components are tagged
    /// now; on failure it returns NOT_YET_COMPUTED and hands out its sums for
    /// SimulateMissionStepFromInsideMCPart2 to run the saving throw later.
    /// </summary>
    private MissionStepOutcome.MissionStepOutcomeT SimulateMissionStepFromInsideMCPart1(MissionStep missionStep, out float missionComponentsSum, out float flightControllersSum, out float flightCrewSum, out float savingThrowProbOfSuccess)
    {
        MissionStepOutcome.MissionStepOutcomeT missionStepOutcome; // 12.8

        #region ProbabilityOfSuccessRelatedStuff

		// 12.97 & 12.99 & 12.101 & 12.102
		bool successful = SimulateMissionStepFirstDiceRoll(missionStep, out missionComponentsSum, out flightControllersSum, out flightCrewSum, out savingThrowProbOfSuccess);

        #endregion

        // this succeeded
        if (successful)
        {
            // Completes the comparison line that the dice roll started in the diagnostic label.
            DivisionFactorLabel.text += "SUCCESS!";
            missionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_SUCCESSFUL;
			TagMissionComponentsPerformanceAfterSimulateMissionStep(missionStep, missionStepOutcome);
        }
        else
        {
            missionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_NOT_YET_COMPUTED;
        }

        return missionStepOutcome;
    }

    /// <summary>
    /// Runs the saving throw on the sums kept from part one and tags the components with its
    /// outcome.
    /// </summary>
    private MissionStepOutcome.MissionStepOutcomeT SimulateMissionStepFromInsideMCPart2(MissionStep missionStep,
                                                                                        float missionComponentsSum,
                                                                                        float flightControllersSum,
                                                                                        float flightCrewSum,
                                                                                        float savingThrowProbOfSuccess,
                                                                                        out float randomNumber,
                                                                                        out float chanceToFail,
                                                                                        out float maxValueForCatastrophic,
                                                                                        out float maxValueForFailure)
    {
        MissionStepOutcome.MissionStepOutcomeT missionStepOutcome; // 12.103 to 12.129

		missionStepOutcome = SimulateMissionStepSavingThrow(missionStep, missionComponentsSum, flightControllersSum, flightCrewSum, savingThrowProbOfSuccess, out randomNumber, out chanceToFail, out maxValueForCatastrophic, out maxValueForFailure);

		TagMissionComponentsPerformanceAfterSimulateMissionStep(missionStep, missionStepOutcome);

        return missionStepOutcome;
    }

    /// <summary>
    /// Computes the step probability and rolls once. Example: probability 82 gives a chance to fail
    /// of 18; a roll of 30 succeeds, and a roll of 18 or less fails. The difficulty product is only
    /// written to the diagnostic label.
    /// </summary>
    private bool SimulateMissionStepFirstDiceRoll(MissionStep missionStep, out float missionComponentsSum, out float flightControllersSum, out float flightCrewSum, out float savingThrowProbOfSuccess)
    {
        // 12.85 and 12.89
        float missionComponentsSum2 = 0.0f;
        float flightControllersSum2 = 0.0f;
        float flightCrewSum2 = 0.0f;
		float savingThrowProbOfSuccess2 = 0.0f;

        // 12.97 & 12.99 & 12.101 & 12.102
        float _probabilityOfSuccess = ComputeProbabilityOfSuccessForMissionStep(missionStep, out missionComponentsSum2, out flightControllersSum2, out flightCrewSum2, out savingThrowProbOfSuccess2);
        ProbabilityOfSuccessForMissionStepLabel.text = "MsnCmpsSum: " + missionComponentsSum2.ToString() + " - FlightControllerSum: " + flightControllersSum2.ToString() +
             " - FlightCrewSum: " + flightCrewSum2.ToString() + " - Prob of success: " + _probabilityOfSuccess.ToString();

        float randomNumber = _spmRandom.RandomNext(0.0f, 100.0f); // 12.98
        RandomNumberLabel.text = "Random number between 0 and 100: " + randomNumber.ToString() + "%";

        float usedMissionStepDifficulty = missionStep.DifficultyFactor * randomNumber; // 12.100
        float chanceToFail = 100.0f - _probabilityOfSuccess;
		DivisionFactorLabel.text = "Curr step difficulty: " + usedMissionStepDifficulty.ToString() + " - Chance to fail: " + chanceToFail.ToString() + " - Comparison for failure: " + randomNumber.ToString() + "<=" + chanceToFail.ToString() + " -> ";

		// The out values are copied from locals after the labels are written; callers keep them
		// for the saving throw.
		missionComponentsSum = missionComponentsSum2;
		flightControllersSum = flightControllersSum2;
		flightCrewSum = flightCrewSum2;
		savingThrowProbOfSuccess = savingThrowProbOfSuccess2;

		// Strictly greater: a roll equal to the chance to fail counts as a failure.
		return (randomNumber > chanceToFail);
    }

	/// <summary>
	/// Second roll against the saving-throw odds. Example: odds 60.2 give a chance to fail of 39.8,
	/// a catastrophic bound of 29.85 and a failure bound of 35.82; a roll of 20 is catastrophic on
	/// a step where crew can perish and a failure otherwise, 33 is a failure, 38 a minor glitch and
	/// 50 a solved glitch. Only the odds enter the rolls; the three sums are accepted but not used.
	/// </summary>
	private MissionStepOutcome.MissionStepOutcomeT SimulateMissionStepSavingThrow(MissionStep missionStep,
	                                                                              float missionComponentsSum,
	                                                                              float flightControllersSum,
	                                                                              float flightCrewSum,
	                                                                              float savingThrowProbOfSuccess,
	                                                                              out float randomNumber,
	                                                                              out float chanceToFail,
	                                                                              out float maxValueForCatastrophic,
	                                                                              out float maxValueForFailure)
	{
		// Every branch below assigns an outcome, so the uninitialized value is never returned.
		MissionStepOutcome.MissionStepOutcomeT missionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_UNITIALIZED;

		// Appended to the first roll's comparison line, which the saving throw only follows after
		// a failed roll.
		DivisionFactorLabel.text += "FAILED!";

		randomNumber = _spmRandom.RandomNext(0.0f, 100.0f); // 12.105
		chanceToFail = 100.0f - savingThrowProbOfSuccess;

		maxValueForCatastrophic = chanceToFail * 0.75f; // 12.109
		maxValueForFailure = chanceToFail * 0.90f; // 12.112

		if (randomNumber <= chanceToFail)
		{
			if (randomNumber < maxValueForCatastrophic)
			{
				if (missionStep.CrewCanPerish)
				{
					missionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC; // 12.122
				}
				else
				{
					missionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE; // 12.119
				}
			}
			else if (randomNumber >= maxValueForCatastrophic && randomNumber < maxValueForFailure)
			{
				missionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE; // 12.119
			}
			else
			{
				missionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH; // 12.123
			}
		}
		else
		{
			missionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH_SOLVED; // 12.124
		}

		SavingThrowLabel.text = "Saving throw. Random number: " + randomNumber.ToString() + " - Adjusted rel: " + savingThrowProbOfSuccess.ToString() + "\nChance to fail: " + chanceToFail.ToString() + " - Comparison for failure: " + randomNumber.ToString() + "<=" + chanceToFail.ToString();

		return (missionStepOutcome);
	}

	/// <summary>
	/// Maps the step outcome to a component performance: failures and catastrophes to FAILURE, an
	/// unsolved glitch to MINOR_GLITCH, a scrub to NEUTRAL, success or a solved glitch to SUCCESS;
	/// any other outcome leaves UNINITIALIZED.
	/// </summary>
	private void TagMissionComponentsPerformanceAfterSimulateMissionStep(MissionStep missionStep, MissionStepOutcome.MissionStepOutcomeT missionStepOutcome)
	{
		MissionComponentUsedPerformanceT missionComponentsPerformance = MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_UNINITIALIZED;

		if ((missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC)
			|| (missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE)
			|| (missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH)
			|| (missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS))
		{
			if ((missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC)
				|| (missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE))
			{
				missionComponentsPerformance = MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_FAILURE;
			}
			else if (missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH)
			{
				missionComponentsPerformance = MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_MINOR_GLITCH;
			}
			else if (missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS)
			{
				missionComponentsPerformance = MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_NEUTRAL;
			}
		}
		else if ((missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_SUCCESSFUL)
				 || (missionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH_SOLVED))
		{
			missionComponentsPerformance = MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_SUCCESS;
		}

		foreach (MissionComponentInvolvementInMissionStep msnCmpInvIter in missionStep.MsnStepMsnCmpInvolvements)
		{
			// Only the listed current values are overwritten, so once a component holds FAILURE
			// later steps keep it, while a MINOR_GLITCH, like SUCCESS or NEUTRAL, is replaced by
			// the next step's value. The step's involvement is passed along with each write.
			MissionComponentUsedPerformanceT currPerformance = _msnsSimMngr.GetMissionComponentUsedPerformance(msnCmpInvIter.ID);

			// we are only interested in assigning positive or neutral performance. the presence
			// of a negative performance in at least one of the steps will determine the
			// performance negative of this particular mission component. obviously we are assuming
			// that the higher the negative level the worst the performance (i.e. minor glitch < failure < complete failure)
			if ((currPerformance == MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_UNINITIALIZED)
				|| (currPerformance == MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_NEUTRAL)
				|| (currPerformance == MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_MINOR_GLITCH)
				|| (currPerformance == MissionComponentUsedPerformanceT.MSN_CMP_USED_PERF_SUCCESS))
			{
				_msnsSimMngr.SetMissionComponentUsedPerformance(msnCmpInvIter.ID, missionComponentsPerformance, msnCmpInvIter.Involvement);
			}
		}
	}

	#endregion


	#region Display Mission Outcome Methods

	private void DisplayingMissionOutcome()
	{
		// Called every frame once the mission is over; each state method moves to the next state
		// itself.
		switch (_displayMissionOutcomeState)
		{
			case DisplayMissionOutcomeStateT.DisplayMissionOutcomeStartFadeIn:
				DisplayMissionOutcomeStartFadeIn();
				break;

			case DisplayMissionOutcomeStateT.DisplayMissionOutcomeDisplaying:
				DisplyMissionOutcomeDisplaying();
				break;

			case DisplayMissionOutcomeStateT.DisplayMissionOutcomeStartFadingOut:
				DisplayMissionOutcomeStartFadingOut();
				break;
		}
	}

	private void DisplayMissionOutcomeStartFadeIn()
	{
		Color missionOutcomeColor;

		// Nearly successful and cancelled outcomes share the failure colour; postponements and any
		// unlisted outcome take the postponed colour.
		switch (_missionOutcome)
		{
			case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_CANCELLED:
			case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_CATASTROPHIC:
			case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE:
			case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_NEARLY_SUCCESSFUL:
				missionOutcomeColor = MissionDiagramOverlayFailureColor;
				break;

			case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL:
				missionOutcomeColor = MissionDiagramOverlaySuccessColor;
				break;

			case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS:
			case MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON:
			default:
				missionOutcomeColor = MissionDiagramOverlayPostponedColor;
				break;
		}

		MissionDiagramOverlayBackground.color = new Color(missionOutcomeColor.r, missionOutcomeColor.g, missionOutcomeColor.b, missionOutcomeColor.a);

		MissionOutcomeLabel.text = MissionOutcome.MissionOutcomeToString(_missionOutcome);
		// Example: season 2 of 3 shows the SEASON string followed by 2/3.
		SeasonNumberLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("SEASON") + " " + _season.ToString() + "/" + _numSeasons.ToString();

		// The sign of the points picks the label: -15 shows the deducted text with 15, and zero
		// empties both labels and hides the points background.
		if (_accumulatedPlayerPoints != 0)
		{
			if (_accumulatedPlayerPoints > 0)
			{
				PrestigePointsEarnedDeductedLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PRESTIGE_POINTS_EARNED");
			}
			else
			{
				PrestigePointsEarnedDeductedLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PRESTIGE_POINTS_DEDUCTED");
			}

			PrestigePointsEarnedDeductedValueLabel.text = Math.Abs(_accumulatedPlayerPoints).ToString();
		}
		else
		{
			PrestigePointsEarnedDeductedLabel.text = string.Empty;
			PrestigePointsEarnedDeductedValueLabel.text = string.Empty;
			PrestigePointsBackground.SetActive(false); // this to make this image transparent when there's no prestige points to show

		}

		// The tween plays forward and the state advances in the same frame, so the six-second wait
		// counts from the start of the fade in.
		MissionOutcomeOverlayTweenAlpha.Play(true);

		_displayMissionOutcomeCurrStateStartTime = Time.time;
		_displayMissionOutcomeState = DisplayMissionOutcomeStateT.DisplayMissionOutcomeDisplaying;
	}

	private void DisplyMissionOutcomeDisplaying()
	{
		// After six seconds the tween reverses and the fade-out state starts its own clock.
		if ((Time.time - _displayMissionOutcomeCurrStateStartTime) >= 6.0f)
		{
			MissionOutcomeOverlayTweenAlpha.Play(false);

			_displayMissionOutcomeCurrStateStartTime = Time.time;
			_displayMissionOutcomeState = DisplayMissionOutcomeStateT.DisplayMissionOutcomeStartFadingOut;
		}
	}

	private void DisplayMissionOutcomeStartFadingOut()
	{
		// The branches below are chained with else, so at most one runs per frame and the camera
		// restore and the scene change land on separate frames even when a long frame pushes the
		// elapsed time past several thresholds.
		float elapsedTime = Time.time - _displayMissionOutcomeCurrStateStartTime;

		// this is 1.5 seconds after the tween has started for the overlay, just so that it
		// is sync-ed with the overlay fading out animation using a tween alpha and a colored texture
		// with half transparency
		if ((elapsedTime >= 1.5f) && (!_musicFadeOutStarted))
		{
			// this needs to be done 1.5 seconds after the tween which
			// goes for a total of 2 seconds
			_musicFadeOutStarted = true;
			AudioController.StopAll(0.5f);
		}
		// this is 2.0 seconds after the tween has started for the overlay
		else if ((elapsedTime >= 2.0f) && (UIRootCameraScriptRef.clearFlags != _UIRootCameraOriginalClearFlags))
		{
			// returning the camera the original clear flags
			UIRootCameraScriptRef.clearFlags = _UIRootCameraOriginalClearFlags;
		}
		// this is 2.1 seconds after the tween has started for the overlay
		else if ((elapsedTime >= 2.1f) && (!_changingStateToSimMsnResults))
		{
			Debug.Log("Changing state to SimMsnResults.");

			// Loaded music and sound effects are dropped from the audio controller before the
			// scene changes; the guard set below keeps this branch from running on later frames.
			MissionSimPlayer.RemoveAllLoadedMusicAndSndFXFromAudioController();

			SceneOrchestratorScriptRef.ChangeSceneInGameScreenAndAddETMissionSimResultsOverlayToBaseScreen(_pgmCtgID,
			                                                                                               _pgmID,
			                                                                                               _msnCnfgID,
			                                                                                               _season,
                                                                                                           _missionSteps,
			                                                                                               _missionOutcome,
			                                                                                               _missionComponentsUpdateResults,
			                                                                                               _flightCrewAssignmentsUpdateResults,
			                                                                                               _flightControllersAssignmentsUpdateResults,
			                                                                                               _fallenAstronautsIDs,
			                                                                                               _goalsAchievedDuringMissionSim,
			                                                                                               (int)_accumulatedPlayerPoints,
			                                                                                               _runMissionFromInsideMissionControl);

			_changingStateToSimMsnResults = true;
		}
	}

	#endregion


	#region Misc

	private void ProcessMissionSuccessful(SPMRandom spmRandom)
	{
		// Updates components and personnel with a success outcome, then records _missionOutcome
		// with the accumulated points and grants those points, both truncated to int; the record
		// does not force termination, so the program continues unless this is its last season.
		Debug.Log("Processing mission successful.");

		// for the mission components
		_missionComponentsUpdateResults = GameWorldScriptRef.MissionComponentsManagerRef.UpdatePlayersMissionComponentAfterMission(GamePlayerScriptRef.Player, GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionComponentsUsed(), spmRandom);

		// set the new skill values for the flight crew and flight controllers, based on the mission outcome
		GameWorldScriptRef.PersonnelManagerRef.UpdateFlightCrewsAndFlightControllersSkillAfterMission(_scheduledMission.AssignedFlightCrew, _scheduledMission.AssignedFlightControllers, MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL, _player, _spmRandom, out _flightCrewAssignmentsUpdateResults, out _flightControllersAssignmentsUpdateResults);

		// add mission record to player
		AddMissionRecordToPlayer(GameWorldScriptRef.GamePlayerScriptRef.Player,
		                         _missionOutcome,
		                         (int)_accumulatedPlayerPoints,
		                         false);

		// give player credit for successfully completing this mission
		GamePlayerScriptRef.Player.AddToPrestigePoints((int)_accumulatedPlayerPoints);

		// case this is the last season (last mission) to be executed
		// no more tasks achieved will be registered for player. this
		// is important so that next time this is programmed, the program will
		// not be immediately cancelled, as it will find all the tasks achieved
		// required to unlock the program(category type FREE2)
		if (_numSeasons == _season)
		{
			List<string> allTasksAchievedFromMissionCnfgProgram = GameWorldScriptRef.TasksManagerRef.GetAllTasksAchievedFromMsnCnfg(_pgmCtgID, _pgmID, _msnCnfgID);
			GamePlayerScriptRef.Player.ClearTasksAchieved(allTasksAchievedFromMissionCnfgProgram);
		}
	}

	private void ProcessMissionFailed(SPMRandom spmRandom)
	{
		// Order matters here: personnel skills are updated while the crew slots still hold their
		// astronauts, and a catastrophic step's crew slots are emptied only at the end.
		Debug.Log("Processing mission failed.");

		// for the mission components
		_missionComponentsUpdateResults = GameWorldScriptRef.MissionComponentsManagerRef.UpdatePlayersMissionComponentAfterMission(_player, _msnsSimMngr.GetMissionComponentsUsed(), spmRandom);

		GameWorldScriptRef.PersonnelManagerRef.UpdateFlightCrewsAndFlightControllersSkillAfterMission(_scheduledMission.AssignedFlightCrew,
		                                                                                              _scheduledMission.AssignedFlightControllers,
		                                                                                              MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE,
		                                                                                              _player,
		                                                                                              _spmRandom,
		                                                                                              out _flightCrewAssignmentsUpdateResults,
		                                                                                              out _flightControllersAssignmentsUpdateResults);

		// take away prestige points from player
		_accumulatedPlayerPoints = -_msnsCnfgMngr.GetPrestigeDeducted(_pgmCtgID, _pgmID, _msnCnfgID);
		// Points collected over earlier steps, and ProcessStepFailed's value, are replaced by the
		// negative configured deduction: a deduction of 15 is recorded and applied as -15.
		_player.AddToPrestigePoints((int)_accumulatedPlayerPoints);

		// add mission record to player
		AddMissionRecordToPlayer(_player, MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE, (int)_accumulatedPlayerPoints, true);

		// fallen astronauts
		if (_lastMissionStepOutcome == MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC)
		{
			// Only the astronauts involved in the failing step are lost; each is logged as fallen
			// with the current year, period and mission code, its ID is kept for the results, and
			// its slot is emptied.
			foreach (FlightCrewInvolvementInMissionStep fcInvIter in _currMissionStep.MsnStepsAstronautsInvolvements)
			{
				int fcSlot = fcInvIter.SlotID;

				MissionPersonnelAssignmentSlot missionAssignment = _scheduledMission.AssignedFlightCrew[fcSlot];

				Employee currFlightCrewEmployee  = _player.GetActiveEmployee(missionAssignment.EmployeeType, missionAssignment.EmployeeID);

				_player.AddFallenAstronaut(currFlightCrewEmployee, GameWorldScriptRef.CurrYear, GameWorldScriptRef.CurrPeriod, _scheduledMission.MsnCodeID);

				_fallenAstronautsIDs.Add(missionAssignment.EmployeeID);

				_scheduledMission.AssignedFlightCrew[fcSlot] = null;
			}
		}
	}

    private void ProcessMissionScrubbedAndPostponedForXDays(SPMRandom spmRandom)
    {
        Debug.Log("Processing mission scrubbed and postponed for X days.");


        // Only a first postponement in the season is registered with the player and updates the
        // components; no mission record is added.
        if (!_missionAlreadyPostponedForXDays)
        {
            // The scheduled mission is cast with as, so a mission of another scheduled type
            // arrives as null.
            _player.AddMissionScrubbedAndPostponedForXDays(_scheduledMission as ScheduledMissionToLaunch);

			// for the mission components
			_missionComponentsUpdateResults = GameWorldScriptRef.MissionComponentsManagerRef.UpdatePlayersMissionComponentAfterMission(GamePlayerScriptRef.Player, GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionComponentsUsed(), spmRandom);
		}
	}

	private void ProcessMissionScrubbedAndPostponedForXDaysSecondTimeInSameSeason(SPMRandom spmRandom)
	{
		// A second postponement in the same season updates the components and records the mission
		// with termination forced, so the record says the program does not continue.
		Debug.Log("Processing mission scrubbed and postponed for X days second time in same season.");

		// for the mission components
		_missionComponentsUpdateResults = GameWorldScriptRef.MissionComponentsManagerRef.UpdatePlayersMissionComponentAfterMission(GamePlayerScriptRef.Player, GameWorldScriptRef.MissionsSimulationsManagerRef.GetMissionComponentsUsed(), spmRandom);

        // add mission record to player
        AddMissionRecordToPlayer(_player, MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON, (int)_accumulatedPlayerPoints, true);
    }

	/// <summary>
	/// 
	/// </summary>
	private void ProcessMissionCommon(bool lastSeasonOfProgramWasMissionExecuted, bool astronautsAreComingOutOfMission)
	{
		Player player = GamePlayerScriptRef.Player;
		// Unassigns personnel from the mission looked up by ID, so this must run before
		// ProcessMissionIsOver deletes that mission; the second flag received here is
		// ProcessMissionIsOver's record-report flag, false for scrubs.
		player.UnassignFlightControllersAndFlightCrewAfterMissionCancelledUnscheduledOrEnded(player.GetScheduledOrInProgressMission(_missionID), lastSeasonOfProgramWasMissionExecuted, _season, GameWorldScriptRef, astronautsAreComingOutOfMission);
		// Marks this season as executed before the animation player's mission is ended.
		_scheduledMission.CurrentSeasonHasBeenExecuted = true;

		MissionSimPlayer.EndMission();
	}

	/// <summary>
	/// 
	/// </summary>
	private void ProcessStepSuccessful()
	{
		// assign achieved goals and add achieved goals to player
		int cumulativeMissionCmpUsedScore = _msnsCnfgMngr.ComputeAndAddAchievedGoalsToPlayer(_player, _goalsAchievedDuringMissionSim, _currMissionStep.GoalsAchievedIDs, GameWorldScriptRef.CurrYear, GameWorldScriptRef.CurrPeriod, _pgmCtgID, _pgmID, _msnCnfgID, GameWorldScriptRef.GoalsManagerRef);

		// this is the count of runs that the player has executed on this particular mission configuration of this particular program.
		MissionRunCountT missionRunCountT = _player.GetMissionRunCount(_pgmCtgID, _pgmID, _msnCnfgID);

		// get the prestige points for this step
		_accumulatedPlayerPoints += _currMissionStep.GetPrestigeGrantedOnSuccess(missionRunCountT) + cumulativeMissionCmpUsedScore;

		// add task achieved ID, if any
		if (!(_currMissionStep.TaskAchievedID.Equals(string.Empty)))
		{
			// Points were added just above: a grant of 10 for the player's run count plus a goals
			// score of 3 adds 13. Only a nonempty task ID registers a task, and the ID must not be
			// null since Equals is called on it.
			AddTaskAchievedIDToPlayer(_player, _tasksManager.GetTaskAchieved(_currMissionStep.TaskAchievedID));
		}

		// in the case the step allows for permanent msn cmps to be added to
		// the player, add them
		if (_currMissionStep.PermanentMsnCmpsToAdd.Count > 0)
		{
			// Permanent component additions are applied before the listed removals.
			AddPermanentMissionComponentsToPlayer(_player, _currMissionStep.PermanentMsnCmpsToAdd);
		}

		// in the case the step allows for permanent msn cmps to be removed from
		// the player, remove them
		if (_currMissionStep.PermanentMsnCmpsToRemoveIDs.Count > 0)
		{
			RemovePermanentMissionComponentsFromPlayer(_player, _currMissionStep.PermanentMsnCmpsToRemoveIDs);
		}
	}

	/// <summary>
	/// 
	/// </summary>
	private void ProcessStepNearlySuccessful()
	{
		// assign achieved goals and add achieved goals to player
		int cumulativeMissionCmpUsedScore = _msnsCnfgMngr.ComputeAndAddAchievedGoalsToPlayer(_player, _goalsAchievedDuringMissionSim, _currMissionStep.GoalsAchievedIDs,GameWorldScriptRef.CurrYear,GameWorldScriptRef.CurrPeriod, _pgmCtgID, _pgmID, _msnCnfgID, GameWorldScriptRef.GoalsManagerRef);

		// this is the count of runs that the player has executed on this particular mission configuration of this particular program.
		MissionRunCountT missionRunCountT = _player.GetMissionRunCount(_pgmCtgID, _pgmID, _msnCnfgID);

		// get the prestige points for this step
		_accumulatedPlayerPoints += (_currMissionStep.GetPrestigeGrantedOnSuccess(missionRunCountT) + cumulativeMissionCmpUsedScore) / 2.0f;

		// add task achieved ID, if any
		if (!(_currMissionStep.TaskAchievedID.Equals(string.Empty)))
		{
			// Same bookkeeping as a successful step but with half the points: a grant of 10 plus a
			// goals score of 3 adds 6.5, later truncated to 6.
			AddTaskAchievedIDToPlayer(_player, _tasksManager.GetTaskAchieved(_currMissionStep.TaskAchievedID));
		}

		// in the case the step allows for permanent msn cmps to be added to
		// the player, add them
		if (_currMissionStep.PermanentMsnCmpsToAdd.Count > 0)
		{
			AddPermanentMissionComponentsToPlayer(_player, _currMissionStep.PermanentMsnCmpsToAdd);
		}

		// in the case the step allows for permanent msn cmps to be removed from
		// the player, remove them
		if (_currMissionStep.PermanentMsnCmpsToRemoveIDs.Count > 0)
		{
			RemovePermanentMissionComponentsFromPlayer(_player, _currMissionStep.PermanentMsnCmpsToRemoveIDs);
		}

		Debug.Log("Showing message box with failure information.");
	}

	/// <summary>
	/// 
	/// </summary>
	private void ProcessStepFailed()
	{
		// Maps a catastrophic or failed step to the matching mission outcome.
		switch (_lastMissionStepOutcome)
		{
			case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC:
				_missionOutcome = MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_CATASTROPHIC;
				break;

			case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE:
				_missionOutcome = MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE;
				break;

			case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH:
				_missionOutcome = MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_NEARLY_SUCCESSFUL;
				break;
		}

		// The accumulated points are replaced by the step's failure deduction;
		// ProcessMissionFailed later replaces them again with the configuration's deduction when
		// the mission-over processing runs.
		_accumulatedPlayerPoints = _currMissionStep.PrestigeDeductedOnFailure;
	}

    /// <summary>
    /// 
    /// </summary>
    private void ProcessStepMissionScrubbedAndPostponedForXDays()
    {
        // A scrub in a season already postponed becomes the second-time outcome for both the
        // mission and the step, which sends ProcessMissionIsOver to the second-time handler.
        if (_missionAlreadyPostponedForXDays)
        {
			_missionOutcome = MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON;
			_lastMissionStepOutcome = MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON;
        }
        else
        {
			_missionOutcome = MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS;
		}

		// A scrub earns and costs no points.
		_accumulatedPlayerPoints = 0.0f;
	}

	/// <summary>
	/// 
	/// </summary>
	private void AddTaskAchievedIDToPlayer(Player player, TaskAchieved taskAchieved)
	{
		// Hands the task looked up by the tasks manager straight to the player.
		player.AddToTasksAchieved(taskAchieved);
	}

	/// <summary>
	/// 
	/// </summary>
	private void AddPermanentMissionComponentsToPlayer(Player player, List<MissionStepPermanentMissionComponent> permanentMissionComponents)
	{
		foreach (MissionStepPermanentMissionComponent permMsnCmpIter in permanentMissionComponents)
		{
			// Each listed component is handed to the player in list order.
			player.AddToPermanentMissionComponents(permMsnCmpIter);
		}
	}

	/// <summary>
	/// 
	/// </summary>
	private void RemovePermanentMissionComponentsFromPlayer(Player player, List<string> permanentMissionComponents)
	{
		foreach (string permMsnCmpIter in permanentMissionComponents)
		{
			// Each listed component ID is removed from the player in list order.
			player.RemoveFromPermanentMissionComponents(permMsnCmpIter);
		}
	}

	#endregion
}
