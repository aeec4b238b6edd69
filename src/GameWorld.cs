/*
 * Acts as the hub of a turn-based space-agency simulation. Awake collects the manager components
 * from its own GameObject and from MultiplayerManagers, Initialize or LoadData resets and loads
 * them in a fixed step order, and the public Ref properties hand them to the rest of the game. It
 * tracks the calendar as a year plus a period from 1 to 4. AdvanceSeasonPostInterseason charges
 * costs, grants the seasonal budget and recomputes it from prestige every 16 elapsed seasons.
 * Saves are XML, with a SaveSlot summary wrapping a GameWorld node. For play-by-email games it
 * keeps the shared game file as an XmlDocument mirrored into a MemoryStream, where the two players
 * hold slots chosen by turn-number parity.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

/// <summary>
/// MonoBehaviour on the GameWorld prefab. Every single-player manager read with GetComponent in
/// Awake must sit on this same GameObject. The multiplayer copies must sit on the
/// MultiplayerManagers object.
/// </summary>
public class GameWorld : MonoBehaviour {

	#region Fields used during initialization

	// This constant is used to calculate which year the Player should see when starting at turn 1
	public const int FirstTurnYear                    = 1955;
	/// <summary>
	/// Period numbering is 1-based. Together with FirstTurnYear, this makes turn 1 period 1 of
	/// 1955, which IsInFirstTurnOfTheGame compares against.
	/// </summary>
	public const int FirstTurnPeriod                  = 1;
	/// <summary>
	/// AdvanceSeasonPostInterseason rolls over to the next year after period 4, and
	/// CurrPeriodAsLabel and the CSV writer name exactly these four periods.
	/// </summary>
	public const int NumberOfPeriodsPerYear           = 4;

	// This constant is used when preparing the initialization of the game objects since this class
	// relates/relied to all them has a game data manipulation (this GameObject is attached to the GameWorld prefab)
	private const int NumScriptManagers               = 2;

	#endregion

	#region Fields related to the campaign budget
	public const int NumberOfYearsBetweenBudgetReviews     = 4;
	/// <summary>
	/// Length of a budget cycle in elapsed seasons. 16 equals NumberOfYearsBetweenBudgetReviews
	/// times NumberOfPeriodsPerYear (4 × 4). Reviews fall when Player.NumberOfSeasonsElapsed is a
	/// positive multiple of it, such as 16, 32 or 48.
	/// </summary>
	public const int NumberOfSeasonsForBudgetComputation   = 16;
	#endregion

	#region Fields related to MP games
	// This GameObject holds the *MPManager scripts
	public GameObject MultiplayerManagers;

	/// <summary>
	/// Serialized form of the PBEM game file. It is rebuilt from _MPGameMemoryStreamAsXmlDocument
	/// after each change, so the document is the working copy and this stream is a snapshot of it.
	/// </summary>
	private MemoryStream _MPGameMemoryStream;
	private string _miscDataFromMPGame;
	/// <summary>
	/// Parsed PBEM game document, set through MPGameMemoryStream. Every PBEM query and update in
	/// this class reads or edits it directly, so it must be set before any of them run.
	/// </summary>
	private XmlDocument _MPGameMemoryStreamAsXmlDocument;

	/// <summary>
	/// Second set of managers taken from MultiplayerManagers. They are initialized as steps 14–18,
	/// only in multiplayer or campaign RTTM modes, and always as GSA with an undefined difficulty.
	/// </summary>
	private MissionComponentsManager _missionComponentsManagerMP;
	private ProgramsManager _programsManagerMP;
	private MissionsSimulationsManager _missionsSimulationsManagerMP;
	private MissionsConfigurationsManager _missionsConfigurationsManagerMP;
	private GoalsManager _goalsManagerMP;
	#endregion

	#region Fields associated with different systems
	/// <summary>
	/// The data and text script managers are initialized in Awake and then handed to every core
	/// manager through SetupInternalReferences. They must therefore be ready before Initialize or
	/// LoadData runs.
	/// </summary>
	private DataScriptsManager _dataScriptsManager;
	private TextScriptsManager _textScriptsManager;
	private MissionComponentsManager _missionComponentsManager;
	private ProgramsManager _programsManager;
	private MissionsConfigurationsManager _missionsConfigurationsManager;
	private GoalsManager _goalsManager;
	private MissionsSimulationsManager _missionsSimulationsManager;
	private TasksManager _tasksManager;
	private PersonnelManager _personnelManager;
	private MissionAssignmentsManager _missionAssignmentsManager;
	private SpaceComplexDataManager _spaceComplexDataManager;
	private CampaignManager _campaignManager;
	private RandomEventsManager _randomEventsManager;
	private ConstantsManager _constantsManager;
	private UIComponentsTextScriptsManager _uiComponentsTextScriptsManager;
	/// <summary>
	/// Found in Start by searching for the GamePlayer object. Saving, season advance and PBEM
	/// updates all go through its Player, so those calls need Start to have run.
	/// </summary>
	private GamePlayer _gamePlayerScriptRef;
	private string _serialNumber;
	#endregion

	#region Fields associated with PBEM games
	private string _PBEMLoginName;
	private string _PBEMPlayerSide;
	private string _opposingPlayerPBEMLoginName;
	private SpaceAgencyT _opposingPlayerSpaceAgency;
	/// <summary>
	/// Created up front so SaveData and the property never see null. LoadDataInner replaces it with
	/// a fresh instance when loading a campaign RTTM game.
	/// </summary>
	private CampaignRTTMParticipant _campaignRTTMParticipant = new CampaignRTTMParticipant();
	#endregion

	#region Other fields
	/// <summary>
	/// InitializeGameObject reads this to decide whether the multiplayer managers get initialized.
	/// For that reason both Initialize and LoadDataInner assign it before loading managers.
	/// </summary>
	private GameModeT.GameMode _gameMode;
	private DifficultyLevelT _difficultyLevel;
	private int _currYear;
	private int _currPeriod;
	/// <summary>
	/// Funds granted at the start of each season. Set from ConstantsManager in Initialize, replaced
	/// at each budget review, and scaled by ModifyCurrentBudgetPerSeason.
	/// </summary>
	private float _currentBudgetPerSeason;
	private DataScriptsCRC32Manager _dataScriptsConsistencyVerifier = new DataScriptsCRC32Manager();

	// The following object is a way to keep track of the number of times a Random class has been called
	private SPMRandom _spmRandom = new SPMRandom(0);

	// This list and number is used to be clear about which is the amount of GameObject scripts
	// that the Data Scripts and Text Scripts *Managers actually manipulate
	private List<CoreManager> _allCoreManagers = new List<CoreManager>();
	/// <summary>
	/// ResetAllCoreManagers walks both lists. _allCoreManagers holds the ten single-player managers
	/// added in Awake, which excludes RandomEventsManager, ConstantsManager,
	/// UIComponentsTextScriptsManager and the two script managers, so those are not reset on a new
	/// game or a load. This list holds the five multiplayer managers.
	/// </summary>
	private List<CoreManager> _allCoreMPManagers = new List<CoreManager>();
	/// <summary>
	/// Each entry's index doubles as the step number passed to InitializeGameObject, whose switch
	/// maps the same index to a manager field; the strings themselves are not used there to find
	/// anything. Indices 0–1 are the script managers, 2–13 the single-player managers, and 14–18
	/// repeat five names for the multiplayer copies. Reordering entries here means reordering the
	/// switch cases too.
	/// </summary>
	private string[] _gameObjectsMainScriptsNames = {"DataScriptsManager", 
													 "TextScriptsManager", 
													 "MissionComponentsManager", 
													 "ProgramsManager", 
													 "MissionsSimulationsManager", 
													 "GoalsManager", 
													 "MissionsConfigurationsManager", 
													 "TasksManager",
													 "PersonnelManager",
													 "MissionAssignmentsManager",
													 "SpaceComplexDataManager",
													 "CampaignManager",
													 "RandomEventsManager",
													 "ConstantsManager",
													 "MissionComponentsManager", 
													 "ProgramsManager", 
													 "MissionsSimulationsManager", 
													 "GoalsManager", 
													 "MissionsConfigurationsManager"};


	#endregion

	#region Properties
	public DataScriptsManager DataScriptsManagerRef {
		get { return _dataScriptsManager; }
	}
	
	public TextScriptsManager TextScriptsManagerRef {
		get { return _textScriptsManager; }
	}

	public MissionComponentsManager MissionComponentsManagerRef {
		get { return _missionComponentsManager; }
	}

	public ProgramsManager ProgramsManagerRef {
		get { return _programsManager; }
	}

	public MissionsConfigurationsManager MissionsConfigurationsManagerRef {
		get { return _missionsConfigurationsManager; }
	}

	public GoalsManager GoalsManagerRef {
		get { return _goalsManager; }
	}

	public MissionsSimulationsManager MissionsSimulationsManagerRef {
		get { return _missionsSimulationsManager; }
	}

	public TasksManager TasksManagerRef {
		get { return _tasksManager; }
	}

	public PersonnelManager PersonnelManagerRef {
		get { return _personnelManager; }
	}

	public MissionAssignmentsManager MissionAssignmentsManagerRef {
		get { return _missionAssignmentsManager; }
	}

	public SpaceComplexDataManager SpaceComplexDataManagerRef {
		get { return _spaceComplexDataManager; }
	}

	public CampaignManager CampaignManagerManagerRef {
		get { return _campaignManager; }
	}

	public RandomEventsManager RandomEventsManagerRef {
		get { return _randomEventsManager; }
	}
	
	public ConstantsManager ConstantsManagerRef {
		get { return _constantsManager; }
	}

	public UIComponentsTextScriptsManager UIComponentsTextScriptsManagerRef {
		get { return _uiComponentsTextScriptsManager; }
	}

	public GamePlayer GamePlayerScriptRef {
		get { return _gamePlayerScriptRef; }
	}
	
	public CampaignRTTMParticipant CampaignRTTMParticipant {
		get { return _campaignRTTMParticipant; }
	}

	public string SerialNumber {
		get { return _serialNumber; }
		set { _serialNumber = value; }
	}
	
	// Properties associated with PBEM games
	public string PBEMLoginName {
		get { return _PBEMLoginName; }
		set { _PBEMLoginName = value; }
	}
	
	public string PBEMPlayerSide {
		get { return _PBEMPlayerSide; }
		set { _PBEMPlayerSide = value; }
	}
		
	public string PBEMOpposingPlayerSide {
		get {
			// Side numbers are stored as text, and int.Parse throws if _PBEMPlayerSide is null or
			// not a number. Side "1" maps to "2"; any other number, including "2", maps to "1".
			int playerSideNum = int.Parse(_PBEMPlayerSide);
			if (playerSideNum == 1)
				return "2";
			
			// Else return '1'
			return "1";
		}
	}
	
	public string OpposingPlayerPBEMLoginName {
		get { return _opposingPlayerPBEMLoginName; }
		set { _opposingPlayerPBEMLoginName = value; }
	}
	
	public SpaceAgencyT OpposingPlayerSpaceAgency {
		get { return _opposingPlayerSpaceAgency; }
		set { _opposingPlayerSpaceAgency = value; }
	}
	
	public GameModeT.GameMode GameMode {
		get { return _gameMode; }
	}

	public DifficultyLevelT DifficultyLevel {
		get { return _difficultyLevel; }
	}

	public int CurrYear {
		get { return _currYear; }
	}
	
	public int CurrPeriod {
		get { return _currPeriod; }
	}
	
	public string CurrPeriodAsLabel {
		get {
			// Returns an empty string for any period outside 1–4, for example while the field
			// still holds 0 before Initialize.
			string currPeriodAsLabel = string.Empty;
			
			if (_currPeriod == 1)
				currPeriodAsLabel = "Winter";
			else if (_currPeriod == 2)
				currPeriodAsLabel = "Spring";
			else if (_currPeriod == 3)
				currPeriodAsLabel = "Summer";
			else if (_currPeriod == 4)
				currPeriodAsLabel = "Fall";
			
			return currPeriodAsLabel;
		}
	}
	#endregion

	#region Properties and methods associated with the campaign budget
	public float CurrentBudgetPerSeason {
		get { return _currentBudgetPerSeason; }
	}

	public void ModifyCurrentBudgetPerSeason(float modifierPercentage)
	{
		// modifierPercentage is a percent of the current value and compounds. For example, 1000
		// with 10 gives 1000 + 1000 × 10 / 100 = 1100, and -10 applied to that gives 990.
		_currentBudgetPerSeason += _currentBudgetPerSeason * modifierPercentage / 100;
	}
	#endregion
	
	/// <summary>
	/// The same instance is passed to every core manager in InitializeGameObject. Initialize
	/// replaces it with a newly seeded instance, and LoadDataInner restores its saved state.
	/// </summary>
	public SPMRandom spmRandom {
		get { return _spmRandom; }
	}
	
	#region Standard MonoBehavior methods
	// Use this for initialization
	void Awake () {
		Debug.Log("GameWorld Awake called at: " + Time.realtimeSinceStartup);
		// The data scripts and saves write numbers with a dot, so they are read and written the same
		// way whatever the machine's culture.
		System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
	
		// Retrieve the *Managers scripts that are attached to the GameObjects
		_dataScriptsManager = gameObject.GetComponent<DataScriptsManager>();
		// Each missing component logs an error and returns. This leaves the later fields null and
		// skips the rest of Awake, including LoadAllScriptManagers.
		if (_dataScriptsManager == null) {
			Debug.LogError("DataScriptsManager not found!");
			return;
		}
		
		_textScriptsManager =  gameObject.GetComponent<TextScriptsManager>();
		if (_textScriptsManager == null) {
			Debug.LogError("TextScriptsManager not found!");
			return;
		}
		
		_programsManager = gameObject.GetComponent<ProgramsManager>();
		if (_programsManager == null) {
			Debug.LogError("ProgramsManager not found!");
			return;
		}
		// Only managers added to _allCoreManagers get Reset before each load. The order of
		// additions here does not set the load order; InitializeGameObject's step numbers decide
		// that.
		_allCoreManagers.Add(_programsManager);
		
		_missionsConfigurationsManager = gameObject.GetComponent<MissionsConfigurationsManager>();
		if (_missionsConfigurationsManager == null) {
			Debug.LogError("MissionsConfigurationsManager not found!");
			return;
		}
		_allCoreManagers.Add(_missionsConfigurationsManager);

		_goalsManager = gameObject.GetComponent<GoalsManager>();
		if (_goalsManager == null) {
			Debug.LogError("GoalsManager not found!");
			return;
		}
		_allCoreManagers.Add(_goalsManager);

		_missionComponentsManager = gameObject.GetComponent<MissionComponentsManager>();
		if (_missionComponentsManager == null) {
			Debug.LogError("MissionComponentsManager not found!");
			return;
		}
		_allCoreManagers.Add(_missionComponentsManager);
		
		_missionsSimulationsManager = gameObject.GetComponent<MissionsSimulationsManager>();
		if (_missionsSimulationsManager == null) {
			Debug.LogError("MissionsSimulationsManager not found!");
			return;
		}
		_allCoreManagers.Add(_missionsSimulationsManager);
		
		_tasksManager = gameObject.GetComponent<TasksManager>();
		if (_tasksManager == null) {
			Debug.LogError("TasksManager not found!");
			return;
		}
		_allCoreManagers.Add(_tasksManager);

		_personnelManager = gameObject.GetComponent<PersonnelManager>();
		if (_personnelManager == null) {
			Debug.LogError("PersonnelManager not found!");
			return;
		}
		_allCoreManagers.Add(_personnelManager);
		
		_missionAssignmentsManager = gameObject.GetComponent<MissionAssignmentsManager>();
		if (_missionAssignmentsManager == null) {
			Debug.LogError("MissionAssignmentsManager not found!");
			return;
		}
		_allCoreManagers.Add(_missionAssignmentsManager);

		_spaceComplexDataManager = gameObject.GetComponent<SpaceComplexDataManager>();
		if (_spaceComplexDataManager == null) {
			Debug.LogError("SpaceComplexDataManager not found!");
			return;
		}
		_allCoreManagers.Add(_spaceComplexDataManager);

		_campaignManager = gameObject.GetComponent<CampaignManager>();
		if (_campaignManager == null) {
			Debug.LogError("CampaignManager not found!");
			return;
		}
		_allCoreManagers.Add(_campaignManager);

		_randomEventsManager = gameObject.GetComponent<RandomEventsManager>();
		if (_randomEventsManager == null) {
			Debug.LogError("RandomEventsManager not found!");
			return;
		}

		_constantsManager = gameObject.GetComponent<ConstantsManager>();
		if (_constantsManager == null) {
			Debug.LogError("ConstantsManager not found!");
			return;
		}

		_uiComponentsTextScriptsManager = gameObject.GetComponent<UIComponentsTextScriptsManager>();
		if (_uiComponentsTextScriptsManager == null) {
			Debug.LogError("UIComponentsTextScriptsManager not found!");
			return;
		}
		
		// Retrieve the *MPManagers scripts
		_missionComponentsManagerMP = MultiplayerManagers.GetComponent<MissionComponentsManager>();
		// These five come from the MultiplayerManagers object, so GetComponent returns instances
		// different from the single-player fields of the same type.
		_allCoreMPManagers.Add(_missionComponentsManagerMP);
		
		_programsManagerMP = MultiplayerManagers.GetComponent<ProgramsManager>();
		_allCoreMPManagers.Add(_programsManagerMP);
		
		_missionsSimulationsManagerMP = MultiplayerManagers.GetComponent<MissionsSimulationsManager>();
		_allCoreMPManagers.Add(_missionsSimulationsManagerMP);
		
		_goalsManagerMP = MultiplayerManagers.GetComponent<GoalsManager>();
		_allCoreMPManagers.Add(_goalsManagerMP);
		
		_missionsConfigurationsManagerMP = MultiplayerManagers.GetComponent<MissionsConfigurationsManager>();
		_allCoreMPManagers.Add(_missionsConfigurationsManagerMP);
		
		// Initialize the datascripts consistency verifier
		_dataScriptsConsistencyVerifier.Initialize();
		
		// Finally initialize the *Managers scripts
		LoadAllScriptManagers();
	}
	
	// Use this for initialization
	void Start () {
		// Start runs after every Awake, so all managers above exist by now. GameObject.Find
		// matches the object by its name.
		_gamePlayerScriptRef = GameObject.Find ("GamePlayer").GetComponent<GamePlayer>();
		if (_gamePlayerScriptRef == null) {
			Debug.LogError("GamePlayer script not found!");
			return;
		}

		// Sets the container and file from which GetCommonGameWorldOrUIString later reads its
		// strings.
		_uiComponentsTextScriptsManager.SetScriptContainerAndFileName("General Container", "CommonGameWorldAndUIStrings", ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
	}
	
	/// <summary>
	/// Initializes the main *Managers scripts. It also creates a new SPMRandom instance from the given seed.
	/// </summary>
	/// <param name='spmRandomSeed'>
	/// Seed used to create the SPMRandom instance
	/// </param>
	public void Initialize(GameModeT.GameMode gameMode, DifficultyLevelT difficultyLevel, SpaceAgencyT playerSpaceAgency, int spmRandomSeed)
	{
		// Mode is set before ResetAndLoadAllCoreManagers because InitializeGameObject reads
		// GameMode to decide whether steps 14–18 initialize the multiplayer managers.
		_gameMode = gameMode;
		_difficultyLevel = difficultyLevel;

		// A new game always starts at turn 1, which is period 1 of FirstTurnYear.
		_currYear = FirstTurnYear;
		_currPeriod = FirstTurnPeriod;

		// Create the SPM Random class and pass it to the initialization procedure
		// IMPORTANT: keep track of *all* SPMRandom usages! The base class keeps track of the number of times the
		// SPMRandom have been used
		_spmRandom = new SPMRandom(spmRandomSeed);
		
		// Now is the time to reset the managers and load data from data files
		ResetAndLoadAllCoreManagers(playerSpaceAgency, difficultyLevel);

		// The RTTM opponent is built from the RTTMCampaign script named after the player's own
		// agency, such as Campaign-GSA, using the opposing agency and the same difficulty. It then
		// picks its starting branch with the shared _spmRandom after all managers have received
		// that generator.
		if (GameModeT.IsCampaignRTTMGameMode(gameMode))
		{
			_campaignRTTMParticipant.ResetSetIDAndLoadFromCampaignScriptContents("Opponent", SpaceAgency.GetOpposingSpaceAgency(playerSpaceAgency), difficultyLevel,
			                                                                     _dataScriptsManager.GetScript("RTTMCampaign", "Campaign-" + playerSpaceAgency.ToString(), ScriptsManager.ScriptLocationType.ResourcesFile));
			_campaignRTTMParticipant.ComputeStartingBranchOption(_spmRandom);
		}

		// Read after the load because ConstantsManager is only initialized in step 13 of it.
		_currentBudgetPerSeason = _constantsManager.InitialBudgetPerSeason;
	}
	
	private void ResetAndLoadAllCoreManagers(SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel)
	{
		// Every manager in both lists is Reset before any of them is loaded again. This pair is
		// used both for a new game and for a loaded save.
		ResetAllCoreManagers();
		LoadAllCoreManagers(playerSpaceAgency, difficultyLevel);
	}
	#endregion
	
	#region Methods related to initialization
	private void ResetAllCoreManagers()
	{
		// SP managers
		foreach (CoreManager coreManager in _allCoreManagers)
		{
			coreManager.Reset();
		}
		
		// MP managers - reset them as well
		foreach (CoreManager coreManager in _allCoreMPManagers)
		{
			coreManager.Reset();
		}
	}

	/// <summary>
	/// Loads and initializes the Data Scripts Manager and Text Scripts Managers
	/// </summary>
	private void LoadAllScriptManagers()
	{
		// Runs steps 0 and 1 only: DataScriptsManager, then TextScriptsManager. Agency and
		// difficulty are passed as undefined, and InitializeGameObject ignores them for these two
		// steps.
		for (int managerNum = 0; managerNum < NumScriptManagers; managerNum++)
		{
			InitializeGameObject(_gameObjectsMainScriptsNames[managerNum], managerNum, SpaceAgencyT.SpaceAgencyUndefined, DifficultyLevelT.Undefined, _dataScriptsManager, _textScriptsManager);
		}
	}

	/// <summary>
	/// Loads and initializes all managers related to the core components of the simulation
	/// </summary>
	private void LoadAllCoreManagers(SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel)
	{
		float initialTime = Time.realtimeSinceStartup;

		// This isn't only efficient as it doesn't process all at a time, but it also
		// gives the GameObject a chance to assign references between the *Managers between them as well
		for (int managerNum = NumScriptManagers; managerNum < _gameObjectsMainScriptsNames.Length; managerNum++)
		{
			// Steps run one at a time in array order from 2 to 18. A manager can therefore rely on
			// every manager with a lower step number having been set up and initialized first.
			InitializeGameObject(_gameObjectsMainScriptsNames[managerNum], managerNum, playerSpaceAgency, difficultyLevel,
			                     _dataScriptsManager, _textScriptsManager);
		}

		Debug.Log ("Finishing loading all managers in " + (Time.realtimeSinceStartup - initialTime) + ". Current time is " + Time.realtimeSinceStartup);
	}
	#endregion
	
	#region Methods related to all the core *Managers scripts
	private void InitializeGameObject(string scriptName, int currStep, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel,
	                                  DataScriptsManager dataScriptsManager, TextScriptsManager textScriptsManager)
	{
		// Initialize the script managers first (steps 0 and 1)

		if (currStep == 0 || currStep == 1)
		{
			// Step 0 picks the data scripts manager and step 1 the text one. Both go through the
			// shared ScriptsManager base's parameterless Initialize, and the manager arguments
			// passed in are not used for these steps.
			ScriptsManager scriptManagerObject;
			if (currStep == 0)
				scriptManagerObject = _dataScriptsManager;
			else 
				scriptManagerObject = _textScriptsManager;
			
			scriptManagerObject.Initialize();
		}
		else
		{
			// For steps 2 to 18, the switch maps each step to its manager field. The indices match
			// _gameObjectsMainScriptsNames; for example, step 14 is the multiplayer
			// MissionComponentsManager.
			CoreManager coreScriptObject = null;
			switch (currStep)
			{
			case 2:
				coreScriptObject = _missionComponentsManager;
				break;
			case 3:
				coreScriptObject = _programsManager;
				break;
			case 4:
				coreScriptObject = _missionsSimulationsManager;
				break;
			case 5:
				coreScriptObject = _goalsManager;
				break;
			case 6:
				coreScriptObject = _missionsConfigurationsManager;
				break;
			case 7:
				coreScriptObject = _tasksManager;
				break;
			case 8:
				coreScriptObject = _personnelManager;
				break;
			case 9:
				coreScriptObject = _missionAssignmentsManager;
				break;
			case 10:
				coreScriptObject = _spaceComplexDataManager;
				break;
			case 11:
				coreScriptObject = _campaignManager;
				break;
			case 12:
				coreScriptObject = _randomEventsManager;
				break;
			case 13:
				coreScriptObject = _constantsManager;
				break;
			case 14:
				coreScriptObject = _missionComponentsManagerMP;
				break;
			case 15:
				coreScriptObject = _programsManagerMP;
				break;
			case 16:
				coreScriptObject = _missionsSimulationsManagerMP;
				break;
			case 17:
				coreScriptObject = _goalsManagerMP;
				break;
			case 18:
				coreScriptObject = _missionsConfigurationsManagerMP;
				break;
			// Callers pass only steps 2 to 18, and each of those has a case above. Any other step
			// would reach the call below with a null manager.
			default:
				// nop
				break;
			}
			
			// Now send the reference of the retrieved script object so that it can keep a reference
			// to the ScriptManager objects
			coreScriptObject.SetupInternalReferences(dataScriptsManager, textScriptsManager);
			
			// Now load the script object
			if (currStep <= 13)
				coreScriptObject.Initialize(_spmRandom, this, playerSpaceAgency, difficultyLevel);
			else
			{
				// Multiplayer managers always get their script-manager references, but they are
				// initialized only in multiplayer or campaign RTTM modes, in both cases as GSA
				// with undefined difficulty. In other modes they keep whatever state Reset left.
				// Steps up to 13 use the player's own agency and difficulty.
				if (GameModeT.IsMultiplayerGameMode(GameMode))
					coreScriptObject.Initialize(_spmRandom, this, SpaceAgencyT.GSA, DifficultyLevelT.Undefined);
				else if (GameModeT.IsCampaignRTTMGameMode(GameMode))
					coreScriptObject.Initialize(_spmRandom, this, SpaceAgencyT.GSA, DifficultyLevelT.Undefined);
			}
		}
	}
	#endregion
	
	#region Methods related to the GameWorld (itself)
	public string GetCommonGameWorldOrUIString(string key)
	{
		// Strings come from the container and file configured in Start.
		return _uiComponentsTextScriptsManager.GetString(key);
	}
	
	public bool IsInFirstTurnOfTheGame() {
		// True only at period 1 of 1955. A save loaded at any later turn returns false here.
		return CurrYear == FirstTurnYear && CurrPeriod == FirstTurnPeriod;
	}
	
	public bool IsInSecondTurnOfTheGame() {
		// The second turn is period 2 of the first year. FirstTurnPeriod + 1 stays within the year
		// because a year has four periods.
		return CurrYear == FirstTurnYear && CurrPeriod == FirstTurnPeriod + 1;
	}

	/// <summary>
	/// Closes the season after the interseason screens, and the order matters. Costs come out
	/// first, then the elapsed-season counter is incremented, and only then are review checks made.
	/// The new budget is set before it is granted. The calendar advances last, so the screen
	/// callback and the end records see the season being closed.
	/// </summary>
	public void AdvanceSeasonPostInterseason()
	{
        #region Deduce funds from SET and fixed costs
        Player player = GamePlayerScriptRef.Player;
		// Fixed costs come from the programs and space complex managers. They are taken out before
		// any new funds arrive, so they are paid from the closing season's balance.
		player.SubstractFromFunds(player.ComputeFixedCosts(_programsManager, _spaceComplexDataManager));

		// Incremented before the review checks below, so the 16th call makes it 16, which is the
		// first review season.
		player.NumberOfSeasonsElapsed++;

        // Store the record before is changed
        player.StoreRecordsPeriodEnd(_spaceComplexDataManager);

        #endregion
        #region Check Campaign Goal and Objectives
        // Campaign Goal and Objectives apply to non-MP games only
        if (_gameMode == GameModeT.GameMode.CampaignGSA)
		{
			// In a review season, objectives are drawn for the next review period: with 16 seasons
			// elapsed, ComputeNextBudgetReviewNumber gives 16 / 16 + 1 = 2. Two objectives are
			// drawn, or three on BuzzHard, using the shared _spmRandom.
			if (IsSeasonForBudgetComputation(player))
			{
				int numRetrievedshortTermCampaignObjectives = 2;
				if (_difficultyLevel == DifficultyLevelT.BuzzHard)
					numRetrievedshortTermCampaignObjectives = 3;

				player.AddShortTermCampaignObjectives(RetrieveShortTermGSACampaignObjectives(ComputeNextBudgetReviewNumber(player), numRetrievedshortTermCampaignObjectives, _spmRandom));
			}
		}
        #endregion

        #region Budget computation
        // The same review check then replaces _currentBudgetPerSeason for the review that just
        // ended (number 1 at 16 elapsed seasons). It also starts the player's new budget period.
        if (IsSeasonForBudgetComputation(player))
		{
			ComputeNextBudgetForPlayer(player, false);
		}
		#endregion
        
		// Add the funds granted at the beginning of the new season
		player.AddToFunds(ComputeMoneyGrantedToPlayer());

        // Call the AdvanceSeasonPostInterseason on the current screen
        player.AdvanceSeasonPostInterseasonScreen(this);
		
		#region Game's Turn Processing
		// Periods 1–3 step forward. Period 4 wraps to period 1 of the next year, so 1957 period 4
		// becomes 1958 period 1.
		if(_currPeriod < NumberOfPeriodsPerYear) {
			_currPeriod++;
		} else {
			_currYear++;
			_currPeriod = FirstTurnPeriod;
		}
		#endregion

        // Store the record for the NEW season
        player.StoreRecordsPeriodStart();
	}
	
	// Compute the funds that the player will get at the beginning of the 'next' season
	private float ComputeMoneyGrantedToPlayer()
	{
		// Grants the whole per-season budget. When called from AdvanceSeasonPostInterseason in a
		// review season, this is already the newly computed amount.
		return _currentBudgetPerSeason;
	}

	public int ComputeNumberOfSeasonsUntilNextBudgetReview(Player player)
	{
		// % binds tighter than -, so this is 16 minus the seasons already into the current cycle.
		// 5 elapsed gives 11, and both 0 and 16 elapsed give a full 16.
		return NumberOfSeasonsForBudgetComputation - player.NumberOfSeasonsElapsed % NumberOfSeasonsForBudgetComputation;
	}

	public int ComputeCurrentBudgetReviewNumber(Player player)
	{
		// Only defined in a review season, where the elapsed count is an exact multiple: 32
		// elapsed gives review 2. In any other season it logs an error and returns -1.
		if (!IsSeasonForBudgetComputation(player))
		{
			Debug.LogError("Attempting to compute the current budget review number in a non-review season.");
			return -1;
		}
		
		return player.NumberOfSeasonsElapsed / NumberOfSeasonsForBudgetComputation;
	}

	public int ComputeNextBudgetReviewNumber(Player player)
	{
		int budgepReviewNum;
		
		// In a review season, the next review is one past the current: 16 elapsed gives 2.
		// Otherwise the count is rounded up: 5 elapsed gives ceil(0.3125) = 1, and 17 gives 2.
		// Zero elapsed would round to 0, so it is raised to 1, the first review.
		if (IsSeasonForBudgetComputation(player))
			budgepReviewNum = (player.NumberOfSeasonsElapsed / NumberOfSeasonsForBudgetComputation) + 1;
		else
		{
			budgepReviewNum = Mathf.CeilToInt((float)player.NumberOfSeasonsElapsed / (float)NumberOfSeasonsForBudgetComputation);
			if (budgepReviewNum == 0)
				budgepReviewNum = 1;
		}

		return budgepReviewNum;
	}

	public bool IsSeasonTheOneBeforeABudgetComputation(Player player)
	{
		// True in the season just before a review, for example with 15 or 31 seasons elapsed.
		return player.NumberOfSeasonsElapsed > 0 && (player.NumberOfSeasonsElapsed + 1) % NumberOfSeasonsForBudgetComputation == 0;
	}

	public bool IsFirstTurnOrSeasonForBudgetComputation(Player player)
	{
		// Lets turn 1 be treated like a review season. The first half checks the calendar, not the
		// elapsed-season count.
		return IsInFirstTurnOfTheGame() || IsSeasonForBudgetComputation(player);
	}

	/// <summary>
	/// Determines whether the specified season is one in which a new budget is computed/generated
	/// </summary>
	public bool IsSeasonForBudgetComputation(Player player)
	{
		// Zero elapsed seasons never counts, so a new game's first review is at 16, not 0.
		return player.NumberOfSeasonsElapsed > 0 && player.NumberOfSeasonsElapsed % NumberOfSeasonsForBudgetComputation == 0;
	}

	public float ComputeNextBudgetProjectionForPlayer(Player player)
	{
		// Read-only preview of the budget the upcoming review would grant at the player's current
		// prestige.
		return ComputeNextBudgetForPlayer(player, true);
	}

	/// <summary>
	/// Maps prestige onto a budget by linear interpolation between the review's minimum and maximum
	/// points. A projection uses the next review number and changes no state. A real computation
	/// uses the current review number, so it must run in a review season; it then starts the
	/// player's new budget period and stores the result as the per-season budget.
	/// </summary>
	private float ComputeNextBudgetForPlayer(Player player, bool isBudgetProjection)
	{
		int minPrestige, newMaxPrestige;
		float minBudget, newMaxBudget, m, n;
		int budgepReviewNum = isBudgetProjection ? ComputeNextBudgetReviewNumber(player) : ComputeCurrentBudgetReviewNumber(player);

		// Thresholds come from ConstantsManager's table entry for this review; review numbers
		// start at 1.
		RetrievePrestigePointsAndBudgetsGrantedForBudgetReviewNumber(budgepReviewNum, out minPrestige, out minBudget, out newMaxPrestige, out newMaxBudget);
		// If this is not the first budget review,
		if (budgepReviewNum > 1)
		{
			// Retrieve the min-budget numbers - what was granted on the last review
			int prevBudgetReviewMinPrestigeGranted = RetrieveMinPrestigePointsForBudgetReviewNumber(budgepReviewNum - 1);
			// If the player got few points on the previous budget review than the minimum budget reveiw prestige,
			if (player.PrestigePointsInLastBudgetReview < prevBudgetReviewMinPrestigeGranted)
			{
				// This is the player handicap from the last budget review that will keep constant through the new one.
				int playerHandicap = prevBudgetReviewMinPrestigeGranted - player.PrestigePointsInLastBudgetReview;
				// A shortfall on the previous review carries over as a handicap that lowers both
				// ends of the prestige range. A previous minimum of 20 with 15 earned gives a
				// handicap of 5, so a 10–30 range becomes 5–25 and the same prestige now earns
				// more.
				minPrestige -= playerHandicap;
				newMaxPrestige -= playerHandicap;
			}
		}
		
		// Compute the slope of the budget line between the min and max prestige
		n = ((newMaxBudget - minBudget) / (newMaxPrestige - minPrestige));

		// Calculate the line origin
		m = newMaxBudget - n * newMaxPrestige;
		
		// n is the slope and m the intercept of the line through (minPrestige, minBudget) and
		// (newMaxPrestige, newMaxBudget). For example, 10 → 100 and 30 → 300 give n = 200 / 20 =
		// 10 and m = 300 − 10 × 30 = 0. Then 15 prestige yields ceil(150) = 150, 8 gives the floor
		// of 100, and 35 gives the cap of 300.
		float budgetToReturn;
		
		// Return the min and max money the player can be granted if PrestigePoints are too far from the current prestige interval
		if (player.PrestigePoints <= minPrestige)
		{
			budgetToReturn = minBudget;
		}
		else if  (player.PrestigePoints >= newMaxPrestige)
		{
			budgetToReturn = newMaxBudget;
		}
		else // Calculate the actual number between min and max prestige
		{
			// Ceiling rounds fractional results up, so 150.2 becomes 151. The clamped ends keep
			// the table's exact budget values.
			budgetToReturn = (float)Math.Ceiling(n*player.PrestigePoints + m);
		}

		if (!isBudgetProjection)
		{
			// Only a real review updates the player's budget period and the stored per-season
			// budget. Projections just return the figure.
			player.StartNewBudgetPeriod(player.PrestigePoints);
			_currentBudgetPerSeason = budgetToReturn;
		}
		
		return budgetToReturn;
	}

	public void RetrievePrestigePointsAndBudgetsGrantedForUpcomingBudgetReview(Player player,
	                                                                           out int minPrestige, out float minBudget,
	                                                                           out int maxPrestige, out float maxBudget)
	{
		// Returns the same table values as a projection but without the handicap shift. Its range
		// can therefore differ from the one ComputeNextBudgetForPlayer used when the player fell
		// short on the last review.
		int budgepReviewNum = ComputeNextBudgetReviewNumber(player);
		RetrievePrestigePointsAndBudgetsGrantedForBudgetReviewNumber(budgepReviewNum, out minPrestige, out minBudget, out maxPrestige, out maxBudget);
	}

	private int RetrieveMinPrestigePointsForBudgetReviewNumber(int budgetReviewNumber)
	{
		int minPrestige, newMaxPrestige;
		float minBudget, newMaxBudget;

		RetrievePrestigePointsAndBudgetsGrantedForBudgetReviewNumber(budgetReviewNumber, out minPrestige, out minBudget, out newMaxPrestige, out newMaxBudget);
		// Supplies the previous review's minimum for the handicap check in
		// ComputeNextBudgetForPlayer.
		return minPrestige;
	}

	public void RetrievePrestigePointsAndBudgetsGrantedForBudgetReviewNumber(int budgetReviewNumber,
	                                                                         out int minPrestigePoints, out float minBudget,
	                                                                         out int maxPrestigePoints, out float maxBudget)
	{
		// Review numbers start at 1 and table entries at 0, so review 1 reads entry 0 and review 3
		// reads entry 2.
		int budgetReviewIndex = budgetReviewNumber - 1;
		
		BudgetReviewConstants budgetReviewConsants = _constantsManager.BudgetReviewConstants[budgetReviewIndex];
		minPrestigePoints = budgetReviewConsants.MinPrestigePoints;
		minBudget = budgetReviewConsants.MinBudget;
		maxPrestigePoints = budgetReviewConsants.MaxPrestigePoints;
		maxBudget = budgetReviewConsants.MaxBudget;
	}

	/// <summary>
	/// Processes long term campaign objectives expiring in the current period. The resulting list will contain the campaign objectives to show in the Turn Results screeen.
	/// </summary>
	public List<CampaignObjective> ProcessExpiringLongTermCampaignObjectives(Player player, GameWorld gameWorld)
	{
		// Every retrieved objective is evaluated, including ones only checked in advance. Only
		// those passing CampaignObjectiveNeedsToBeAddedToTheProcessReturnList are shown and marked
		// processed, so an objective checked early is evaluated again on later turns until it
		// succeeds or reaches its deadline.
		List<CampaignObjective> campaignObjectivesShownOnTurnResultsScreen = new List<CampaignObjective>();
		List<CampaignObjective> retrivedCampaignObjectives = player.GetExpiringLongTermCampaignObjectivesAndObjectivesThatCanBeCheckedInAdvance(_currYear, _currPeriod);
		foreach (CampaignObjective currRetrievedCampaignObjective in retrivedCampaignObjectives)
		{
			currRetrievedCampaignObjective.HasBeenAccomplished = currRetrievedCampaignObjective.CampaignObjectiveField.HasBeenAccomplished(player, gameWorld);
			
			// Inner if guard in order to omit showing campaign objectives that are not expiring in the current year and period, but were checked in
			// advance (which is so the user does not get scared about them...)
			if (CampaignObjectiveNeedsToBeAddedToTheProcessReturnList(currRetrievedCampaignObjective))
			{
				// Collect the campaign objective
				campaignObjectivesShownOnTurnResultsScreen.Add(currRetrievedCampaignObjective);
				
				// Check feedback flags
				player.HasFailedLongTermCampaignObjective = !currRetrievedCampaignObjective.HasBeenAccomplished;
				// Both flags are overwritten for every shown objective, so after the loop they
				// describe the last one added. With no shown objectives, they keep their previous
				// values.
				player.HasAccomplishedLongTermCampaignObjectiveInLastTurn = currRetrievedCampaignObjective.HasBeenAccomplished;
				
				// Store the HasBeenProcessed logic
				currRetrievedCampaignObjective.HasBeenProcessed = true;
			}
		}
		
		return campaignObjectivesShownOnTurnResultsScreen;
	}
	
	/// <summary>
	/// Processes short term campaign objectives expiring in the current period. The resulting list will contain the campaign objectives to show in the Turn Results screeen.
	/// </summary>
	public List<CampaignObjective> ProcessExpiringShortTermCampaignObjectives(Player player, GameWorld gameWorld)
	{
		List<CampaignObjective> campaignObjectivesShownOnTurnResultsScreen = new List<CampaignObjective>();
		
		List<CampaignObjective> retrivedCampaignObjectives = player.GetExpiringShortTermCampaignObjectivesAndObjectivesThatCanBeCheckedInAdvance(_currYear, _currPeriod);
		foreach (CampaignObjective currRetrievedCampaignObjective in retrivedCampaignObjectives)
		{
			// Evaluated for every retrieved objective. For the ones then shown, the result decides
			// whether prestige is added on completion or deducted on failure, and HasBeenProcessed
			// stops each one from being scored twice.
			currRetrievedCampaignObjective.HasBeenAccomplished = currRetrievedCampaignObjective.CampaignObjectiveField.HasBeenAccomplished(player, gameWorld);
			
			// Inner if guard in order to omit showing campaign objectives that are not expiring
			// in the current year and period, but were checked in advance (which is so the
			// user does not get scared about them...)
			if (CampaignObjectiveNeedsToBeAddedToTheProcessReturnList(currRetrievedCampaignObjective))
			{
				// Collect the campaign objective
				campaignObjectivesShownOnTurnResultsScreen.Add(currRetrievedCampaignObjective);
				
				// Process the campaign objective by adding prestige points granted
				if (currRetrievedCampaignObjective.HasBeenAccomplished)
					player.AddToPrestigePoints(currRetrievedCampaignObjective.PrestigePointsGrantedOnCompletion);
				else
					player.SubstractFromPrestigePoints(currRetrievedCampaignObjective.PrestigePointsDeductedOnFailure);

				// Store the HasBeenProcessed logic
				currRetrievedCampaignObjective.HasBeenProcessed = true;
			}
		}
		
		return campaignObjectivesShownOnTurnResultsScreen;
	}

	private bool CampaignObjectiveNeedsToBeAddedToTheProcessReturnList(CampaignObjective campaignObjective)
	{
		bool needsToBeAdded = false;
		// Processed objectives are never shown again. An accomplished objective is shown on the
		// turn it is first found done, whatever its deadline. A failed one waits for its deadline:
		// one due 1958 period 3 is shown only when the calendar reads 1958 period 3.
		if (campaignObjective.HasBeenProcessed == false)
		{
			if (campaignObjective.HasBeenAccomplished == false)
			{
				if (campaignObjective.DeadlineYear == CurrYear && campaignObjective.DeadlinePeriod == CurrPeriod)
				{
					needsToBeAdded = true;
				}
			}
			else if (campaignObjective.HasBeenAccomplished == true)
			{
				needsToBeAdded = true;
			}
		}
		return needsToBeAdded;
	}

	public List<CampaignObjective> RetrieveLongTermGSACampaignObjectives()
	{
		return CampaignManagerManagerRef.GetLongTermGSACampaignObjectives();
	}
	
	public List<CampaignObjective> RetrieveShortTermGSACampaignObjectives(int budgetReviewNumber, int numCampaignObjectives, SPMRandom spmRandom)
	{
		// Forwards the review number, count and generator to CampaignManager together with the
		// current player and this world.
		return CampaignManagerManagerRef.GetShortTermGSACampaignObjectives(budgetReviewNumber, numCampaignObjectives, spmRandom, GamePlayerScriptRef.Player, this);
	}

	#endregion
	
	#region Methods related to PBEM games

	public void UpdateMultiplayerFilestreamEndTurn(out string opponentName, out int turnNum, string messageToTheOtherPlayer)
	{
		// Ending a turn increments TurnNum, records the season's events and goals, and appends the
		// chat message. A progress update only rewrites the player's own slot.
		UpdateMultiplayerFilestreamInner(true, out opponentName, out turnNum, messageToTheOtherPlayer);
	}

	public void UpdateMultiplayerFilestreamUpdateProgress(out string opponentName, out int turnNum)
	{
		UpdateMultiplayerFilestreamInner(false, out opponentName, out turnNum, string.Empty);
	}
	
	/// <summary>
	/// Updates the Multiplayer filestream. Returns the name of the opponent in case the status of the objective should be committed to the other player (i.e. "It's your turn!").
	/// </summary>
	private void UpdateMultiplayerFilestreamInner(bool endTurn, out string opponentName, out int turnNum, string messageToTheOtherPlayer)
	{
		// opponentName is always set from the other Player node's Name. turnNum returns the
		// incremented value when ending a turn, while the indices below use the number from before
		// the increment.
		opponentName = string.Empty;

		XmlNode multiplayerGameNode = _MPGameMemoryStreamAsXmlDocument.SelectSingleNode("MultiplayerGame");

		XmlNode playersNode = multiplayerGameNode.SelectSingleNode("Players");

		turnNum = int.Parse(multiplayerGameNode.Attributes["TurnNum"].InnerText);
		int currentTurnNum = turnNum;

		if (endTurn) {
			turnNum = turnNum+1;
			XmlElement multiplayerGameAsXMLElement = multiplayerGameNode as XmlElement;
			multiplayerGameAsXMLElement.SetAttribute("TurnNum", turnNum.ToString());
		}

		XmlNodeList playerNodes = playersNode.SelectNodes("Player");
		
		// Players alternate by turn parity. On turn 3 the current player is Player index 1 and the
		// opponent index 0; on turn 4 the roles swap.
		int idxForCurrPlayer = currentTurnNum % 2;
		
		XmlNode currPlayerNode = playerNodes[idxForCurrPlayer];
		
		int idxForOtherPlayer = (currentTurnNum+1) % 2;
		
		XmlNode otherPlayer = playerNodes[idxForOtherPlayer];
		
		opponentName = otherPlayer.Attributes["Name"].InnerText;
		
		// Both nodes are removed and re-added so the current player's node can be replaced while
		// keeping the slot order. The replacement carries only the five attributes set below, plus
		// the GameWorld data appended by SaveDataInner.
		playersNode.RemoveChild(currPlayerNode);
		playersNode.RemoveChild(otherPlayer);
		
		// Now add the new nodes
		XmlElement newPlayerAsXmlElement = _MPGameMemoryStreamAsXmlDocument.CreateElement("Player");
		newPlayerAsXmlElement.SetAttribute("Name", PBEMLoginName);
		newPlayerAsXmlElement.SetAttribute("Initialized", "true");
		newPlayerAsXmlElement.SetAttribute("SpaceAgency", GamePlayerScriptRef.Player.SpaceAgency.ToString());
		newPlayerAsXmlElement.SetAttribute("NextScreenToShowWhenLoadingGame",
		                                   (endTurn ? PBEMManager.NextScreenToShowWhenLoadingGame.Interseason : PBEMManager.NextScreenToShowWhenLoadingGame.SpaceComplex).ToString());
		// Stored as PRNGSeed, which IsPlayerFromCurrentMPGameInitialized and
		// RetrieveCurrentPlayerInMPGamePRNGSeed later read back.
		newPlayerAsXmlElement.SetAttribute("PRNGSeed", spmRandom.RandomSeed.ToString());
		
		// Place the order accordingly (idx 0 goes first followed by idx 1)
		if (currentTurnNum % 2 == 1)
		{
			// Odd turns put the opponent first and the current player second, and even turns the
			// reverse. Each player therefore stays at the index its turn parity selects.
			playersNode.AppendChild(otherPlayer);
			playersNode.AppendChild(newPlayerAsXmlElement);
		}
		else // currentTurnNum % 2 == 0
		{
			playersNode.AppendChild(newPlayerAsXmlElement);
			playersNode.AppendChild(otherPlayer);
		}

		// Check if evaluation and update of the PlayerSeasonsEvents & PlayerGenericGoalsAchieved nodes are to be performed
		// *IF* the player ended the turn and submitted the form (the actual file will be saved onto the filesystem in the SaveData below)
		if (endTurn)
		{
			// Retrieving the current player's entry by parity also stamps it with PBEMLoginName.
			// This fills in the empty name that the second player's entries have in a newly
			// created file.
			XmlNode currPlayerSeasonsEventsNode = RetrieveXMLNodeAssociatedToCurrentPlayerFromNodeList(multiplayerGameNode.SelectNodes("PlayersSeasonsEvents/PlayerSeasonsEvents"), currentTurnNum);
			UpdatePlayerSeasonsEventsNode(_MPGameMemoryStreamAsXmlDocument, currPlayerSeasonsEventsNode);
			
			XmlNode currPlayerGenericGoalsAchievedNode = RetrieveXMLNodeAssociatedToCurrentPlayerFromNodeList(multiplayerGameNode.SelectNodes("PlayersGenericGoalsAchieved/PlayerGenericGoalsAchieved"), currentTurnNum);
			UpdatePlayerGenericGoalsAchievedNode(_MPGameMemoryStreamAsXmlDocument, currPlayerGenericGoalsAchievedNode);

            // Add the message to the chat history
            AddChatMessageEntry(multiplayerGameNode, messageToTheOtherPlayer, currentTurnNum);
		}

		// The GameWorld save goes inside the new Player element, so each player's slot carries a
		// full snapshot of their own game. The stream is then rebuilt from the edited document.
		SaveDataInner(_MPGameMemoryStreamAsXmlDocument, newPlayerAsXmlElement);
		
		// Update the memory stream with the new data that has been appended/removed
		UpdateMPGameMemoryStreamBasedOnXmlDocument();
	}
	
	/// <summary>
	/// Updates the player seasons events node with the current events that are to be evaluated during the opposing player reports phase.
	/// </summary>
	private void UpdatePlayerSeasonsEventsNode(XmlDocument xmlDoc, XmlNode playerSeasonsEventsNode)
	{
		Player player = GamePlayerScriptRef.Player;
		// First, store the information about the opened programs
		List<ProgramID> openedProgramIDs = player.GetProgramsOpenedRecordsLastSeason();
		// Events are appended and never cleared, so the node accumulates every season's events.
		// Each event is stamped with the calendar at the time of this call, and the opponent
		// filters on that year and period when reading.
		foreach (ProgramID programID in openedProgramIDs)
		{
			XmlElement programOpenedNode = CreatePlayerSeasonsEventNode(xmlDoc, "OpenedProgram");
			// Program IDs are written as category and ID joined by a hyphen.
			// GetAllProgramsOpenedByOpposingFaction passes that string back to the ProgramID
			// constructor.
			programOpenedNode.SetAttribute("ProgramID", programID.PgmCtgID + "-" + programID.PgmID);
			playerSeasonsEventsNode.AppendChild(programOpenedNode);
		}
		
		// Second, store all the goal achieved records in the sesaon
		List<GoalAchievedOrCancelledRecord> goalsAchievedOrCancelledRecords = player.GetGoalsAchievedOrCancelledRecordsLastSeason();
		foreach (GoalAchievedOrCancelledRecord currGoalsAchievedOrCancelledRecord in goalsAchievedOrCancelledRecords)
		{
			XmlElement goalAchievementNode = CreatePlayerSeasonsEventNode(xmlDoc, "GoalAchieved");
			goalAchievementNode.SetAttribute("GoalID", currGoalsAchievedOrCancelledRecord.ID);
			playerSeasonsEventsNode.AppendChild(goalAchievementNode);
		}
		
		// Third, store all the missions performed records
		List<MissionRecord> missionsProcessedInSeason = player.GetMissionRecordsLastSeason();
		foreach (MissionRecord currMissionProcessed in missionsProcessedInSeason)
		{
			XmlElement missionPerformedNode = CreatePlayerSeasonsEventNode(xmlDoc, "MissionPerformed");
			missionPerformedNode.SetAttribute("PgmCtgID", currMissionProcessed.PgmCtgID);
			missionPerformedNode.SetAttribute("PgmID", currMissionProcessed.PgmID);
			// Numbers, bools and enums are written with ToString so the reader can parse them back
			// with int.Parse, bool.Parse and Enum.Parse.
			missionPerformedNode.SetAttribute("MsnCnfgID", currMissionProcessed.MsnCnfgID.ToString());
			missionPerformedNode.SetAttribute("IsInProgress", currMissionProcessed.IsInProgress.ToString());
			missionPerformedNode.SetAttribute("Outcome", currMissionProcessed.MissionOutcome.ToString());
			playerSeasonsEventsNode.AppendChild(missionPerformedNode);
		}
	}
	
	/// <summary>
	/// Rebuilds the player generic goals achieved node with all the generic goals achieved or cancelled by the player.
	/// </summary>
	private void UpdatePlayerGenericGoalsAchievedNode(XmlDocument xmlDoc, XmlNode playerGenericGoalsAchievedNode)
	{
		Player player = GamePlayerScriptRef.Player;
		
		// Reset the playerGenericGoalsAchievedNode as a new one will be created
		while (playerGenericGoalsAchievedNode.FirstChild != null)
		{
			// Unlike the seasons events, this node is cleared and rebuilt from the player's full
			// list at every turn end, so it always mirrors the complete set.
			playerGenericGoalsAchievedNode.RemoveChild(playerGenericGoalsAchievedNode.FirstChild);
		}
		
		List<string> allGenericGoalsAchievedIDs = player.GetAllGenericGoalsAchievedOrCancelledIDs();
		foreach (string currGenericGoalAchievedID in allGenericGoalsAchievedIDs)
		{
			int yearAchieved, periodAchieved, prestigePointsGranted;
			string missionCodeID;
			player.GetGoalAchievedOrCancelledInformation(currGenericGoalAchievedID, out yearAchieved, out periodAchieved,
			                                             out prestigePointsGranted, out missionCodeID);
			
			XmlElement playerGenericGoalAchievedNode = xmlDoc.CreateElement("PlayerGenericGoalAchieved");
			playerGenericGoalAchievedNode.SetAttribute("Year", yearAchieved.ToString());
			playerGenericGoalAchievedNode.SetAttribute("Period", periodAchieved.ToString());
			playerGenericGoalAchievedNode.SetAttribute("ID", currGenericGoalAchievedID);
			playerGenericGoalAchievedNode.SetAttribute("PrestigePointsGranted", prestigePointsGranted.ToString());
			playerGenericGoalAchievedNode.SetAttribute("MissionCodeID", missionCodeID.ToString());
			playerGenericGoalsAchievedNode.AppendChild(playerGenericGoalAchievedNode);
		}
	}
	
	private void AddChatMessageEntry(XmlNode multiplayerGameNode, string messageToTheOtherPlayer, int currentTurnNum)
	{
		// An empty message adds nothing. A non-empty one is tagged with the sender's login and the
		// turn on which it was written.
		if (!messageToTheOtherPlayer.Equals (string.Empty))
		{
			XmlNode chatMessagesHistoryNode = multiplayerGameNode.SelectSingleNode("ChatMessagesHistory");
			XmlElement chatMessageNode = _MPGameMemoryStreamAsXmlDocument.CreateElement("ChatMessage");
			chatMessageNode.SetAttribute("Name", PBEMLoginName);
			chatMessageNode.SetAttribute("TurnNum", currentTurnNum.ToString());
			chatMessageNode.InnerText = messageToTheOtherPlayer;
			chatMessagesHistoryNode.AppendChild(chatMessageNode);
		}
	}
	
	private XmlElement CreatePlayerSeasonsEventNode(XmlDocument xmlDoc, string nodeType)
	{
		XmlElement playerSeasonsEventNode = xmlDoc.CreateElement("PlayerSeasonsEvent");
		playerSeasonsEventNode.SetAttribute("Year", _currYear.ToString());
		playerSeasonsEventNode.SetAttribute("Period", _currPeriod.ToString());
		playerSeasonsEventNode.SetAttribute("Type", nodeType);
		return playerSeasonsEventNode;
	}

	public XmlNode RetrieveXMLNodeAssociatedToCurrentPlayerFromNodeList(XmlNodeList playerNodes, out PBEMManager.NextScreenToShowWhenLoadingGame nextScreenToShowWhenLoadingGame, int currentTurnNum)
	{
		// Uses the same parity rule and name stamping as the overload below. The next screen stays
		// Undefined when the node is missing or lacks that attribute, and Enum.Parse throws for a
		// name the enum does not have.
		XmlNode nodeAssociatedToCurrentPlayer = RetrieveXMLNodeAssociatedToCurrentPlayerFromNodeList(playerNodes, currentTurnNum);
		nextScreenToShowWhenLoadingGame = PBEMManager.NextScreenToShowWhenLoadingGame.Undefined;
		if (nodeAssociatedToCurrentPlayer != null)
		{
			XmlElement xmlElement = nodeAssociatedToCurrentPlayer as XmlElement;
			if (xmlElement.HasAttribute("NextScreenToShowWhenLoadingGame"))
				nextScreenToShowWhenLoadingGame = (PBEMManager.NextScreenToShowWhenLoadingGame) Enum.Parse(typeof(PBEMManager.NextScreenToShowWhenLoadingGame), nodeAssociatedToCurrentPlayer.Attributes["NextScreenToShowWhenLoadingGame"].InnerText);
		}

		return nodeAssociatedToCurrentPlayer;
	}

	/// <summary>
	/// Retrieves the XML node associated to the current player from the node list and stamps it with the current login name.
	/// </summary>
	public XmlNode RetrieveXMLNodeAssociatedToCurrentPlayerFromNodeList(XmlNodeList playerNodes, int currentTurnNum)
	{
		// Picks index turn % 2 and overwrites its Name with this player's login, so reading the
		// current node also changes the document. The edit only reaches the stream the next time
		// UpdateMPGameMemoryStreamBasedOnXmlDocument runs.
		int idxForCurrPlayer = currentTurnNum % 2;

		XmlElement currPlayerNode = playerNodes[idxForCurrPlayer] as XmlElement;

		currPlayerNode.SetAttribute("Name", PBEMLoginName);

		return currPlayerNode;
	}

	public XmlNode RetrieveXMLNodeAssociatedToOpposingPlayerFromNodeList(XmlNodeList playerNodes, int currentTurnNum)
	{
		// The opponent's index is the other parity, so on turn 5 it is index 0. No attribute is
		// changed here.
		int idxForOpposingPlayer = (currentTurnNum+1) % 2;
		
		return playerNodes[idxForOpposingPlayer] as XmlElement;
	}
	#endregion
	
	#region Methods that use the memory stream corresponding to the player/filestreams
	public void SaveData(int slotNumber)
	{
	    // Slot 2, for example, is written to SaveSlot2.xml in the persistent data folder.
	    var filepath = GetSaveSlotPath(slotNumber);
	    SaveDataSaveFileInner(filepath, slotNumber);
	    Debug.Log("Saved game slot at " + Application.persistentDataPath);
	}

    public void SaveDataAutoSave()
    {
        string timestamp;
        // Autosaves pass slot 0, so their summary reads Slot 1. The same timestamp names both the
        // XML file and the stats CSV, which lets the pair be matched.
        SaveDataSaveFileInner(GetAutoSavePath(out timestamp), 0);
        SaveAllStatsInSingleCSVFile(timestamp);
        
        Debug.Log("Saved autosave info at " + Application.persistentDataPath);
    }

    private void SaveDataSaveFileInner(string filepath, int slotNumber)
    {
        // Summary attributes go on the SaveSlot root and the game state goes in a GameWorld child,
        // which is the path LoadData selects.
        XmlDocument doc = new XmlDocument();
        XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
        doc.AppendChild(xmldecl);

        var root = doc.CreateElement("SaveSlot");
        SaveDataSummaryInner(root, slotNumber);
        doc.AppendChild(root);

        SaveDataInner(doc, root);

        doc.Save(filepath);
    }

    public FileStream SaveInitialMultiplayerFile(string gameName, string mpGameMode, string gameComments, string hostingPlayerName, string hostingNameSpaceAgency)
	{
		// Builds a fresh game file at turn 1 with two Player slots: the host in slot 0 and an
		// empty slot 1 for the opponent, each with its own seed. Matching pairs of
		// PlayerSeasonsEvents and PlayerGenericGoalsAchieved nodes use the same slot order that
		// the parity lookups rely on.
		XmlDocument doc = new XmlDocument();
		XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
		doc.AppendChild(xmldecl);

		XmlElement multiplayerGameNode = doc.CreateElement("MultiplayerGame");
		multiplayerGameNode.SetAttribute("Name", gameName);
		multiplayerGameNode.SetAttribute("Mode", mpGameMode);
		multiplayerGameNode.SetAttribute("Comments", gameComments);
		// At turn 1 the parity rule selects slot 1, the still-empty second player, as current, and
		// the host as the opponent.
		multiplayerGameNode.SetAttribute("TurnNum", "1");
		doc.AppendChild(multiplayerGameNode);

		XmlElement playersNode = doc.CreateElement("Players");
		multiplayerGameNode.AppendChild(playersNode);
	
		// One generator supplies both seeds in sequence. It is seeded from the current
		// millisecond, a value from 0 to 999.
		System.Random random = new System.Random(System.DateTime.Now.Millisecond);
	
		XmlElement playerNode0 = doc.CreateElement("Player");
		playerNode0.SetAttribute("Name", hostingPlayerName);
		playerNode0.SetAttribute("Initialized", "false");
		playerNode0.SetAttribute("SpaceAgency", hostingNameSpaceAgency);
		playerNode0.SetAttribute("NextScreenToShowWhenLoadingGame", PBEMManager.NextScreenToShowWhenLoadingGame.Interseason.ToString());
		playerNode0.SetAttribute("PRNGSeed", random.Next().ToString());
		playersNode.AppendChild(playerNode0);

		XmlElement playerNode1 = doc.CreateElement("Player");
		playerNode1.SetAttribute("Name", string.Empty);
		playerNode1.SetAttribute("Initialized", "false");
		playerNode1.SetAttribute("SpaceAgency", string.Empty);
		playerNode1.SetAttribute("NextScreenToShowWhenLoadingGame", PBEMManager.NextScreenToShowWhenLoadingGame.Interseason.ToString());
		playerNode1.SetAttribute("PRNGSeed", random.Next().ToString());
		playersNode.AppendChild(playerNode1);

		// Create an additional XML node to store reports
		XmlElement playersSeasonsEventsNode = doc.CreateElement("PlayersSeasonsEvents");
		multiplayerGameNode.AppendChild(playersSeasonsEventsNode);
		
		playersSeasonsEventsNode.AppendChild(CreateXmlElementWithNameAttribute(doc, "PlayerSeasonsEvents", hostingPlayerName));
		playersSeasonsEventsNode.AppendChild(CreateXmlElementWithNameAttribute(doc, "PlayerSeasonsEvents", string.Empty));

		XmlElement playersGenericGoalsAchievedNode = doc.CreateElement("PlayersGenericGoalsAchieved");
		multiplayerGameNode.AppendChild(playersGenericGoalsAchievedNode);

		playersGenericGoalsAchievedNode.AppendChild(CreateXmlElementWithNameAttribute(doc, "PlayerGenericGoalsAchieved", hostingPlayerName));
		playersGenericGoalsAchievedNode.AppendChild(CreateXmlElementWithNameAttribute(doc, "PlayerGenericGoalsAchieved", string.Empty));

		// Create a node to store the chat history between the players
		XmlElement chatNode = doc.CreateElement("ChatMessagesHistory");
		multiplayerGameNode.AppendChild(chatNode);

		string pathToMultiplayerGameFile = Application.dataPath + "/MultiplayerGame.xml";
		// Any earlier file at this path is deleted and replaced. This file lives in
		// Application.dataPath, not in the persistent folder used for save slots.
		if (File.Exists(pathToMultiplayerGameFile))
			File.Delete(pathToMultiplayerGameFile);

		// Explicitly save the file onto disk
		doc.Save(pathToMultiplayerGameFile);

		// FileMode.Open with no access argument opens the file for reading and writing. The caller
		// owns the returned stream and must dispose of it.
		return new FileStream(pathToMultiplayerGameFile, FileMode.Open);
	}

	private XmlElement CreateXmlElementWithNameAttribute(XmlDocument xmlDocument, string xmlElementName, string nameAttributeValue)
	{
		XmlElement xmlElementNameAttribute = xmlDocument.CreateElement(xmlElementName);
		xmlElementNameAttribute.SetAttribute("Name", nameAttributeValue);
		return xmlElementNameAttribute;
	}

    private void SaveDataInner(XmlDocument doc, XmlElement root)
    {
        // game world
        XmlElement gameWorld = doc.CreateElement("GameWorld");
        // Values are written as enum names and plain numbers, and LoadDataInner parses each back.
        // The culture set in Awake keeps the budget's decimal separator a dot.
        gameWorld.SetAttribute("GameMode", _gameMode.ToString());
        gameWorld.SetAttribute("DifficultyLevel", _difficultyLevel.ToString());
        gameWorld.SetAttribute("Year", _currYear.ToString());
        gameWorld.SetAttribute("Period", _currPeriod.ToString());
        gameWorld.SetAttribute("CurrentBudgetPerSeason", _currentBudgetPerSeason.ToString());
        
        // Store the space agency information twice, the actual player one in the Player node, and this one in the GameWorld node
        gameWorld.SetAttribute("SpaceAgency", GamePlayerScriptRef.Player.SpaceAgency.ToString());
        
        // Children are appended in this order: Player, the optional RTTM participant,
        // PersonnelManager, GoalsManager, SPMRandom. The loader selects them by name.
        root.AppendChild(gameWorld);
        
        // Player
        gameWorld.AppendChild(GamePlayerScriptRef.Player.SaveData(doc));

        // The RTTM opponent is saved only in campaign RTTM mode, and LoadDataInner reads it back
        // only in that mode.
        if (GameModeT.IsCampaignRTTMGameMode(_gameMode))
        {
            gameWorld.AppendChild(_campaignRTTMParticipant.SaveData(doc));
        }
        
        // PersonnelManager
        gameWorld.AppendChild(PersonnelManagerRef.SaveData(doc));
        
        // GoalsManager
        gameWorld.AppendChild(GoalsManagerRef.SaveData(doc));
        
        // SPMRandom
        gameWorld.AppendChild(_spmRandom.SaveData(doc));
    }

    private void SaveDataSummaryInner(XmlElement root, int slotNumber = 0)
    {
        // save all the user interface elements that provide information
        // about the game that's about to be saved ("Summary")
        root.SetAttribute("SPMVersionNumber", SPMConstants.VersionNumber);
        // Slot numbers are shown 1-based, so slot 0 becomes Slot 1.
        root.SetAttribute("SlotName", "Slot " + (slotNumber + 1));
        // hh is a 12-hour clock and the format has no AM/PM marker.
        root.SetAttribute("TimeSaved", System.DateTime.Now.ToString("hh:mm:ss"));
        root.SetAttribute("DateSaved", System.DateTime.Now.ToString("dd/MM/yyyy"));
        root.SetAttribute("GameMode", _gameMode.ToString());
        // Period comes first, so period 3 of 1957 is shown as 3.1957.
        root.SetAttribute("GameDate", _currPeriod + "." + _currYear);
        root.SetAttribute("PrestigePoints", GamePlayerScriptRef.Player.PrestigePoints.ToString());
        root.SetAttribute("Funds", GamePlayerScriptRef.Player.Funds.ToString());
    }
    
    public void LoadData(string filepath)
    {
        XmlDocument doc = new XmlDocument();
        // A null XmlResolver stops the document from fetching external DTDs or entities while
        // loading.
        doc.XmlResolver = null;
        doc.Load(filepath);
        // Expects the layout written by SaveDataSaveFileInner: a SaveSlot root with a GameWorld
        // child.
        var gameWorldXmlNode = doc.SelectSingleNode("SaveSlot/GameWorld");
        LoadDataInner(gameWorldXmlNode);
    }

	/// <summary>
	/// Loads the data *ONLY* for the Game World that is relevant to Multiplayer. This method is different from the plain call above
	/// since for the PBEM games (i.e. not a PlayerLogin actions, but File actions), the model only has the XML node of the game for
	/// the GameWorld node onwards to parse.
	/// </summary>
	public void LoadDataMultiplayerGame(XmlNode gameWorldXmlNode, string opposingPlayerPBEMLoginName, SpaceAgencyT opposingPlayerSpaceAgency)
	{
		// The opponent's login and agency are set before the shared load runs.
		OpposingPlayerPBEMLoginName = opposingPlayerPBEMLoginName;
		OpposingPlayerSpaceAgency = opposingPlayerSpaceAgency;
		LoadDataInner(gameWorldXmlNode);
	}

    private void LoadDataInner(XmlNode gameWorldXmlNode)
    {
        var gameWorldElement = gameWorldXmlNode as XmlElement;

        // Restore the current turn
        _currYear = int.Parse(gameWorldXmlNode.Attributes["Year"].InnerText);
        _currPeriod = int.Parse(gameWorldXmlNode.Attributes["Period"].InnerText);

        // Older saves do not have this attribute, so the default will be Normal
        if (gameWorldElement.HasAttribute("DifficultyLevel"))
            _difficultyLevel = (DifficultyLevelT)Enum.Parse(typeof(DifficultyLevelT), gameWorldXmlNode.Attributes["DifficultyLevel"].InnerText);
        else
            _difficultyLevel = DifficultyLevelT.Normal;

        // Mode must be parsed before the reset-and-load below, because InitializeGameObject reads
        // it to decide on the multiplayer managers.
        _gameMode = (GameModeT.GameMode)Enum.Parse(typeof(GameModeT.GameMode), gameWorldXmlNode.Attributes["GameMode"].InnerText);

        SpaceAgencyT playerSpaceAgency = (SpaceAgencyT)Enum.Parse(typeof(SpaceAgencyT), gameWorldXmlNode.Attributes["SpaceAgency"].InnerText);
        // Parsed under the invariant culture set in Awake, matching how SaveDataInner wrote it.
        // The reset below does not touch this field.
        _currentBudgetPerSeason = float.Parse(gameWorldXmlNode.Attributes["CurrentBudgetPerSeason"].InnerText);

        // When loading, kill them all and reload like a new one is created
        ResetAndLoadAllCoreManagers(playerSpaceAgency, _difficultyLevel);
        
        // Player
        Player player = GamePlayerScriptRef.Player;
        // Managers are reloaded before the player, so Player.Initialize receives the freshly
        // loaded goals and mission components managers.
        player.Initialize(GoalsManagerRef, MissionComponentsManagerRef);
        player.LoadData(gameWorldXmlNode.SelectSingleNode("Player"));

        if (GameModeT.IsCampaignRTTMGameMode(_gameMode))
        {
            // A fresh participant is created and rebuilt from the same campaign script as in
            // Initialize, then overwritten with its saved state.
            _campaignRTTMParticipant = new CampaignRTTMParticipant();

            _campaignRTTMParticipant.ResetSetIDAndLoadFromCampaignScriptContents("Opponent", SpaceAgency.GetOpposingSpaceAgency(playerSpaceAgency), _difficultyLevel,
                                                                                 _dataScriptsManager.GetScript("RTTMCampaign", "Campaign-" + playerSpaceAgency,
                                                                                                               ScriptsManager.ScriptLocationType.ResourcesFile));


            // The participant loads with the shared generator before spmRandom itself is restored
            // from the save at the end of this method. The generator therefore finishes in its
            // saved state, whatever the earlier steps drew from it.
            _campaignRTTMParticipant.LoadData(gameWorldXmlNode.SelectSingleNode("CampaignRTTMParticipant"), spmRandom);
        }

        // PersonnelManager
        PersonnelManagerRef.LoadData(gameWorldXmlNode.SelectSingleNode("PersonnelManager"));
        
        // GoalsManager
        GoalsManagerRef.LoadData(gameWorldXmlNode.SelectSingleNode("GoalsManager"));
        
        // SPMRandom
        spmRandom.LoadData(gameWorldXmlNode.SelectSingleNode("SPMRandom"));
        
        Debug.Log("Unmarshalled player at " + Application.persistentDataPath);
    }

    public string GetSaveSlotFolder()
    {
        return Application.persistentDataPath;
    }

    public string GetSaveSlotPath(int slotNumber)
    {
        return Application.persistentDataPath + "/SaveSlot" + slotNumber + ".xml";
    }

    /// <summary>
    /// Creates a Path for the individual autoSave file
    /// </summary>
    /// <param name="timestamp">timestamp used in the file name</param>
    /// <returns>string</returns>
    public string GetAutoSavePath(out string timestamp)
    {
        // The timestamp uses a 24-hour clock in year-month-day order, and the path also appends
        // the game year and period.
        timestamp = System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss");

        return Application.persistentDataPath + 
            "/AutoSave-" + timestamp + "-" +
            CurrYear + "-" +
            CurrPeriod +
            ".xml";
    }
   
    /////////////////////////////////////////////////////////
    //
    // Stats stuff
    //
    /////////////////////////////////////////////////////////
    /// <summary>
    /// The long version of the Stats autosave, to a single file with all the stats in it.
    /// </summary>
    /// <param name="timestamp">timestamp of the file</param>
    private void SaveAllStatsInSingleCSVFile(string timestamp) {
        Player player = GamePlayerScriptRef.Player;
        
        // Builds six parallel sections in which recordNames[i] titles recordsList[i], so any
        // addition must go to both lists in the same order. A new list is made for each section
        // because each one stays referenced in recordsList.
        List<List<int>> recordsList = new List<List<int>>();
        List<string> recordNames = new List<string>();
        List<int> records = new List<int>();
        
        player.GetPrestigePointsRecordsEndOfTurn(records);
        recordNames.Add("PrestigePoints");
        recordsList.Add(records);
        
        records = new List<int> ();
        player.GetFundsRecords(records, RecordRetrievalModeT.RECORD_RETRIEVAL_MODE_SEASON_END);
        recordNames.Add("FundsEndOfTurn");
        recordsList.Add(records);
        
        records = new List<int> ();
        player.GetPersonnelGroupSalariesRecords(records, PersonnelManager.EmployeeTypeT.ASTRONAUTS);
        recordNames.Add("Astronauts");
        recordsList.Add(records);
        
        records = new List<int> ();
        player.GetPersonnelGroupSalariesRecords(records, PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
        recordNames.Add("FlightControllers");
        recordsList.Add(records);
        
        records = new List<int> ();
        player.GetPersonnelGroupSalariesRecords(records, PersonnelManager.EmployeeTypeT.SET);
        // This title comes from the enum name, SET, which matches the per-file variant's suffix.
        recordNames.Add(PersonnelManager.EmployeeTypeT.SET.ToString());
        recordsList.Add(records);

        records = new List<int> ();
        player.GetSpaceComplexBuildingsFixedCostsRecords(records);
        recordNames.Add("SpaceComplexBuildingsFixedCosts");
        recordsList.Add(records);

        string filename = GetAllStatsSingleCSVFileSavePath(timestamp);
        SaveAllStatsInSingleCSVFileInner(filename, recordNames, recordsList);
    }

    private void SaveAllStatsInSingleCSVFileInner(string filename, List<string> recordNames, List<List<int>> recordsList) {
        // Overwrites any existing file of the same name and writes the sections in list order.
        StreamWriter file = new StreamWriter(filename);

        for (int i = 0; i < recordsList.Count; i++)
        {
            AppendDataToCSVFile(file, recordNames[i], recordsList[i]);
        }

        file.Close();
    }

    public string GetAllStatsSingleCSVFileSavePath(string timestamp)
    {
        return Application.persistentDataPath + "/AllSaveStats-" + timestamp + "-" + CurrYear + "-" + CurrPeriod + ".csv";
    }

    /// <summary>
    /// The old Stats autosave, one file per stat
    /// </summary>
	private void SaveIndividualStatsInCSVFiles() {
		Player refPlayer = GamePlayerScriptRef.Player;
		
		// One buffer is reused because each file is written before the next Clear. Each stat goes
		// to its own file named year-period-suffix.csv.
		List<int> records = new List<int> ();
		
		records.Clear();
		refPlayer.GetPrestigePointsRecordsEndOfTurn(records);
		SaveCSVFile("PrestigePoints", records);
		
		records.Clear();
		refPlayer.GetFundsRecords(records, RecordRetrievalModeT.RECORD_RETRIEVAL_MODE_SEASON_END);
		SaveCSVFile("FundsEndOfTurn", records);
		
		records.Clear();
		refPlayer.GetPersonnelGroupSalariesRecords(records, PersonnelManager.EmployeeTypeT.ASTRONAUTS);
		SaveCSVFile("Astronauts", records);
		
		records.Clear();
		refPlayer.GetPersonnelGroupSalariesRecords(records, PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
		SaveCSVFile("FlightControllers", records);
		
		records.Clear();
		refPlayer.GetPersonnelGroupSalariesRecords(records, PersonnelManager.EmployeeTypeT.SET);
		SaveCSVFile("SET", records);

		records.Clear();
		refPlayer.GetSpaceComplexBuildingsFixedCostsRecords(records);
		SaveCSVFile("SpaceComplexBuildingsFixedCosts", records);
	}
	
	private void SaveCSVFile(string fileSuffix, List<int> yValuesPerPeriod) {
		// A name looks like 1957-2-Astronauts.csv in the persistent data folder.
		string filename = Application.persistentDataPath + "/" + CurrYear + "-" + CurrPeriod + "-" + fileSuffix +".csv";
		StreamWriter file = new StreamWriter(filename);

		AppendDataToCSVFile(file, fileSuffix, yValuesPerPeriod);
		
		file.Close();
	}

	/// <summary>
	/// Appends a data section to a CSV file
	/// </summary>
	/// <param name='file'>
	/// The target file
	/// </param>
	/// <param name='dataSectionName'>
	/// The section title in the file
	/// </param>
	/// <param name='yValuesPerPeriod'>
	/// The actual data
	/// </param>
	private void AppendDataToCSVFile(StreamWriter file, string dataSectionName, List<int> yValuesPerPeriod)
	{
		// The year increases after period 4 (seasons go from 1-4)
		int filenameLogYear = FirstTurnYear; // first turn of the game is the same year
		// Values are treated as starting at turn 1: the first is labelled FirstTurnYear period 1,
		// whatever the current turn.
		int currPeriodInSeason = 1;		// first turn of the game is period 1
		
		// Add the section header
		file.WriteLine(dataSectionName);
		file.WriteLine();
		
		foreach (int value in yValuesPerPeriod)
		{
			// Form string with the entire tuple, prefix the date
			string tuple = filenameLogYear + ".";
			// Periods 1–4 become decimal fractions of the year (.0, .25, .50, .75), so the x
			// column reads as a number. Five values give 1955.0, 1955.25, 1955.50, 1955.75,
			// 1956.0.
			if (currPeriodInSeason == 1)
			{
				tuple += "0";
			}
			else if (currPeriodInSeason == 2)
			{
				tuple += "25";
			}
			else if (currPeriodInSeason == 3)
			{
				tuple += "50";
			}
			else // period 4
			{
				tuple += "75";
			}
			
			tuple = tuple + ", " + value;
			file.WriteLine(tuple);
			
			// After period 4 the label wraps to period 1 of the next year.
			if ((currPeriodInSeason = currPeriodInSeason + 1) == 5)
			{
				filenameLogYear++;
				currPeriodInSeason = 1;
			}
		}
		
		file.WriteLine();
	}
	
	#endregion
	
	#region Methods that use the memory stream corresponding to the MP Player Report data
	public MemoryStream MPGameMemoryStream {
		set {
			// XmlDocument.Load reads from the stream's current position, so the stream must be
			// positioned at the start of the XML. After the load it sits at its end.
			_MPGameMemoryStream = value;
			_MPGameMemoryStreamAsXmlDocument = new XmlDocument();
			_MPGameMemoryStreamAsXmlDocument.XmlResolver = null;
			_MPGameMemoryStreamAsXmlDocument.Load(value);
		}
	}
	
	public string MiscDataFromMPGame {
		get { return _miscDataFromMPGame; }
		set { _miscDataFromMPGame = value;}
	}

	/// <summary>
	/// Sets the stream first, which parses it into the document, and then the misc string.
	/// </summary>
	public void SetMPGameMemorytStreamAndMiscData(MemoryStream mpGameMemoryStream, string miscDataFromMPGame)
	{
		MPGameMemoryStream = mpGameMemoryStream;
		MiscDataFromMPGame = miscDataFromMPGame;
	}
	
	public void UpdateMPGameMemoryStreamBasedOnXmlDocument()
	{
		// A new stream replaces the old one on every call and is left positioned at its end after
		// Save. GetMPGameMemoryStreamForReading rewinds it.
		_MPGameMemoryStream = new MemoryStream();
		_MPGameMemoryStreamAsXmlDocument.Save(_MPGameMemoryStream);
	}
	
	public MemoryStream GetMPGameMemoryStreamForReading()
	{
		// Rewinds before returning so readers start at the beginning. Returns null if no stream
		// has been set yet.
		if (_MPGameMemoryStream != null)
			_MPGameMemoryStream.Position = 0;
		
		return _MPGameMemoryStream;
	}
	
	// Helper methods
	public int GetMPCurrentTurnNum()
	{
		XmlNode multiplayerGameNode = _MPGameMemoryStreamAsXmlDocument.SelectSingleNode("MultiplayerGame");
		// TurnNum starts at 1 in a new file and rises by one for each ended turn.
		return int.Parse(multiplayerGameNode.Attributes["TurnNum"].InnerText);
	}

	public void RetrieveOpposingPlayerPBEMLoginNameAndSpaceAgency(out string opposingPlayerPBEMLoginName, out SpaceAgencyT opposingPlayerSpaceAgency)
	{
		XmlNodeList playerNodes = _MPGameMemoryStreamAsXmlDocument.SelectNodes("MultiplayerGame/Players/Player");
		int currentTurnNum = GetMPCurrentTurnNum();
		// Uses the opponent's parity index, which on turn 1 is slot 0, the host.
		XmlNode opposingPlayerNode = RetrieveXMLNodeAssociatedToOpposingPlayerFromNodeList(playerNodes, currentTurnNum);
		
		opposingPlayerPBEMLoginName = opposingPlayerNode.Attributes["Name"].InnerText;
		// Enum.Parse throws for an empty agency, which is what the second slot holds in a newly
		// created game file.
		opposingPlayerSpaceAgency = (SpaceAgencyT) Enum.Parse(typeof(SpaceAgencyT), opposingPlayerNode.Attributes["SpaceAgency"].InnerText);
	}
	
	public bool IsPlayerFromCurrentMPGameInitialized(out int prngSeed, int currentTurnNum)
	{
		XmlNodeList playerNodes = _MPGameMemoryStreamAsXmlDocument.SelectNodes("MultiplayerGame/Players/Player");
		// Reading the current player's node also stamps PBEMLoginName on it in the document.
		XmlNode currentPlayerNode = RetrieveXMLNodeAssociatedToCurrentPlayerFromNodeList(playerNodes, currentTurnNum);
		
		prngSeed = int.Parse(currentPlayerNode.Attributes["PRNGSeed"].InnerText);
		
		// Initialized is "false" in a new file and becomes "true" once
		// UpdateMultiplayerFilestreamInner has rewritten this player's slot.
		return bool.Parse(currentPlayerNode.Attributes["Initialized"].InnerText);
	}
		
	public int RetrieveCurrentPlayerInMPGamePRNGSeed(int currentTurnNum)
	{
		int prngSeed;
		// Only the seed is used here; the initialized flag is discarded.
		IsPlayerFromCurrentMPGameInitialized(out prngSeed, currentTurnNum);

		return prngSeed;
	}
	
	public List<string> GetAllGoalsIDsAchievedByOpposingFaction(int year, int period, int currentTurnNum)
	{
		List<string> goalIDsAchievedByOpposingFaction = new List<string>();

		// +1 mod 2 is the other player's reports
		XmlNodeList allPlayerSeasonEventsNodes = RetrievePlayerSeasonsEventsNodesAssociatedToOpposingPlayer(currentTurnNum);
		
		// Events are filtered to one type and an exact year and period, so a season with no
		// matching events yields an empty list.
		foreach (XmlNode currPlayerSeasonsEventsNode in allPlayerSeasonEventsNodes)
		{
			if (FilterPlayerSeasonsEventNode(currPlayerSeasonsEventsNode, "GoalAchieved", year, period))
			{
				goalIDsAchievedByOpposingFaction.Add(currPlayerSeasonsEventsNode.Attributes["GoalID"].InnerText);
			}			
		}
		
		return goalIDsAchievedByOpposingFaction;
	}
	
	public List<PlayerSeasonsEventNodeMissionPerformed> GetAllMissionsPerformedByOpposingFaction(int year, int period, int currentTurnNum)
	{
		List<PlayerSeasonsEventNodeMissionPerformed> missionsPerformedByOpposingFaction = new List<PlayerSeasonsEventNodeMissionPerformed>();
		
		XmlNodeList allPlayerSeasonEventsNodes = RetrievePlayerSeasonsEventsNodesAssociatedToOpposingPlayer(currentTurnNum);
		
		foreach (XmlNode currPlayerSeasonsEventsNode in allPlayerSeasonEventsNodes)
		{
			if (FilterPlayerSeasonsEventNode(currPlayerSeasonsEventsNode, "MissionPerformed", year, period))
			{
				PlayerSeasonsEventNodeMissionPerformed playerSeasonsEventNodeMissionPerformed = new
					GameWorld.PlayerSeasonsEventNodeMissionPerformed();
				playerSeasonsEventNodeMissionPerformed.PgmCtgID = currPlayerSeasonsEventsNode.Attributes["PgmCtgID"].InnerText;
				playerSeasonsEventNodeMissionPerformed.PgmID = currPlayerSeasonsEventsNode.Attributes["PgmID"].InnerText;
				playerSeasonsEventNodeMissionPerformed.MsnCnfgID = int.Parse(currPlayerSeasonsEventsNode.Attributes["MsnCnfgID"].InnerText);
				playerSeasonsEventNodeMissionPerformed.IsInProgress = bool.Parse(currPlayerSeasonsEventsNode.Attributes["IsInProgress"].InnerText);
				playerSeasonsEventNodeMissionPerformed.Outcome = (MissionOutcome.MissionOutcomeT) Enum.Parse(typeof(MissionOutcome.MissionOutcomeT), currPlayerSeasonsEventsNode.Attributes["Outcome"].InnerText);
				missionsPerformedByOpposingFaction.Add(playerSeasonsEventNodeMissionPerformed);
			}			
		}
		
		return missionsPerformedByOpposingFaction;
	}
	
	public List<ProgramID> GetAllProgramsOpenedByOpposingFaction(int year, int period, int currentTurnNum)
	{
		List<ProgramID> programsOpenedByOpposingFaction = new List<ProgramID>();
		
		XmlNodeList allPlayerSeasonEventsNodes = RetrievePlayerSeasonsEventsNodesAssociatedToOpposingPlayer(currentTurnNum);
		
		foreach (XmlNode currPlayerSeasonsEventsNode in allPlayerSeasonEventsNodes)
		{
			if (FilterPlayerSeasonsEventNode(currPlayerSeasonsEventsNode, "OpenedProgram", year, period))
			{
				programsOpenedByOpposingFaction.Add(new ProgramID(currPlayerSeasonsEventsNode.Attributes["ProgramID"].InnerText));
			}
		}
		
		return programsOpenedByOpposingFaction;
	}
	
	private XmlNodeList RetrievePlayerSeasonsEventsNodesAssociatedToOpposingPlayer(int currentTurnNum)
	{
		XmlNodeList playersSeasonsEvents = _MPGameMemoryStreamAsXmlDocument.SelectNodes("MultiplayerGame/PlayersSeasonsEvents/PlayerSeasonsEvents");
		// Opponent events sit at the other parity index of PlayersSeasonsEvents, the same slot
		// order as the Player nodes.
		XmlNode opposingPlayerPlayersSeasonsEvents = RetrieveXMLNodeAssociatedToOpposingPlayerFromNodeList(playersSeasonsEvents, currentTurnNum);

		return opposingPlayerPlayersSeasonsEvents.SelectNodes("PlayerSeasonsEvent");
	}

	private bool FilterPlayerSeasonsEventNode(XmlNode playerSeasonsEventNode, string seasonEventType, int year, int period)
	{
		
		// Type is checked first, so year and period are only parsed for events of the requested
		// type.
		if (playerSeasonsEventNode.Attributes["Type"].InnerText != seasonEventType)
			return false;
			
		int yearInNode = int.Parse(playerSeasonsEventNode.Attributes["Year"].InnerText);
		int periodInNode = int.Parse(playerSeasonsEventNode.Attributes["Period"].InnerText);
		
		return (year == yearInNode && period == periodInNode);
	}
	
	public List<string> GetAllGenericGoalsIDsAchievedByOpposingFaction(bool includeGoalsAchievedOnThisTurnToo)
	{
		List<string> genericGoalIDsAchievedByOpposingFaction = new List<string>();
		
		XmlNodeList allPlayerGenericGoalsAchievedNodes = GetGenericGoalsAchievedByOpposingPlayerNodes();
		
		foreach (XmlNode currGenericGoalsAchievedByOpposingPlayerNode in allPlayerGenericGoalsAchievedNodes)
		{
			int year = int.Parse(currGenericGoalsAchievedByOpposingPlayerNode.Attributes["Year"].InnerText);
			int period = int.Parse(currGenericGoalsAchievedByOpposingPlayerNode.Attributes["Period"].InnerText);
			
			// Without the flag, only goals from earlier turns count; with it, the current turn
			// counts too. At 1957 period 2, a goal from 1957 period 2 is included only with the
			// flag, while one from 1956 period 4 is included either way.
			if (!includeGoalsAchievedOnThisTurnToo)
			{
				if (year < CurrYear || (year == CurrYear && period < CurrPeriod))
				{
					genericGoalIDsAchievedByOpposingFaction.Add(currGenericGoalsAchievedByOpposingPlayerNode.Attributes["ID"].InnerText);
				}
			}
			else
			{
				if (year < CurrYear || (year == CurrYear && period <= CurrPeriod))
				{
					genericGoalIDsAchievedByOpposingFaction.Add(currGenericGoalsAchievedByOpposingPlayerNode.Attributes["ID"].InnerText);
				}
			}
		}
		
		return genericGoalIDsAchievedByOpposingFaction;
	}
	
	public bool HasTheOpposingFactionAchievedASpecificGenericGoal(string genericGoalID, bool includeGoalsAchievedOnThisTurnToo)
	{
		List<string> genericGoalIDsAchievedByOpposingFaction = GetAllGenericGoalsIDsAchievedByOpposingFaction(includeGoalsAchievedOnThisTurnToo);
		
		// Find returns null when nothing matches, which the comparison below turns into false.
		// Matching uses exact string equality.
		string retrvievedGenericGoalID = genericGoalIDsAchievedByOpposingFaction.Find(
			delegate(string currGenericGoalID)
			{
				return currGenericGoalID.Equals(genericGoalID);
			}
		);
		
		return  retrvievedGenericGoalID != null;
	}
	
	public List<GoalAchievedInfo> GetAllGenericGoalsAchievedInfoByOpposingFaction()
	{
		List<GoalAchievedInfo> genericGoalsAchievedInfoByOpposingFaction = new List<GoalAchievedInfo>();
		
		// Multiplayer reads the opponent's goals from the shared file, keeping only those from
		// earlier turns. Campaign RTTM reads every goal the opposing agency has in GoalsManager,
		// with no turn filter. Any other mode returns an empty list.
		if (GameModeT.IsMultiplayerGameMode(GameMode))
		{
			XmlNodeList allPlayerGenericGoalsAchievedNodes = GetGenericGoalsAchievedByOpposingPlayerNodes();

			foreach (XmlNode currGenericGoalsAchievedByOpposingPlayerNode in allPlayerGenericGoalsAchievedNodes)
			{
				int year = int.Parse(currGenericGoalsAchievedByOpposingPlayerNode.Attributes["Year"].InnerText);
				int period = int.Parse(currGenericGoalsAchievedByOpposingPlayerNode.Attributes["Period"].InnerText);
				
				if (year < CurrYear || (year == CurrYear && period < CurrPeriod))
				{
					genericGoalsAchievedInfoByOpposingFaction.Add(new GoalAchievedInfo(currGenericGoalsAchievedByOpposingPlayerNode.Attributes["ID"].InnerText, year, period));
				}
			}
		}
		else if (GameModeT.IsCampaignRTTMGameMode(GameMode))
		{
			Dictionary<string, List<GoalAchievementInfo>> goalsAchievementInfoLists = GoalsManagerRef.GoalsAchievementInfoLists;
			
			SpaceAgencyT opposingPlayerSpaceAgency = SpaceAgency.GetOpposingSpaceAgency(GamePlayerScriptRef.Player.SpaceAgency);
			
			foreach (KeyValuePair<string, List<GoalAchievementInfo>> goalAchievementInfoPair in goalsAchievementInfoLists)
			{
				foreach (GoalAchievementInfo currGoalAchievementInfo in goalAchievementInfoPair.Value)
				{
					if (currGoalAchievementInfo.SpaceAgencyThatAchievedGoal == opposingPlayerSpaceAgency)
					{
						GoalAchievedInfo goalAchievedInfo = new GoalAchievedInfo(currGoalAchievementInfo.GoalID, currGoalAchievementInfo.YearAchieved, currGoalAchievementInfo.PeriodAchieved);
						genericGoalsAchievedInfoByOpposingFaction.Add(goalAchievedInfo);
					}
				}
			}
		}
		
		return genericGoalsAchievedInfoByOpposingFaction;
	}
	
	private XmlNodeList GetGenericGoalsAchievedByOpposingPlayerNodes()
	{
		// Uses the TurnNum stored in the file rather than a passed-in number, so the opponent slot
		// follows the file's current turn.
		int currentTurnNum = GetMPCurrentTurnNum();
		
		XmlNodeList playersGenericGoalsAchievedNodes = _MPGameMemoryStreamAsXmlDocument.SelectNodes("MultiplayerGame/PlayersGenericGoalsAchieved/PlayerGenericGoalsAchieved");
		XmlNode opposingPlayerPlayerGenericGoalsAchievedNodes = RetrieveXMLNodeAssociatedToOpposingPlayerFromNodeList(playersGenericGoalsAchievedNodes, currentTurnNum);
		
		return opposingPlayerPlayerGenericGoalsAchievedNodes.SelectNodes("PlayerGenericGoalAchieved"); // contains the generic goals achieved by the oppossing player
	}
	
	public void AddChatMessageEntry(string messageToTheOtherPlayer)
	{		
		// Public variant for chat outside a turn end. It takes the turn from the file and
		// refreshes the stream right away, which the private overload does not do.
		if (!messageToTheOtherPlayer.Equals (string.Empty))
		{
			XmlNode multiplayerGameNode = _MPGameMemoryStreamAsXmlDocument.SelectSingleNode("MultiplayerGame");

			int currentTurnNum = int.Parse(multiplayerGameNode.Attributes["TurnNum"].InnerText);
			
			AddChatMessageEntry(multiplayerGameNode, messageToTheOtherPlayer, currentTurnNum);
			
			UpdateMPGameMemoryStreamBasedOnXmlDocument();
		}
	}
	
	public string RetrieveAllChatHistory()
	{
		string chatHistoryText = string.Empty;
		XmlNodeList chatMessageEntries = _MPGameMemoryStreamAsXmlDocument.SelectNodes("MultiplayerGame/ChatMessagesHistory/ChatMessage");
		
		foreach (XmlNode currChatMessageNode in chatMessageEntries)
		{
			string playerName = currChatMessageNode.Attributes["Name"].InnerText;
			string currentTurnNum = currChatMessageNode.Attributes["TurnNum"].InnerText;
			
			// Messages are listed in document order, one per line, in the form: name at turn #N
			// said: text.
			chatHistoryText = chatHistoryText + playerName + " at turn #" + currentTurnNum + " said: " + currChatMessageNode.InnerText + "\n";
		}
		
		return chatHistoryText;
	}

	#endregion
	#region Properties only for the MP game mode
	public MissionComponentsManager MissionComponentsManagerMPRef {
		get { return _missionComponentsManagerMP; }
	}
	
	public ProgramsManager ProgramsManagerMPRef {
		get { return _programsManagerMP; }
	}
	
	public MissionsSimulationsManager MissionsSimulationsManagerMPRef {
		get { return _missionsSimulationsManagerMP; }
	}
	
	public MissionsConfigurationsManager MissionsConfigurationsManagerMPRef {
		get { return _missionsConfigurationsManagerMP; }
	}
	
	public GoalsManager GoalsManagerMPRef {
		get { return _goalsManagerMP; }
	}

	#endregion
	#region Inner classes
	/// <summary>
	/// Plain holder for one MissionPerformed event read from the opponent's seasons events. Its
	/// fields mirror the attributes that UpdatePlayerSeasonsEventsNode writes.
	/// </summary>
	public class PlayerSeasonsEventNodeMissionPerformed
	{
		public string PgmCtgID;
		public string PgmID;
		public int MsnCnfgID;
		public bool IsInProgress;
		public MissionOutcome.MissionOutcomeT Outcome;
	}
	#endregion
}
