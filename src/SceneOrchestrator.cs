/*
 * Manages the game's UI as a stack of scenes. Each scene is built from prefab base screens loaded
 * from Resources, plus a stack of overlay prefabs instantiated under two parent transforms. Push,
 * pop and change run as coroutines, and many public entry points wrap a private coroutine that
 * fades to black through m_BlackScreenOverlay, optionally removes some overlays, rebuilds the
 * scene, adds one overlay configured through its component's SetValues and Initialize, and then
 * fades back in. Only the top scene is active; lower scenes are deactivated on push and restored
 * on pop. The topmost overlay sits under m_OverlayUIParentTransform, 30 units closer in z per
 * stacking level, while covered overlays are reparented under the top base screen on another
 * layer. Several fields carry state from the moment a popup is shown to the moment its button
 * callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml;

/// <summary>
/// Expects its transform, camera, black-screen and input-manager fields to be assigned before Start
/// runs. Start stops with an error log at the first null transform or camera, which leaves no scene
/// definitions registered, so every later push or change logs that its scene is not found.
/// </summary>
public class SceneOrchestrator : MonoBehaviour {

	//Scene name constants:
	public const string SERIAL_KEY_VALIDATION_SCENE_NAME = "SerialKeyValidation";
	/// <summary>
	/// Keys into _scenesDefinitions. PushScene, ChangeScene and the wrappers look definitions up by
	/// these exact strings, and the Scene built from a definition keeps the same name.
	/// </summary>
	public const string INTRO_SCENE_NAME = "Intro";
	public const string LOADING_SCREEN_SCENE_NAME = "LoadingScreen";
	public const string MAIN_MANU_SCENE_NAME = "MainMenu";
	public const string WORLD_MAP_SCENE_NAME = "WorldMap";
	public const string MISSION_SIM_SCENE_NAME = "MissionSim";
	public const string INGAME_SCREEN_SCENE_NAME = "InGameScreen";

	//Base screens:
	public const string SerialKeyValidationBaseScreenPrefab = "BaseScreens/SerialKeyValidationBaseScreen";
	/// <summary>
	/// Base screen and overlay paths are relative. RetrieveBaseScreenOrOverlayGameObject loads them
	/// from Resources under "Prefabs/", and on a screen near 16:9 it appends "-16.9" when the path
	/// is in _baseScreensAndOverlaysForWidescreen. A widescreen variant prefab therefore has to
	/// exist for every path listed there.
	/// </summary>
	public const string LoadingScreenBaseScreenPrefab = "BaseScreens/LoadingScreenBaseScreen";
	public const string IntroBaseScreenPrefab = "BaseScreens/IntroBaseScreen";
	public const string MainMenuBaseScreenPrefab = "BaseScreens/MainMenuBaseScreen";
	public const string WorldMapBaseScreenPrefab = "BaseScreens/WorldMapBaseScreen";
	public const string MissionSimBaseScreenPrefab = "BaseScreens/MissionSimBaseScreen";
	public const string InGameScreenBaseScreenPrefab = "BaseScreens/InGameBaseScreen";
	
	//Overlays:
	//Main centers overlays:
	public const string ConfirmationWindowOverlayPrefab = "Overlays/MainCenters/ConfirmationWindowOverlay";
	/// <summary>
	/// Each added overlay instance is renamed to its full path string from these lists. Code that
	/// tests overlay names, such as IsMessagePopupOverlayBeingDisplayed, therefore sees these paths
	/// rather than prefab asset names.
	/// </summary>
	public const string ItemsSelectorOverlayPrefab = "Overlays/MainCenters/ItemsSelectorOverlay";
	public const string MainCentersOverlayPrefab = "Overlays/MainCenters/MainCentersOverlay";
	public const string MainCentersCNPOverlayPrefab = "Overlays/MainCenters/MainCentersCNPOverlay";
	public const string MainCentersCNPVDOverlayPrefab = "Overlays/MainCenters/MainCentersCNPVDOverlay";
	public const string MainCentersMOPOverlayPrefab = "Overlays/MainCenters/MainCentersMOPOverlay";
	public const string MainCentersMOPRDOverlayPrefab = "Overlays/MainCenters/MainCentersMOPRDOverlay";
	public const string MainCentersMOPSMOverlayPrefab = "Overlays/MainCenters/MainCentersMOPSMOverlay";
	public const string MainCentersMOPSMVDOverlayPrefab = "Overlays/MainCenters/MainCentersMOPSMVDOverlay";
	//Main menu overlays:
	public const string MainMenuOverlayPrefab = "Overlays/MainMenu/MainMenuOverlay";
	public const string SinglePlayerOverlayPrefab = "Overlays/MainMenu/SinglePlayerOverlay";
	public const string NewGameGMOverlayPrefab = "Overlays/MainMenu/NewGameGMOverlay";
	public const string NewGameDLOverlayPrefab = "Overlays/MainMenu/NewGameDLOverlay";
	public const string ContestOverlayPrefab = "Overlays/MainMenu/ContestOverlay";
	public const string MPMultiplayerOverlayPrefab = "Overlays/MainMenu/MPMultiplayerOverlay";
	public const string MPLoginRegisteredSerialOverlayPrefab = "Overlays/MainMenu/MPLoginRegisteredSerialOverlay";
	public const string MPLoginUnregisteredSerialOverlayPrefab = "Overlays/MainMenu/MPLoginUnregisteredSerialOverlay";
	public const string MPRegisterUserOverlayPrefab = "Overlays/MainMenu/MPRegisterUserOverlay";
	public const string MPGameSetupOverlayPrefab = "Overlays/MainMenu/MPGameSetupOverlay";
	public const string MPCreateChallengeOverlayPrefab = "Overlays/MainMenu/MPCreateChallengeOverlay";
	public const string MPJoinChallengeOverlayPrefab = "Overlays/MainMenu/MPJoinChallengeOverlay";
	public const string MPEnterChallengePasswordOverlayPrefab = "Overlays/MainMenu/MPEnterChallengePasswordOverlay";
	public const string MPChallengesInProgressOverlayPrefab = "Overlays/MainMenu/MPChallengesInProgressOverlay";
	public const string MPMyIssuedChallengesOverlayPrefab = "Overlays/MainMenu/MPMyIssuedChallengesOverlay";
	public const string PreferencesOverlayPrefab = "Overlays/MainMenu/PreferencesOverlay";
	public const string AboutOverlayPrefab = "Overlays/MainMenu/AboutOverlay";
	//World map overlays:
	public const string WorldMapMenuOverlayPrefab = "Overlays/WorldMap/WorldMapMenuOverlay";
	public const string WorldMapConnectingToPBEMOverlayPrefab = "Overlays/WorldMap/WorldMapConnectingToPBEMOverlay";
	public const string WorldMapMenuMultiplayerOverlayPrefab = "Overlays/WorldMap/WorldMapMenuMultiplayerOverlay";
	public const string WorldMapConstructionMenuOverlayPrefab = "Overlays/WorldMap/WorldMapConstructionMenuOverlay";
	public const string WorldMapMPSendMessageOverlayPrefab = "Overlays/WorldMap/WorldMapMPSendMessageOverlay";
	public const string WorldMapNotificationOverlayPrefab = "Overlays/WorldMap/WorldMapNotificationOverlay";
	//Common overlays:
	public const string MessagePopupOKSmallOverlayPrefab = "Overlays/Common/MessagePopupOKSmallOverlay";
	/// <summary>
	/// Every popup prefab path in this group contains "MessagePopup", the substring
	/// IsMessagePopupOverlayBeingDisplayed checks on the topmost overlay's name.
	/// </summary>
	public const string MessagePopupOKMediumOverlayPrefab = "Overlays/Common/MessagePopupOKMediumOverlay";
	public const string MessagePopupOKLargeOverlayPrefab = "Overlays/Common/MessagePopupOKLargeOverlay"; 
	public const string MessagePopupTwoOptionsSmallOverlayPrefab = "Overlays/Common/MessagePopupTwoOptionsSmallOverlay";
	public const string MessagePopupThreeOptionsSmallOverlayPrefab = "Overlays/Common/MessagePopupThreeOptionsSmallOverlay";
	public const string AvailablePersonnelOverlayPrefab = "Overlays/Common/AvailablePersonnelOverlay";
	public const string SaveGameOverlayPrefab = "Overlays/Common/SaveGameOverlay";
	public const string LoadGameOverlayPrefab = "Overlays/Common/LoadGameOverlay";
	public const string MsnCnfgInfoOverlayPrefab = "Overlays/Common/MsnCnfgInfoOverlay";
	public const string GoalsListOverlayPrefab = "Overlays/Common/GoalsListOverlay";
	public const string GoalsListComparisonOverlayPrefab = "Overlays/Common/GoalsListComparisonOverlay";
	//HQ Overlays:
	public const string HQHistorianOverlayPrefab = "Overlays/HQ/Historian/HQHistorianOverlay";
	public const string HQMissingReqsOverlayPrefab = "Overlays/HQ/MissingReqs/HQMissingReqsOverlay";
	public const string HQMsnCnfgsOverlayPrefab = "Overlays/HQ/MsnCnfgs/HQMsnCnfgsOverlay";
	public const string HQMsnCnfgsRocketListOverlayPrefab = "Overlays/HQ/MsnCnfgs/HQMsnCnfgsRocketListOverlay";
	public const string HQPgmCtgsOverlayPrefab = "Overlays/HQ/PgmCtgs/HQPgmCtgsOverlay";
	public const string HQPgmInfoOverlayPrefab = "Overlays/HQ/PgmInfo/HQPgmInfoOverlay";
	public const string HQPgmsOverlayPrefab = "Overlays/HQ/Pgms/HQPgmsOverlay";
	public const string HQRDMsnCmpsOverlayPrefab = "Overlays/HQ/RDMsnCmps/HQRDMsnCmpsOverlay";
	public const string HQSolarSystemOverlayPrefab = "Overlays/HQ/SolarSystem/HQSolarSystemOverlay";

	/// <summary>
	/// None of the paths in this group are in _baseScreensAndOverlaysForWidescreen, so they always
	/// load without a "-16.9" suffix.
	/// </summary>
	public const string HQPgmCtgsOpenedPgmsListOverlayPrefab = "Overlays/HQ/PgmCtgsOpenedPgmsList/HQPgmCtgsOpenedPgmsListOverlay";
	public const string HQOpnRckPgmListOverlayPrefab = "Overlays/HQ/OpnRckPgmMngeMsnCmpList/HQOpnRckPgmListOverlay";
	public const string HQMngeMsnCmpsListOverlayPrefab = "Overlays/HQ/OpnRckPgmMngeMsnCmpList/HQMngeMsnCmpsListOverlay";
	//Mission Sim overlays:
	public const string MissionSimFailureOverlayPrefab = "Overlays/MissionSim/MissionSimFailureOverlay";
	
	//Museum overlays:
	public const string MuseumMainOverlayPrefab = "Overlays/Museum/MuseumMainOverlay";
	public const string MuseumHQOverlayPrefab = "Overlays/Museum/MuseumHQOverlay";
	public const string MuseumEmployeeGroupOverlayPrefab = "Overlays/Museum/MuseumEmployeeGroupOverlay";
	public const string MuseumEmployeeListOverlayPrefab = "Overlays/Museum/MuseumEmployeeListOverlay";
	public const string MuseumEmployeeDetailsOverlayPrefab = "Overlays/Museum/MuseumEmployeeDetailsOverlay";
	public const string MuseumFallenAstronautsOverlayPrefab = "Overlays/Museum/MuseumFallenAstronautsOverlay";
	public const string MuseumPAOGoalsListOverlayPrefab = "Overlays/Museum/MuseumPAOGoalsListOverlay";
	
	//Observatory overlays:
	public const string ObservatoryOverlayPrefab = "Overlays/Observatory/ObservatoryOverlay";
	
	//PAO overlays:
	public const string PAOMainOverlayPrefab = "Overlays/PAO/PAOMainOverlay";
	
	//VAB Center overlays:
	public const string VABMainOverlayPrefab = "Overlays/VAB/Main/VABMainOverlay";
	public const string VABMsnCmpsOverlayPrefab = "Overlays/VAB/MsnCmps/VABMsnCmpsOverlay";
	/// <summary>
	/// Not a complete prefab path. GetVABAssignmentsOverlayMissionControlPath and
	/// GetVABAssignmentsOverlayFlightCrewPath append a layout ID, "Overlay-" and a resolution
	/// suffix to it.
	/// </summary>
	public const string VABAssignmentsOverlayPrefix = "Overlays/VAB/Assignments/VABAssign";
	public const string VABAssignmentsBaseOverlayPrefab = "Overlays/VAB/Assignments/VABAssignmentsBaseOverlay";

	//EndTurn overlays:
	public const string ETBeginTurnOverlayPrefab = "Overlays/EndTurn/ETBeginTurnOverlay";
	public const string ETInterseasonOverlayPrefab = "Overlays/EndTurn/Interseason/ETInterseasonOverlay";
	public const string ETInterseasonNEDetailOverlayPrefab = "Overlays/EndTurn/Interseason/ETInterseasonNEDetailOverlay";
	public const string ETLaunchSchedMsnOverlayPrefab = "Overlays/EndTurn/LaunchSchedMsns/ETLaunchSchedMsnsOverlay";
	public const string ETMissionSimResultsOverlayPrefab = "Overlays/EndTurn/MissionSimResults/ETMissionSimResultsOverlay";
	public const string ETRDResultsOverlayPrefab = "Overlays/EndTurn/RDResults/ETRDResultsOverlay";

	//Manage Personnel Overlays:
	public const string HirePersonnelOverlayPrefab = "Overlays/ManagePersonnel/Hire/HirePersonnelOverlay";
	public const string ManagePersonnelMainOverlayPrefab = "Overlays/ManagePersonnel/Main/ManagePersonnelMainOverlay";
	public const string ManagePersonnelAdvTrainingOverlayPrefab = "Overlays/ManagePersonnel/AdvTraining/ManagePersonnelAdvTrainingOverlay";
	public const string ManagePersonnelPermanentAdvTrainingOverlayPrefab = "Overlays/ManagePersonnel/AdvTraining/ManagePersonnelPermanentAdvTrainingOverlay";
	public const string AssignmentsPersonnelOverlayPrefab = "Overlays/ManagePersonnel/Assignments/AssignmentsPersonnelOverlay";
	/// <summary>
	/// Unlike its neighbours this constant has no Prefab suffix, and it shares its name with a
	/// component type. Where an expression is expected the name resolves to this string; in
	/// declarations and in GetComponent it resolves to the type, because type-name lookup only
	/// considers types.
	/// </summary>
	public const string ManagePersonnelGroupOverlay = "Overlays/ManagePersonnel/Group/ManagePersonnelGroupOverlay";

	// Look out for this and update the ScriptContainers appropriately:
	public const string TextScriptsUIContainer = "UI Container";
	/// <summary>
	/// The default text-script file name, passed together with TextScriptsUIContainer to nearly
	/// every screen. In this class only AddObservatoryOverlayToBaseScreen passes a different file,
	/// "ObservatoryStrings".
	/// </summary>
	public const string GeneralUIStrings = "GeneralUIStrings";

	/// <summary>
	/// Each added overlay sits this much closer in local z than the one below it. With
	/// CurrentDepthLevel starting at 1, the first overlay gets z = -1, the second -31 and the third
	/// -61. Removing an overlay subtracts 30 again, so the next added overlay reuses the freed
	/// depth.
	/// </summary>
	private const float DEPTH_LEVEL_DELTA = 30.0f;

	/// <summary>
	/// Parent for instantiated base screens, which are placed at local origin with unit scale.
	/// Auxiliary screens are not placed under it.
	/// </summary>
	public Transform m_BaseUIParentTransform;
	/// <summary>
	/// Parent of the topmost overlay only. An overlay that gets covered moves under its scene's top
	/// base screen, and it moves back here when it becomes topmost again.
	/// </summary>
	public Transform m_OverlayUIParentTransform;

	/// <summary>
	/// The enabled flag of its UICamera is rewritten on every push, pop and overlay change. It is
	/// true unless the current topmost overlay was added with preventBaseScreenFromCapturingInput.
	/// </summary>
	public GameObject m_DefaultCamera;
	private UICamera m_DefaultCameraScriptRef;
	/// <summary>
	/// Its UICamera is enabled only while the top scene has at least one overlay. A push and the
	/// removal of the last overlay both disable it.
	/// </summary>
	public GameObject m_OverlaysUICamera;
	private UICamera m_OverlaysUICameraScriptRef;

	/// <summary>
	/// Full-screen cover faded by its TweenAlpha component. PerformFadeOutEffect activates it and
	/// plays the tween forward; PerformFadeInEffect plays the tween back.
	/// </summary>
	public GameObject m_BlackScreenOverlay;

	/// <summary>
	/// Its EnableInput is cleared, together with useMouse on both cameras, when a fade out starts.
	/// FadeEffectFinished sets it again.
	/// </summary>
	public GeneralInputManager _generalInputManager;
	
	/// <summary>
	/// Paths that have a "-16.9" prefab variant. The set is filled once in Start, before the first
	/// scene is pushed. Membership is tested with the exact path string, so a path built elsewhere,
	/// such as a VAB layout path, never gets the suffix from here.
	/// </summary>
	private HashSet<string> _baseScreensAndOverlaysForWidescreen = new HashSet<string>();
	/// <summary>
	/// Held by PushSceneInner and PopSceneInner while they run. PushSceneInner finishes its work
	/// before it yields, so only a pop with a fade keeps this set across frames. A push or pop
	/// started during that time is dropped, not queued.
	/// </summary>
	private bool _pushingOrChangingScene = false;
	/// <summary>
	/// Counts calls to FadeEffectFinished. Input comes back on the 2nd, 4th, 6th call and so on;
	/// odd-numbered calls change nothing.
	/// </summary>
	private int _fadeEffectFinishedCounter = 0;
	/// <summary>
	/// Set by a loading coroutine before it starts InitializeNavigationPlaylist, and cleared by
	/// InitializeNavigationPlaylist once every audio clip flag is true. Both sides poll it.
	/// </summary>
	private bool _initializingNavigationPlaylist = false;
	/// <summary>
	/// Guards that make the VAB push coroutines ignore a second call while one is still running.
	/// Each guard is cleared only at the last line of its coroutine.
	/// </summary>
	private bool _executingPushSceneInGameScreenAndAddVABMainOverlayToBaseScreenInner = false;
	private bool _executingPushSceneInGameScreenAndAddVABMsnCmpsOverlayToBaseScreenInner = false;
	private bool _executingPushSceneInGameScreenAndAddVABMissionControlAssignmentsOverlayToBaseScreenInner = false;
	/// <summary>
	/// Set by MultiplayerUploadComplete so that OnUploadFailedRetryButton can retry the upload
	/// later through the same manager.
	/// </summary>
	private PBEMManager _pbemManager;
	/// <summary>
	/// Set by MoveBackToMPLobby and read by UploadMPInstanceToServer. Until MoveBackToMPLobby has
	/// run, both fields are null, so UploadMPInstanceToServer has to come after it.
	/// </summary>
	private GameWorld _moveBackToMPLobbyGameWorld;
	private PBEMManager _moveBackToMPLobbyPBEMManager;
	/// <summary>
	/// Employee type chosen by the personnel-center redirect. SetBuildingNameOnScreen and
	/// OnGoToRecruitmentScreenOKButtonClicked read this field only after the coroutine has stored
	/// it.
	/// </summary>
	private PersonnelManager.EmployeeTypeT _redirectToPersonnelCenterEmployeeType;
	/// <summary>
	/// Reentrancy guards for the redirect coroutines. Each is set when its coroutine starts and
	/// cleared after the fade in begins. The personnel-center guard is declared separately further
	/// down, as a static field.
	/// </summary>
	private bool _executingPushOrChangeSceneInGameScreenAndRedirectToHeadquartersInner = false;
	private bool _executingPushOrChangeSceneInGameScreenAndRedirectToMuseumInner = false;
	private bool _executingPushOrChangeSceneInGameScreenAndRedirectToObservatoryInner = false;
	private bool _executingPushOrChangeSceneInGameScreenAndRedirectToPAOInner = false;
	private bool _executingPushOrChangeSceneInGameScreenAndRedirectToVABInner = false;
	/// <summary>
	/// State for ShowSeriesOfMessages: the key prefix, the 1-based index of the message on screen,
	/// the total to show, and the popup title. Each OK click reads this state again.
	/// </summary>
	private string _seriesOfMessagesKeyPrefix;
	private int _numOfMessagesShownInSeries = 0;
	private int _numOfMessagesToShowInTheSeries = 0;
	private string _seriesOfMessagesMessageTitle;
	/// <summary>
	/// Player and game world kept for OK-button callbacks. Both MultiplayerUploadComplete and
	/// ShowSeriesOfMessages write _gameWorld, so whichever ran later decides which world the
	/// other's callback uses.
	/// </summary>
	private Player _player;
	private GameWorld _gameWorld;
	/// <summary>
	/// Key of the instruction message currently shown. OnShowMessageOKButtonClicked records this
	/// key as acknowledged.
	/// </summary>
	protected string _currMessageKey;
	
	/// <summary>
	/// Registered scene templates keyed by scene name, filled only in Start.
	/// </summary>
	private Dictionary<string, SceneDefinition> _scenesDefinitions = new Dictionary<string, SceneDefinition>();
	/// <summary>
	/// The scene stack; the last element is the top scene and the only active one. Many methods
	/// index Count - 1 without checking, so they throw ArgumentOutOfRangeException when no scene
	/// has been pushed.
	/// </summary>
	private List<Scene> _scenes = new List<Scene>();
	
	/// <summary>
	/// Template of a scene: the prefab paths of its base screens and auxiliary screens. Every
	/// definition registered in Start has one base screen and no auxiliary screens.
	/// </summary>
	private class SceneDefinition {

		public string Name;
		public List<string> BaseScreens = new List<string>();
		public List<string> AuxiliarScreens = new List<string>();
		
		public SceneDefinition(string name) {

			this.Name = name;
		}
		
		/// <summary>
		/// Copies both lists element by element. A Scene built from a template can then change its
		/// own lists without touching the registered definition.
		/// </summary>
		public SceneDefinition(SceneDefinition sceneDefinition) {

			Name = sceneDefinition.Name;
			foreach(string baseScreenName in sceneDefinition.BaseScreens) {

				BaseScreens.Add(baseScreenName);
			}
			foreach(string auxiliarScreenName in sceneDefinition.AuxiliarScreens) {

				AuxiliarScreens.Add(auxiliarScreenName);
			}
		}
	}
	
	/// <summary>
	/// A live scene on the stack: its instantiated screens, its overlay stack, and the data kept in
	/// step with that stack.
	/// </summary>
	private class Scene {

		public string Name;
		public SceneDefinition SceneDefinition;
		public List<GameObject> BaseScreens = new List<GameObject>();
		public List<GameObject> AuxiliarScreens = new List<GameObject>();
		/// <summary>
		/// The overlay stack, topmost last. Overlays are destroyed one at a time through
		/// RemoveTopmostOverlay and never by DestroyAllGameObjects.
		/// </summary>
		public List<GameObject> Overlays = new List<GameObject>();
		/// <summary>
		/// Local z distance for the next overlay, used negated. It grows by DEPTH_LEVEL_DELTA for
		/// each added overlay and shrinks by it for each removed one.
		/// </summary>
		public float CurrentDepthLevel = 1.0f;
		/// <summary>
		/// Every AddOverlayToBaseScreen call appends its parentBaseScreen argument here. The
		/// reparenting itself uses the top base screen, not these names.
		/// </summary>
		public List<string> AddedOverlaysParentBaseScreen = new List<string>();
		/// <summary>
		/// One entry is appended per added overlay. RemoveTopmostOverlay and ReactivateTopScene
		/// read the last entry to decide whether the default camera takes input again.
		/// </summary>
		public List<bool> PreventBaseScreenFromCapturingInputFlags = new List<bool>();
		/// <summary>
		/// GameObjects in this set stay inactive and get no OnReactivate when the scene or the
		/// topmost overlay is reactivated.
		/// </summary>
		public HashSet<GameObject> InactiveGameObjects = new HashSet<GameObject>();
		
		public Scene(string name, SceneDefinition sceneDefinition) {

			this.Name = name;
			this.SceneDefinition = new SceneDefinition(sceneDefinition);
		}

		/// <summary>
		/// Uses DestroyImmediate, so the objects are gone before the call returns rather than at
		/// the end of the frame. A GameObject.Find later in the same frame cannot return them.
		/// </summary>
		public void DestroyAllGameObjects() {
			
			foreach(GameObject gameObject in this.BaseScreens) {
				
				UnityEngine.Object.DestroyImmediate(gameObject);
			}
			
			foreach(GameObject gameObject in this.AuxiliarScreens) {
				
				UnityEngine.Object.DestroyImmediate(gameObject);
			}
			//NOTE: Will destroy Overlays when executing RemoveTopMostOverlay() during PopScene.
		}
	}
	
	/// <summary>
	/// Validates the references, registers the seven scene definitions, fills the widescreen set
	/// and pushes the serial key validation scene. A null transform or camera stops it early, so no
	/// scene is pushed.
	/// </summary>
	private void Start() {

		Debug.Log("SceneOrchestrator Start called at: " + Time.realtimeSinceStartup);
		float startTure = Time.realtimeSinceStartup;

		if(m_BaseUIParentTransform == null) {
			
			Debug.LogError("Base UI parent transform is null!");
			return;
		}
		if(m_OverlayUIParentTransform == null) {
			
			Debug.LogError("Overlay UI parent transform is null!");
			return;
		}
		if(m_DefaultCamera == null) {
			
			Debug.LogError("Default camera is null!");
			return;
		}
		else {

			// Cached once here. Later code uses these references without a null check, so each
			// camera object needs a UICamera component.
			m_DefaultCameraScriptRef = m_DefaultCamera.GetComponent<UICamera>();
		}
		if(m_OverlaysUICamera == null) {
			
			Debug.LogError("Overlays UI camera is null!");
			return;
		}
		else {
			
			m_OverlaysUICameraScriptRef = m_OverlaysUICamera.GetComponent<UICamera>();
		}

		// Dictionary.Add throws ArgumentException on a repeated key, so every definition's name
		// has to be unique.
		SceneDefinition serialKeyValidationScene = new SceneDefinition(SERIAL_KEY_VALIDATION_SCENE_NAME);
		{

			serialKeyValidationScene.BaseScreens.Add(SerialKeyValidationBaseScreenPrefab);
			_scenesDefinitions.Add(serialKeyValidationScene.Name, serialKeyValidationScene);
		}
		SceneDefinition introScene = new SceneDefinition(INTRO_SCENE_NAME);
		{

			introScene.BaseScreens.Add(IntroBaseScreenPrefab);
			_scenesDefinitions.Add(introScene.Name, introScene);
		}
		SceneDefinition loadingScreenScene = new SceneDefinition(LOADING_SCREEN_SCENE_NAME);
		{
			
			loadingScreenScene.BaseScreens.Add(LoadingScreenBaseScreenPrefab);
			_scenesDefinitions.Add(loadingScreenScene.Name, loadingScreenScene);
		}
		SceneDefinition mainMenuScene = new SceneDefinition(MAIN_MANU_SCENE_NAME);
		{

			mainMenuScene.BaseScreens.Add(MainMenuBaseScreenPrefab);
			_scenesDefinitions.Add(mainMenuScene.Name, mainMenuScene);
		}
		SceneDefinition worldMapScene = new SceneDefinition(WORLD_MAP_SCENE_NAME);
		{
			
			worldMapScene.BaseScreens.Add(WorldMapBaseScreenPrefab);
			_scenesDefinitions.Add(worldMapScene.Name, worldMapScene);
		}
		SceneDefinition missionSimScene = new SceneDefinition(MISSION_SIM_SCENE_NAME);
		{

			missionSimScene.BaseScreens.Add(MissionSimBaseScreenPrefab);
			_scenesDefinitions.Add(missionSimScene.Name, missionSimScene);
		}
		SceneDefinition inGameScreenScene = new SceneDefinition(INGAME_SCREEN_SCENE_NAME);
		{
			
			inGameScreenScene.BaseScreens.Add(InGameScreenBaseScreenPrefab);
			_scenesDefinitions.Add(inGameScreenScene.Name, inGameScreenScene);
		}

		// Runs before the first push because RetrieveBaseScreenOrOverlayGameObject consults this
		// set for every prefab it loads.
		InitializeBaseScreensAndOverlaysForWidescreen();

		Debug.Log("Pushing SCENE SERIAL KEY VALIDATION at: " + Time.realtimeSinceStartup);
		// StartCoroutine runs a coroutine synchronously up to its first yield, and PushSceneInner
		// does all its work before that point. The serial key scene therefore exists by the time
		// the next log line measures the loading time.
		PushSceneSerialKeyValidation();

		Debug.Log("Scene orchestrator loading time: " + (Time.realtimeSinceStartup - startTure));
	}

	/// <summary>
	/// Lists every path that has a 16:9 prefab variant. Overlays are included too, so
	/// AddOverlayToBaseScreen picks variants the same way scene screens do.
	/// </summary>
	private void InitializeBaseScreensAndOverlaysForWidescreen() {

		// Base Screens:
		_baseScreensAndOverlaysForWidescreen.Add(IntroBaseScreenPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(MainMenuBaseScreenPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(InGameScreenBaseScreenPrefab);

		// Overlays:
		// World Map:
		_baseScreensAndOverlaysForWidescreen.Add(ETInterseasonOverlayPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(ManagePersonnelMainOverlayPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(WorldMapBaseScreenPrefab);
		// Initialize and Manage Flight Programs:
		_baseScreensAndOverlaysForWidescreen.Add(HQSolarSystemOverlayPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(HQPgmCtgsOverlayPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(HQPgmsOverlayPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(HQMsnCnfgsOverlayPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(HQRDMsnCmpsOverlayPrefab);
		// Mission Control:
		_baseScreensAndOverlaysForWidescreen.Add(VABMsnCmpsOverlayPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(VABAssignmentsBaseOverlayPrefab);
		// Run Mission:
		_baseScreensAndOverlaysForWidescreen.Add(ETRDResultsOverlayPrefab);
		_baseScreensAndOverlaysForWidescreen.Add(MissionSimBaseScreenPrefab);
		// PAO:
		_baseScreensAndOverlaysForWidescreen.Add(PAOMainOverlayPrefab);
		// Common:
		_baseScreensAndOverlaysForWidescreen.Add(MsnCnfgInfoOverlayPrefab);
	}
	
	/// <summary>
	/// Only toggles the GameObject; the tween's current alpha is left as it is.
	/// </summary>
	public void SetBlackScreenOverlayActiveFlag(bool active) {
		
		m_BlackScreenOverlay.SetActive(active);
	}
	
	/// <summary>
	/// Blocks input on both cameras and on the input manager, shows the black overlay, plays its
	/// alpha tween forward, and polls every 0.05 s until tweenFactor reaches 1. After one more 0.05
	/// s it removes the requested number of overlays while the screen is black. Callers yield on
	/// this coroutine so that their scene work happens only once the screen is fully covered.
	/// </summary>
	private IEnumerator PerformFadeOutEffect(int numberOfOverlaysToRemoveFirst) {

		// Chained assignment: all three become false in one statement.
		m_DefaultCameraScriptRef.useMouse = m_OverlaysUICameraScriptRef.useMouse = _generalInputManager.EnableInput = false;
		SetBlackScreenOverlayActiveFlag(true);
		m_BlackScreenOverlay.GetComponent<TweenAlpha>().Play(true);
		// There is no time limit; the loop exits only once the tween reports a factor of at least
		// 1.
		while(m_BlackScreenOverlay.GetComponent<TweenAlpha>().tweenFactor < 1.0f) {
			
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(0.05f);
		// Each RemoveTopmostOverlay call also reactivates the overlay below. With a count of 2,
		// the top two overlays go and the third from the top becomes topmost and active.
		for(int overlayCounter = 0; overlayCounter < numberOfOverlaysToRemoveFirst; overlayCounter++) {
			
			RemoveTopmostOverlay();
		}
	}
	
	/// <summary>
	/// Plays the same tween in reverse. It does not restore input itself; that happens in
	/// FadeEffectFinished.
	/// </summary>
	public void PerformFadeInEffect() {
		
		TweenAlpha component = m_BlackScreenOverlay.GetComponent<TweenAlpha>();
		component.Play(false);
	}
	
	/// <summary>
	/// Fades out, removes the given number of overlays behind the black screen, then fades back in,
	/// without any scene change.
	/// </summary>
	public void PerformFadeOutAndFadeInEffect(int numberOfOverlaysToRemoveFirst) {
		
		StartCoroutine(PerformFadeOutAndFadeInEffectInner(numberOfOverlaysToRemoveFirst));
	}
	
	private IEnumerator PerformFadeOutAndFadeInEffectInner(int numberOfOverlaysToRemoveFirst) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		PerformFadeInEffect();
	}
	
	public void FadeEffectFinished() {
		
		_fadeEffectFinishedCounter++;
		if(_fadeEffectFinishedCounter % 2 == 0) {
			
			m_DefaultCameraScriptRef.useMouse = m_OverlaysUICameraScriptRef.useMouse = _generalInputManager.EnableInput = true;
		}
	}
	
	/// <summary>
	/// Starts PushSceneInner as a coroutine. The push is skipped if a scene push or pop is already
	/// in progress.
	/// </summary>
	public void PushScene(string sceneName, string textScriptContainerName, string textScriptFileName) {
		
		StartCoroutine(PushSceneInner(sceneName, textScriptContainerName, textScriptFileName));
	}
	
	/// <summary>
	/// Deactivates the current top scene, creates a Scene from the named definition, instantiates
	/// its screens, and hands input to the default camera only. An unknown name logs an error after
	/// the old top scene has already been deactivated, and nothing is pushed.
	/// </summary>
	private IEnumerator PushSceneInner(string sceneName, string textScriptContainerName, string textScriptFileName) {

		if(_pushingOrChangingScene == false) {

			_pushingOrChangingScene = true;
			// Deactivating first also hides the lower scenes' base screens from GameObject.Find.
			// FindParentBaseScreenForCurrentOverlay depends on that to reach the new scene's base
			// screen when stacked scenes use the same base screen prefab.
			if(_scenes.Count > 0) {
				
				DeactivateTopScene();
			}
			SceneDefinition sceneDefinition;
			if(_scenesDefinitions.TryGetValue(sceneName, out sceneDefinition) == false) {
				
				Debug.LogError("Scene " + sceneName + " not found!");
			}
			else {
			
				// The scene goes onto the stack before its screens are built, because
				// AddAllBaseAndAuxiliarScreens reads the top of the stack.
				Scene scene = new Scene(sceneName, sceneDefinition);
				_scenes.Add(scene);
				AddAllBaseAndAuxiliarScreens(sceneName, textScriptContainerName, textScriptFileName);
				// A newly pushed scene has no overlays, so only the base screen camera takes
				// input.
				m_DefaultCameraScriptRef.enabled = true;
				m_OverlaysUICameraScriptRef.enabled = false;
			}
			_pushingOrChangingScene = false;
		}
		// The single yield at the end makes callers that yield on this coroutine resume on the
		// next frame.
		yield return null;
	}
	
	/// <summary>
	/// Both flags default to true: the scene below is reactivated, and the removal is hidden behind
	/// a fade.
	/// </summary>
	public void PopScene(bool mustReactivateTopScene = true, bool playFadeEffect = true) {
		
		StartCoroutine(PopSceneInner(mustReactivateTopScene, playFadeEffect));
	}
	
	/// <summary>
	/// Empties the top scene's overlay stack, destroys its screens, removes it from the stack, and
	/// optionally reactivates the scene beneath. With an empty stack it logs an error and ends
	/// after one frame. If a push or pop is already in progress, it does nothing.
	/// </summary>
	private IEnumerator PopSceneInner(bool mustReactivateTopScene = true, bool playFadeEffect = true) {
		
		if(_pushingOrChangingScene == false) {

			if(_scenes.Count <= 0) {
				
				Debug.LogError("Scene count is equal or lower than zero.");
				yield return null;
				yield break;
			}

			_pushingOrChangingScene = true;

			// The guard is set before this yield, so a push or pop requested during the fade is
			// dropped.
			if(playFadeEffect) {

				yield return StartCoroutine(PerformFadeOutEffect(0));
			}

			Scene currentScene = _scenes[_scenes.Count - 1];
			// Each RemoveTopmostOverlay call also reactivates the next overlay down, which the
			// following pass then destroys.
			while(currentScene.Overlays.Count > 0) {
				
				RemoveTopmostOverlay(false);
			}
			// The overlays are already gone at this point, so only base and auxiliary screens
			// remain to be destroyed.
			_scenes[_scenes.Count - 1].DestroyAllGameObjects();
			_scenes.RemoveAt(_scenes.Count - 1);
			// ChangeSceneInner passes false here, so the scene underneath stays inactive while the
			// new scene is pushed over it.
			if(mustReactivateTopScene && _scenes.Count > 0) {
				
				ReactivateTopScene();
			}

			// The guard is cleared once the fade in has started, not when it ends.
			if(playFadeEffect) {
				
				PerformFadeInEffect();
			}
			_pushingOrChangingScene = false;
		}
	}
	
	/// <summary>
	/// Returns the base screen at the given index in the top scene, or logs an error and returns
	/// null when no scene exists. The index is not checked. Every scene defined in Start has
	/// exactly one base screen, so only 0 is valid and any other value throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public GameObject GetTopSceneBaseScreen(int baseScreenIndex) {
		
		if(_scenes.Count <= 0) {
			
			Debug.LogError("Scene count is equal or lower than zero.");
			return null;
		}
		
		return _scenes[_scenes.Count - 1].BaseScreens[baseScreenIndex];
	}
	
	/// <summary>
	/// Replaces the top scene: it pops it without reactivating the scene below and without a fade,
	/// then pushes the named scene.
	/// </summary>
	public void ChangeScene(string sceneName, string textScriptContainerName, string textScriptFileName) {

		StartCoroutine(ChangeSceneInner(sceneName, textScriptContainerName, textScriptFileName));
	}
	
	private IEnumerator ChangeSceneInner(string sceneName, string textScriptContainerName, string textScriptFileName) {

		// Without a fade, PopSceneInner has no yield between taking and releasing the guard. The
		// pop therefore finishes within this frame, and the push below does not find the guard
		// set.
		yield return StartCoroutine(PopSceneInner(false, false));
		yield return StartCoroutine(PushSceneInner(sceneName, textScriptContainerName, textScriptFileName));
	}
	
	/// <summary>
	/// Adds an overlay on top of the top scene's stack. The previous topmost overlay is optionally
	/// shifted off-screen and deactivated, then reparented under the top base screen on layer 10,
	/// or on layer 0 when currentTopOverlayCanReceiveInput is true. The new instance goes under
	/// m_OverlayUIParentTransform at the prefab's x and y and at the current depth, and the
	/// overlays camera is enabled. A pushed scene is required. If the prefab fails to load, the
	/// retrieve step returns null and the rename line throws NullReferenceException.
	/// </summary>
	public GameObject AddOverlayToBaseScreen(string overlayName, string parentBaseScreen, bool deactivateCurrentOverlay, string textScriptContainerName, string textScriptFileName,
		                                     bool preventBaseScreenFromCapturingInput = false, bool currentTopOverlayCanReceiveInput = false) {
		
		if(deactivateCurrentOverlay) {

			DeactivateTopmostOverlay();
		}
		MoveCurrentOverlayToDefaultCamera(currentTopOverlayCanReceiveInput);

		Scene topScene = _scenes[_scenes.Count - 1];
		// OnDeactivatePostCameraMove runs only after the reparenting, so the overlay already has
		// its new parent and layer when it is called.
		if(deactivateCurrentOverlay && topScene.Overlays.Count > 0) {
			
			GameObject currentOverlay = topScene.Overlays[topScene.Overlays.Count - 1];
			currentOverlay.GetComponent<UIScreenOrOverlay>().OnDeactivatePostCameraMove();
		}
		
		// The top base screen's tweeners play forward on every add. RemoveTopmostOverlay plays
		// them back only once the last overlay is gone.
		GameObject topBaseScreen = topScene.BaseScreens[topScene.BaseScreens.Count - 1];
		topBaseScreen.GetComponent<UIScreenOrOverlay>().PlayUITweenersOnOverlayAddRemove(true);
		
		// The name is only recorded. The parent transform used below is
		// m_OverlayUIParentTransform, whatever this name is.
		topScene.AddedOverlaysParentBaseScreen.Add(parentBaseScreen);
		
		GameObject overlayReferenceGO;
		GameObject overlayInst = RetrieveBaseScreenOrOverlayGameObject(overlayName, out overlayReferenceGO);
		// Renaming to the path string replaces Unity's "(Clone)" name, and the path is what
		// IsMessagePopupOverlayBeingDisplayed tests.
		overlayInst.name = overlayName;
		overlayInst.transform.parent = m_OverlayUIParentTransform;
		// Keeps the prefab's x and y but replaces z with the negated depth, for example -31 when
		// one overlay is already open.
		overlayInst.transform.localPosition = new Vector3(overlayReferenceGO.transform.localPosition.x, overlayReferenceGO.transform.localPosition.y,
		                                                  -topScene.CurrentDepthLevel);
		overlayInst.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		topScene.Overlays.Add(overlayInst);
		
		topScene.CurrentDepthLevel += DEPTH_LEVEL_DELTA;
		
		// The new overlay's flag decides base screen input immediately. It is also stored so that
		// RemoveTopmostOverlay and ReactivateTopScene can restore it later.
		m_DefaultCameraScriptRef.enabled = !preventBaseScreenFromCapturingInput;
		topScene.PreventBaseScreenFromCapturingInputFlags.Add(preventBaseScreenFromCapturingInput);
		m_OverlaysUICameraScriptRef.enabled = true;
		
		// Text scripts are bound last, once the overlay is in place. Callers then call SetValues
		// and Initialize on the returned object.
		SetScriptContainerAndFileName(overlayInst, textScriptContainerName, textScriptFileName);
		
		return overlayInst;
	}

	/// <summary>
	/// Passes the container and file name to the instance's UIComponentsTextScriptsManager, which
	/// reads them from the application data path. The checks compare against string.Empty, so an
	/// empty argument is logged and skipped, while a null argument passes the check and reaches the
	/// manager call.
	/// </summary>
	private void SetScriptContainerAndFileName(GameObject UIElementsInst, string TextScriptContainerName, string TextScriptFileName) {
		
		if(TextScriptContainerName != string.Empty && TextScriptFileName != string.Empty) {

			UIComponentsTextScriptsManager textScriptReferences = UIElementsInst.GetComponent<UIComponentsTextScriptsManager>();
			if(textScriptReferences == null) {
				
				Debug.LogError("Attempting to set: (" + TextScriptContainerName + ", " + TextScriptFileName + "). UIComponentsTextScriptsManager script is null!");
				return;
			}
			textScriptReferences.SetScriptContainerAndFileName(TextScriptContainerName, TextScriptFileName, ScriptsManager.ScriptLocationType.ApplicationDataPathFolder);
		}
		else if(TextScriptContainerName == string.Empty) {
			
			Debug.LogError("TextScriptContainerName is null!");
		}
		else {
			
			Debug.LogError("TextScripFileName is null!");
		}
	}
	
	/// <summary>
	/// Called before a new overlay is added. It moves the current topmost overlay from the overlay
	/// parent to the top base screen, keeps its local position, resets its scale, and puts its
	/// whole hierarchy on layer 10 or layer 0. With no overlays it does nothing.
	/// </summary>
	private void MoveCurrentOverlayToDefaultCamera(bool currentTopOverlayCanReceiveInput) {
		
		Scene topScene = _scenes[_scenes.Count - 1];
		if(topScene.Overlays.Count <= 0) {
			
			return;
		}
		
		GameObject parentBaseScreen = FindParentBaseScreenForCurrentOverlay(topScene);
		GameObject currentTopOverlayToReparent = topScene.Overlays[topScene.Overlays.Count - 1];

		if(!currentTopOverlayCanReceiveInput) {

			MoveToLayer(currentTopOverlayToReparent.transform, 10);
		}
		else {

			MoveToLayer(currentTopOverlayToReparent.transform, 0);
		}

		// The local position is saved before reparenting and written back afterwards. Assigning
		// Transform.parent keeps the world position, which would otherwise change the local one.
		Vector3 position = currentTopOverlayToReparent.transform.localPosition;
		currentTopOverlayToReparent.transform.parent = parentBaseScreen.transform;
		currentTopOverlayToReparent.transform.localPosition = new Vector3(position.x, position.y, position.z);
		currentTopOverlayToReparent.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	
	/// <summary>
	/// Finds the top base screen by name with GameObject.Find, which only returns active objects. A
	/// failed lookup logs an error and returns null, and the reparenting in
	/// MoveCurrentOverlayToDefaultCamera then throws.
	/// </summary>
	private GameObject FindParentBaseScreenForCurrentOverlay(Scene currentScene) {
		
		GameObject parentBaseScreenInst = null;
		string parentBaseScreenName = currentScene.BaseScreens[currentScene.BaseScreens.Count - 1].name;
		parentBaseScreenInst = GameObject.Find(parentBaseScreenName);
		if(!parentBaseScreenInst) {
			
			Debug.LogError("Parent base screen " + parentBaseScreenName + " not found!");
		}
		
		return parentBaseScreenInst;
	}
	
	/// <summary>
	/// True when the topmost overlay's name contains "MessagePopup". Overlays are named with their
	/// prefab path, so this matches the common popup prefabs. Throws if no scene has been pushed.
	/// </summary>
	public bool IsMessagePopupOverlayBeingDisplayed() {
		
		Scene topScene = _scenes[_scenes.Count - 1];
		if(topScene.Overlays.Count > 0) {
			
			GameObject topOverlay = topScene.Overlays[topScene.Overlays.Count - 1];
			return topOverlay.name.Contains("MessagePopup");
		}
		else {
			
			return false;
		}
	}
	
	/// <summary>
	/// Only the top scene's overlays count.
	/// </summary>
	public bool IsOverlayBeingDisplayed() {
		
		Scene topScene = _scenes[_scenes.Count - 1];
		return topScene.Overlays.Count > 0;
	}

	/// <summary>
	/// Compares with &gt;=, so an argument of 0 always gives true, and 2 asks whether at least two
	/// overlays are stacked.
	/// </summary>
	public bool AreOverlaysBeingDisplayed(int minNumOverlays) {
		
		Scene topScene = _scenes[_scenes.Count - 1];
		return topScene.Overlays.Count >= minNumOverlays;
	}
	
	/// <summary>
	/// Destroys the topmost overlay and makes the one below topmost again. It sets that overlay's x
	/// back to 0, calls OnReactivate unless the overlay is in InactiveGameObjects, moves it back
	/// under the overlay parent on layer 9, and then calls OnReactivatePostCameraMove with the
	/// given flag. The top base screen's panels are refreshed every time. Throws if the top scene
	/// has no overlays.
	/// </summary>
	public void RemoveTopmostOverlay(bool refreshScreenDoNotResetScrollbars = false) {
		
		Scene currentScene = _scenes[_scenes.Count - 1];
		UnityEngine.Object.DestroyImmediate(currentScene.Overlays[currentScene.Overlays.Count - 1]);
		currentScene.Overlays.RemoveAt(currentScene.Overlays.Count - 1);
		
		currentScene.CurrentDepthLevel -= DEPTH_LEVEL_DELTA;
		
		// With overlays left, the newest stored flag is dropped and the one now last decides
		// whether the base screen takes input. The overlays camera stays enabled.
		if(currentScene.Overlays.Count >= 1) {
			
			currentScene.PreventBaseScreenFromCapturingInputFlags.RemoveAt(currentScene.PreventBaseScreenFromCapturingInputFlags.Count - 1);
			bool preventBaseScreenFromCapturingInput = currentScene.PreventBaseScreenFromCapturingInputFlags[currentScene.PreventBaseScreenFromCapturingInputFlags.Count - 1];
			m_DefaultCameraScriptRef.enabled = !preventBaseScreenFromCapturingInput;
		}
		else {
			
			// No overlays remain, so input returns to the base screen camera only.
			m_DefaultCameraScriptRef.enabled = true;
			m_OverlaysUICameraScriptRef.enabled = false;
		}
		
		// OnReactivate runs while the overlay is still parented under the base screen, and
		// OnReactivatePostCameraMove runs after the move back under the overlay parent.
		ReactivateTopmostOverlay();
		
		MoveNewTopmostOverlayToUIOverlaysCamera();


		if(currentScene.Overlays.Count > 0) {
			
			GameObject currentOverlay = currentScene.Overlays[currentScene.Overlays.Count - 1];
			currentOverlay.GetComponent<UIScreenOrOverlay>().OnReactivatePostCameraMove(refreshScreenDoNotResetScrollbars);
		}
		
		// Refreshes the panels of the top base screen of the scene that owned the removed overlay,
		// passing true.
		UIScreenOrOverlay topBaseScreen = currentScene.BaseScreens[currentScene.BaseScreens.Count - 1].GetComponent<UIScreenOrOverlay>();
		if(topBaseScreen != null) {

			topBaseScreen.RefreshUIPanels(true);
		}

		// The base screen's add/remove tweeners are played back only when the stack becomes empty.
		if(currentScene.Overlays.Count == 0) {
			
			topBaseScreen.PlayUITweenersOnOverlayAddRemove(false);
		}
	}
	
	/// <summary>
	/// Reparents the new topmost overlay under m_OverlayUIParentTransform and sets its hierarchy to
	/// layer 9. With no overlays it hands input back to the default camera instead.
	/// </summary>
	private void MoveNewTopmostOverlayToUIOverlaysCamera() {
		
		Scene topScene = _scenes[_scenes.Count - 1];
		if(topScene.Overlays.Count <= 0) {
			
			m_DefaultCameraScriptRef.enabled = true;
			m_OverlaysUICameraScriptRef.enabled = false;
			return;
		}

		// The position is copied before the parent change and assigned again afterwards, so the
		// local position survives the reparenting.
		Vector3 position = new Vector3(topScene.Overlays[topScene.Overlays.Count - 1].transform.localPosition.x, topScene.Overlays[topScene.Overlays.Count - 1].transform.localPosition.y,
		                               topScene.Overlays[topScene.Overlays.Count - 1].transform.localPosition.z);
		topScene.Overlays[topScene.Overlays.Count - 1].transform.parent = m_OverlayUIParentTransform;
		topScene.Overlays[topScene.Overlays.Count - 1].transform.localPosition = new Vector3(position.x, position.y, position.z);
		MoveToLayer(topScene.Overlays[topScene.Overlays.Count - 1].transform, 9);
	}
	
	/// <summary>
	/// Instantiates the top scene's screens. Base screens go under m_BaseUIParentTransform and get
	/// text scripts; auxiliary screens get no parent and no text scripts.
	/// </summary>
	private void AddAllBaseAndAuxiliarScreens(string ScreenName, string TextScriptContainerName, string TextScriptFileName) {
		
		Scene topScene = _scenes[_scenes.Count - 1];
		
		LoopAndInstantiateScreens(topScene.SceneDefinition.BaseScreens, topScene.BaseScreens, m_BaseUIParentTransform, TextScriptContainerName,
		                          TextScriptFileName);
		LoopAndInstantiateScreens(topScene.SceneDefinition.AuxiliarScreens, topScene.AuxiliarScreens, null, TextScriptContainerName,
		                          TextScriptFileName);
	}
	
	/// <summary>
	/// Loads and instantiates each path in order, renames each instance to its prefab's name, calls
	/// its UIScreenOrOverlay Initialize, and appends it to the scene's list. If a prefab fails to
	/// load, the rename line throws because the out reference is null.
	/// </summary>
	private void LoopAndInstantiateScreens(List<string> screenDefinitions, List<GameObject> screenReferences, Transform parentTransform, string textScriptContainerName,
	                                       string textScriptFileName) {
		
		foreach(string screenDefinition in screenDefinitions) {
			
			GameObject reference;
			GameObject UIElementsInst = RetrieveBaseScreenOrOverlayGameObject(screenDefinition, out reference);
			// Uses the prefab's name, not the path. A base screen loaded with the "-16.9" suffix
			// is therefore named after the widescreen prefab, and GameObject.Find later looks it
			// up by this name.
			UIElementsInst.name = reference.name;
			// Only screens with a parent get a reset transform and text scripts. Auxiliary
			// screens, which are passed a null parent, keep the prefab's transform.
			if(parentTransform != null) {
				
				UIElementsInst.transform.parent = parentTransform;
				UIElementsInst.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				UIElementsInst.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
				SetScriptContainerAndFileName(UIElementsInst, textScriptContainerName, textScriptFileName);
			}
			
			UIElementsInst.GetComponent<UIScreenOrOverlay>().Initialize();
			
			screenReferences.Add(UIElementsInst);
		}
	}

	/// <summary>
	/// Builds "Prefabs/" + path + suffix, loads it with Resources.Load, and returns a fresh
	/// instance. On 16:9 the Intro base screen loads Prefabs/BaseScreens/IntroBaseScreen-16.9; on
	/// 4:3 it loads Prefabs/BaseScreens/IntroBaseScreen. A failed load logs the full path and
	/// returns null, and the out reference is also null.
	/// </summary>
	private GameObject RetrieveBaseScreenOrOverlayGameObject(string baseScreenOrOverlayName, out GameObject overlayReferenceGO) {

		string prefabPath = "Prefabs/" + baseScreenOrOverlayName + GetBaseScreenOrOverlayGameObjectSuffix(baseScreenOrOverlayName);
		overlayReferenceGO = (GameObject)Resources.Load(prefabPath);
		if(overlayReferenceGO == null) {
			
			Debug.LogError("Cannot find resource " + prefabPath);
			return null;
		}

		return Instantiate(overlayReferenceGO) as GameObject;
	}

	/// <summary>
	/// Returns "-16.9" only when the width-to-height ratio is within 0.01 of 1.77 and the exact
	/// path is in the widescreen set. 1920x1080 gives 1.7778, a difference of 0.0078, so the suffix
	/// is added. 1366x768 gives 1.7786, a difference of 0.0086, also added. 1920x1200 gives 1.6, so
	/// there is no suffix.
	/// </summary>
	private string GetBaseScreenOrOverlayGameObjectSuffix(string baseScreenOrOverlayName) {
	
		string suffix = string.Empty;
		float screenRatio = (float)Screen.width / (float)Screen.height;
		if(Mathf.Abs(screenRatio - 1.77f) < 0.01f && _baseScreensAndOverlaysForWidescreen.Contains(baseScreenOrOverlayName)) {

			suffix += "-16.9";
		}
		return suffix;
	}
	
	/// <summary>
	/// Returns "16.9" for ratios within 0.01 of 1.77 and "4.3" for ratios within 0.01 of 1.33;
	/// 1024x768 gives 1.3333, a difference of 0.0033. Anything else, for example 1280x1024 at 1.25,
	/// gives an empty string. Unlike the other suffix method, this one has no leading dash and
	/// ignores the widescreen set.
	/// </summary>
	public string GetSuffixBasedOnCurrentScreenResolution() {
		
		string suffix = string.Empty;
		float screenRatio = (float)Screen.width / (float)Screen.height;
		if(Mathf.Abs(screenRatio - 1.77f) < 0.01f) {
			
			suffix += "16.9";
		}
		else if(Mathf.Abs(screenRatio - 1.33f) < 0.01f) {
			
			suffix += "4.3";
		}
		return suffix;
	}
	
	/// <summary>
	/// Hides the topmost overlay by moving it to local x = 5000 rather than deactivating the
	/// GameObject, then calls its OnDeactivate. Does nothing when there are no overlays.
	/// </summary>
	private void DeactivateTopmostOverlay() {
		
		Scene currentScene = _scenes[_scenes.Count - 1];
		if(currentScene.Overlays.Count > 0) {
			
			GameObject currentTopOverlay = currentScene.Overlays[currentScene.Overlays.Count - 1];
			Vector3 position = currentTopOverlay.transform.localPosition;
			currentTopOverlay.transform.localPosition = new Vector3(5000.0f, position.y, position.z);
			
			currentTopOverlay.GetComponent<UIScreenOrOverlay>().OnDeactivate();
		}
	}
	
	/// <summary>
	/// Counterpart of DeactivateTopmostOverlay: it sets x to 0, not to the prefab's original x, and
	/// calls OnReactivate. Skipped when there are no overlays or when the topmost overlay is in
	/// InactiveGameObjects.
	/// </summary>
	private void ReactivateTopmostOverlay() {
		
		Scene currentScene = _scenes[_scenes.Count - 1];
		if(currentScene.Overlays.Count > 0 && !currentScene.InactiveGameObjects.Contains(currentScene.Overlays[currentScene.Overlays.Count - 1])) {
			
			GameObject currentTopOverlay = currentScene.Overlays[currentScene.Overlays.Count - 1];
			Vector3 position = currentTopOverlay.transform.localPosition;
			currentTopOverlay.transform.localPosition = new Vector3(0.0f, position.y, position.z);
			
			currentTopOverlay.GetComponent<UIScreenOrOverlay>().OnReactivate();
		}
	}
	
	/// <summary>
	/// Deactivates every screen and overlay GameObject of the top scene but leaves the scene on the
	/// stack. Used when another scene is pushed over it.
	/// </summary>
	private void DeactivateTopScene() {
		
		Scene currentScene = _scenes[_scenes.Count - 1];
		DeactivateScreensGameObjectsListRecursively(currentScene.AuxiliarScreens);
		DeactivateScreensGameObjectsListRecursively(currentScene.BaseScreens);
		DeactivateScreensGameObjectsListRecursively(currentScene.Overlays);
	}
	
	/// <summary>
	/// Reactivates the new top scene after a pop. Camera input is restored from the scene's last
	/// stored flag, or given back to the base screen when the scene has no overlays.
	/// </summary>
	private void ReactivateTopScene() {
		
		Scene currentScene = _scenes[_scenes.Count - 1];
		ReactivateScreensGameObjectsListRecursively(currentScene.AuxiliarScreens, currentScene.InactiveGameObjects);
		ReactivateScreensGameObjectsListRecursively(currentScene.BaseScreens, currentScene.InactiveGameObjects);
		ReactivateScreensGameObjectsListRecursively(currentScene.Overlays, currentScene.InactiveGameObjects);
		// SetActive does not undo the x shift or the reparenting done when overlays were covered,
		// so covered overlays stay where they were.
		if(currentScene.Overlays.Count >= 1) {
			
			bool preventBaseScreenFromCapturingInput = currentScene.PreventBaseScreenFromCapturingInputFlags[currentScene.PreventBaseScreenFromCapturingInputFlags.Count - 1];
			m_DefaultCameraScriptRef.enabled = !preventBaseScreenFromCapturingInput;
			m_OverlaysUICameraScriptRef.enabled = true;
		}
		else {
			
			m_DefaultCameraScriptRef.enabled = true;
			m_OverlaysUICameraScriptRef.enabled = false;
		}
	}
	
	/// <summary>
	/// Calls SetActive(false) on each root object. Unity then treats the children as inactive too,
	/// so there is no explicit walk of the hierarchy.
	/// </summary>
	private void DeactivateScreensGameObjectsListRecursively(List<GameObject> GameObjects) {
		
		foreach(GameObject currentGameObj in GameObjects) {
			
			currentGameObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reactivates each object that is not in the inactive set and calls its UIScreenOrOverlay
	/// OnReactivate. Every object in the list needs that component, or the call throws.
	/// </summary>
	private void ReactivateScreensGameObjectsListRecursively(List<GameObject> GameObjects, HashSet<GameObject> InactiveGameObjects) {
		
		foreach(GameObject currentGameObj in GameObjects) {
			
			if(!InactiveGameObjects.Contains(currentGameObj)) {
				
				currentGameObj.SetActive(true);
				currentGameObj.GetComponent<UIScreenOrOverlay>().OnReactivate();
			}
		}
	}
	
	/// <summary>
	/// Sets the layer on root and, recursively, on every descendant, because a GameObject's layer
	/// does not propagate to its children.
	/// </summary>
	public void MoveToLayer(Transform root, int layer) {
		
		root.gameObject.layer = layer;
		foreach(Transform child in root) {
			
			MoveToLayer(child, layer);
		}
	}
	
	/// <summary>
	/// Called from Start as the first push onto an empty stack.
	/// </summary>
	public void PushSceneSerialKeyValidation() {
		
		StartCoroutine(PushSceneInner(SERIAL_KEY_VALIDATION_SCENE_NAME, TextScriptsUIContainer, GeneralUIStrings));
	}
	
	/// <summary>
	/// These ChangeScene wrappers replace the top scene without any fade.
	/// </summary>
	public void ChangeSceneLoadingScreen() {
		
		StartCoroutine(ChangeSceneInner(LOADING_SCREEN_SCENE_NAME, TextScriptsUIContainer, GeneralUIStrings));
	}
	
	public void ChangeSceneIntro() {
		
		StartCoroutine(ChangeSceneInner(INTRO_SCENE_NAME, TextScriptsUIContainer, GeneralUIStrings));
	}
	
	/// <summary>
	/// PushSceneInGameScreenInner exists so the composite coroutines below can yield on the push.
	/// </summary>
	public void PushSceneInGameScreen() {
		
		StartCoroutine(PushSceneInGameScreenInner());
	}
	
	private IEnumerator PushSceneInGameScreenInner() {
		
		yield return StartCoroutine(PushSceneInner(INGAME_SCREEN_SCENE_NAME, TextScriptsUIContainer, GeneralUIStrings));
	}
	
	/// <summary>
	/// Fades out and pushes the in-game screen over the current scene. It then sets the building
	/// and screen names and shows an OK popup whose button pops the in-game scene again. Finally it
	/// fades in.
	/// </summary>
	public void PushSceneInGameScreenAddMessagePopUpOKSmallOverlayToBaseScreenAndPopScene(string buildingName, string screenName, string popUpTitle, string popUpMessage) {
		
		StartCoroutine(PushSceneInGameScreenAddMessagePopUpOKSmallOverlayToBaseScreenInnerAndPopScene(buildingName, screenName, popUpTitle, popUpMessage));
	}
	
	private IEnumerator PushSceneInGameScreenAddMessagePopUpOKSmallOverlayToBaseScreenInnerAndPopScene(string buildingName, string screenName, string popUpTitle, string popUpMessage) {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		yield return StartCoroutine(PushSceneInGameScreenInner());
		// Reads base screen 0 right after the push. The push has already completed because
		// PushSceneInner does not yield before building the scene.
		InGameBaseScreen inGameBaseScreenScript = GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		inGameBaseScreenScript.SetValues(buildingName, screenName, true, true, true);
		// Passes true for preventBaseScreenFromCapturingInput, so only the popup takes input until
		// it is dismissed.
		AddMessagePopUpOKSmallOverlayToBaseScreen(SceneOrchestrator.InGameScreenBaseScreenPrefab, popUpTitle, popUpMessage, OnOKButtonClickedPopScene, true);
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	/// <summary>
	/// Pops with a fade and reactivates the scene beneath, returning to where the push started.
	/// </summary>
	private void OnOKButtonClickedPopScene() {

		StartCoroutine(PopSceneInner(true, true));
	}
	
	/// <summary>
	/// Starts a new game. It fades out (removing the given overlays), initializes the world and
	/// player, loads the navigation music, pushes the world map and fades in.
	/// </summary>
	public void InitializeGamePushSceneWorldMap(AssetsProvider assetsProvider, AmbientMusicManager ambientMusicManager, Player player, GameWorld gameWorld, GameModeT.GameMode gameMode,
		                                        DifficultyLevelT difficultyLevel, GoalsManager goalsManager, MissionComponentsManager missionComponentsManager, SpaceAgencyT spaceAgency, PersonnelManager personnelManager,
	                                            ConstantsManager constantsManager, int spmRandomSeed = 0, int numberOfOverlaysToRemoveFirst = 0) {
		
		StartCoroutine(InitializeGamePushSceneWorldMapInner(assetsProvider, ambientMusicManager, player, gameWorld, gameMode, difficultyLevel, goalsManager, missionComponentsManager, spaceAgency,
		                                                    personnelManager, constantsManager, spmRandomSeed, numberOfOverlaysToRemoveFirst));
	}
	
	private IEnumerator InitializeGamePushSceneWorldMapInner(AssetsProvider assetsProvider, AmbientMusicManager ambientMusicManager, Player player, GameWorld gameWorld, GameModeT.GameMode gameMode,
	                                                         DifficultyLevelT difficultyLevel, GoalsManager goalsManager, MissionComponentsManager missionComponentsManager, SpaceAgencyT spaceAgency,
		                                                       PersonnelManager personnelManager, ConstantsManager constantsManager, int spmRandomSeed, int numberOfOverlaysToRemoveFirst) {
		
		float startTime = Time.realtimeSinceStartup;
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		
		InitializeGameWorldAndPlayer(player, gameWorld, gameMode, difficultyLevel, goalsManager, missionComponentsManager, spaceAgency, personnelManager,
		                             constantsManager, spmRandomSeed);

		Debug.Log("Initializing first season with: " + gameMode + " and " + difficultyLevel);

		// The flag is set here, before the loader starts. InitializeNavigationPlaylist clears it
		// once all clips are in, and the loop below waits on it.
		_initializingNavigationPlaylist = true;
		yield return StartCoroutine(InitializeNavigationPlaylist(assetsProvider, ambientMusicManager, spaceAgency));
		while(_initializingNavigationPlaylist) {

			yield return new WaitForSeconds(0.5f);
		}
		PushSceneWorldMap();

		float timeElapsed = Time.realtimeSinceStartup - startTime;
		Debug.Log("Time elapsed: " + timeElapsed);
		// Keeps the black screen up for at least 2 seconds. If loading took 0.5 s, it waits
		// another 1.5 s; if loading took 3 s, it fades in at once.
		if(timeElapsed < 2.0f) {

			yield return new WaitForSeconds(2.0f - timeElapsed);
		}
		PerformFadeInEffect();
	}
	
	/// <summary>
	/// Recreates the navigation category, loads each .unity3d bundle in the agency's
	/// Music/Navigation folder as an audio clip, and inserts the clip's ID into the category.
	/// Loading is sequential: each retrieval coroutine is awaited before the next one starts. The
	/// method ends only after every clip's flag is true.
	/// </summary>
	private IEnumerator InitializeNavigationPlaylist(AssetsProvider assetsProvider, AmbientMusicManager ambientMusicManager, SpaceAgencyT spaceAgency) {

		ambientMusicManager.RecreateNavigationCategory();

		// Reads the file system directly under Application.dataPath. Directory.GetFiles throws if
		// the folder named after spaceAgency.ToString() does not exist.
		string[] allFiles = System.IO.Directory.GetFiles(Application.dataPath + "/AssetBundles/Music/Navigation/" + spaceAgency.ToString());
		List<string> filteredFiles = new List<string>();
		List<string> filteredFilesAssociatedIDs = new List<string>();
		for(int i = 0; i < allFiles.Length; i ++) {

			// Skips Unity .meta files and any file without the .unity3d extension.
			if(allFiles[i].Contains(".meta") || !allFiles[i].Contains(".unity3d")) {

				continue;
			}
			// The bundle path keeps everything from the first "Music/" up to the extension. For
			// example, .../AssetBundles/Music/Navigation/<agency>/Track.unity3d becomes
			// Music/Navigation/<agency>/Track.
			string trimmedFilename = allFiles[i].Substring(allFiles[i].IndexOf("Music/"));
			trimmedFilename = trimmedFilename.Substring(0, trimmedFilename.LastIndexOf(".unity3d"));
			filteredFiles.Add(trimmedFilename);

			// The ID is the bare file name without its extension. Taking the later of '/' and '\\'
			// works with either separator style, so the same example gives Track.
			int lastIndexOfForwardSlash = allFiles[i].LastIndexOf('/');
			int lastIndexOfBackSlash = allFiles[i].LastIndexOf('\\');
			int lastIndex = lastIndexOfForwardSlash > lastIndexOfBackSlash ? lastIndexOfForwardSlash : lastIndexOfBackSlash;
			trimmedFilename = allFiles[i].Substring(lastIndex + 1);
			lastIndex = trimmedFilename.LastIndexOf(".unity3d");
			trimmedFilename = trimmedFilename.Substring(0, lastIndex);
			filteredFilesAssociatedIDs.Add(trimmedFilename);
		}

		// BoolWrapper has to be a class. Assigning Value through the list indexer would not
		// compile for a struct, and the shared reference is how each retrieval coroutine reports
		// completion back here.
		List<BoolWrapper> audioClipsRetrievedFlags = new List<BoolWrapper>();
		for(int i = 0; i < filteredFiles.Count; i ++) {
		
			audioClipsRetrievedFlags.Add(new BoolWrapper());
		}
		for(int i = 0; i < filteredFiles.Count; i ++) {
			
			audioClipsRetrievedFlags[i].Value = false;
			// Each call is yielded on, so clips load one after another in file order.
			yield return StartCoroutine(assetsProvider.RetrieveAudioClipFromAssetBundleAndInsertInAudioController(filteredFiles[i], "Navigation", filteredFilesAssociatedIDs[i],
			                                                                                                      filteredFilesAssociatedIDs[i], audioClipsRetrievedFlags[i],
			                                                                                                      ThreadPriority.Normal));
			ambientMusicManager.InsertAudioIDInNavigationCategory(filteredFilesAssociatedIDs[i]);
		}
		
		// There is no time limit. If some flag never turns true, this loop keeps polling every
		// second and the caller's loop every half second.
		while(_initializingNavigationPlaylist) {
			
			int counter = 0;
			for(; counter < audioClipsRetrievedFlags.Count; counter++) {
				
				if(!audioClipsRetrievedFlags[counter].Value) {
					
					break;
				}
			}
			// counter reaches Count only when the scan finds no false flag. With no files found at
			// all, the loop ends at once.
			if(counter == audioClipsRetrievedFlags.Count) {
				
				_initializingNavigationPlaylist = false;
			}
			else {
				
				yield return new WaitForSeconds(1.0f);
			}
		}
	}
	
	/// <summary>
	/// The world is initialized first. gameWorld.spmRandom is read for the player's first season
	/// only after Initialize has received the seed.
	/// </summary>
	public void InitializeGameWorldAndPlayer(Player player, GameWorld gameWorld, GameModeT.GameMode gameMode, DifficultyLevelT difficultyLevel, GoalsManager goalsManager,
		 	                                   MissionComponentsManager missionComponentsManager, SpaceAgencyT spaceAgency, PersonnelManager personnelManager,
	                                           ConstantsManager constantsManager, int spmRandomSeed) {

		gameWorld.Initialize(gameMode, difficultyLevel, spaceAgency, spmRandomSeed);
		player.Initialize(goalsManager, missionComponentsManager);
		player.InitializeFirstSeason(gameWorld, gameMode, difficultyLevel, spaceAgency, personnelManager, constantsManager, gameWorld.spmRandom);
	}
	
	public void PushSceneInGameScreenAndAddVABMainOverlayToBaseScreen() {
	
		StartCoroutine(PushSceneInGameScreenAndAddVABMainOverlayToBaseScreenInner());
	}
	
	/// <summary>
	/// Ignores calls while a run is in progress. Otherwise it fades out, pushes the in-game screen,
	/// adds the VAB main overlay and fades in after 0.1 s.
	/// </summary>
	private IEnumerator PushSceneInGameScreenAndAddVABMainOverlayToBaseScreenInner() {
		
		if(_executingPushSceneInGameScreenAndAddVABMainOverlayToBaseScreenInner == false) {

			_executingPushSceneInGameScreenAndAddVABMainOverlayToBaseScreenInner = true;
			yield return StartCoroutine(PerformFadeOutEffect(0));
			yield return StartCoroutine(PushSceneInGameScreenInner());
			AddVABMainOverlayToBaseScreen();
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
			_executingPushSceneInGameScreenAndAddVABMainOverlayToBaseScreenInner = false;
		}
	}
	
	public void PushSceneInGameScreenAndAddVABMsnCmpsOverlayToBaseScreen(ScheduledMissionBase scheduledMission, bool mustPopSceneWhenBackButtonIsPressed) {
		
		StartCoroutine(PushSceneInGameScreenAndAddVABMsnCmpsOverlayToBaseScreenInner(scheduledMission, mustPopSceneWhenBackButtonIsPressed));
	}
	
	private IEnumerator PushSceneInGameScreenAndAddVABMsnCmpsOverlayToBaseScreenInner(ScheduledMissionBase scheduledMission, bool mustPopSceneWhenBackButtonIsPressed) {
		
		if(_executingPushSceneInGameScreenAndAddVABMsnCmpsOverlayToBaseScreenInner == false) {

			_executingPushSceneInGameScreenAndAddVABMsnCmpsOverlayToBaseScreenInner = true;
			yield return StartCoroutine(PerformFadeOutEffect(0));
			yield return StartCoroutine(PushSceneInGameScreenInner());
			// Only the scheduled mission's IDs and season are passed on, not the mission object
			// itself.
			AddVABMsnCmpsOverlayToBaseScreen(scheduledMission.ID, scheduledMission.PgmCtgID, scheduledMission.PgmID, scheduledMission.MsnCnfgID, scheduledMission.CurrSeason,
			                                 mustPopSceneWhenBackButtonIsPressed);
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
			_executingPushSceneInGameScreenAndAddVABMsnCmpsOverlayToBaseScreenInner = false;
		}
	}
	
	public void PushSceneInGameScreenAndAddVABMissionControlAssignmentsOverlayToBaseScreen(MissionsConfigurationsManager missionsConfigurationsManager, ScheduledMissionBase scheduledMission, bool mustPopSceneWhenBackButtonIsPressed) {
		
		StartCoroutine(PushSceneInGameScreenAndAddVABMissionControlAssignmentsOverlayToBaseScreenInner(missionsConfigurationsManager, scheduledMission, mustPopSceneWhenBackButtonIsPressed));
	}
	
	/// <summary>
	/// Builds the mission-control layout path from the mission configuration and opens the
	/// two-overlay VAB assignments view for the first season over a freshly pushed in-game scene.
	/// </summary>
	private IEnumerator PushSceneInGameScreenAndAddVABMissionControlAssignmentsOverlayToBaseScreenInner(MissionsConfigurationsManager missionsConfigurationsManager, ScheduledMissionBase scheduledMission, bool mustPopSceneWhenBackButtonIsPressed) {
		
		if(_executingPushSceneInGameScreenAndAddVABMissionControlAssignmentsOverlayToBaseScreenInner == false) {

			_executingPushSceneInGameScreenAndAddVABMissionControlAssignmentsOverlayToBaseScreenInner = true;
			yield return StartCoroutine(PerformFadeOutEffect(0));
			yield return StartCoroutine(PushSceneInGameScreenInner());
			
			// false omits the "Prefabs/" prefix because RetrieveBaseScreenOrOverlayGameObject adds
			// it. On 16:9 a layout ID id gives Overlays/VAB/Assignments/VABAssign + id +
			// Overlay-16.9.
			string overlayName = GetVABAssignmentsOverlayMissionControlPath(missionsConfigurationsManager.GetMissionConfigurationMissionControlLayoutID(
																			scheduledMission.PgmCtgID, scheduledMission.PgmID, scheduledMission.MsnCnfgID),
			                                                                                        false);
			AddVABAssignmentsOverlayToBaseScreen(VABAssignmentsOverlay.AssignmentsOverlayT.MissionControlForFirstSeason, overlayName, scheduledMission.ID, scheduledMission.PgmCtgID,
			                                     scheduledMission.PgmID, scheduledMission.MsnCnfgID, scheduledMission.CurrSeason, missionsConfigurationsManager, mustPopSceneWhenBackButtonIsPressed);
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
			_executingPushSceneInGameScreenAndAddVABMissionControlAssignmentsOverlayToBaseScreenInner = false;
		}
	}
	
	public void ChangeSceneInGameScreenAndAddVABMainOverlayToBaseScreen() {
		
		StartCoroutine(ChangeSceneInGameScreenAndAddVABMainOverlayToBaseScreenInner());
	}
	
	/// <summary>
	/// Same pattern with a change instead of a push: the current top scene is destroyed rather than
	/// kept below.
	/// </summary>
	private IEnumerator ChangeSceneInGameScreenAndAddVABMainOverlayToBaseScreenInner() {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		yield return StartCoroutine(ChangeSceneInGameScreenInner());
		AddVABMainOverlayToBaseScreen();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void ChangeSceneMainMenuAndAddMainMenuOverlayToBaseScreen() {
		
		StartCoroutine(ChangeSceneMainMenuAndAddMainMenuOverlayToBaseScreenInner());
	}
	
	private IEnumerator ChangeSceneMainMenuAndAddMainMenuOverlayToBaseScreenInner() {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		// The fade out has already run here, and ChangeSceneInner pops without a fade of its own.
		yield return StartCoroutine(ChangeSceneInner(SceneOrchestrator.MAIN_MANU_SCENE_NAME, TextScriptsUIContainer, GeneralUIStrings));
		AddMainMenuOverlayToBaseScreen();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void ChangeSceneInGameScreen() {
		
		StartCoroutine(ChangeSceneInGameScreenInner());
	}
	
	/// <summary>
	/// Changes the top scene to the in-game screen with no fade of its own; callers wrap it in a
	/// fade.
	/// </summary>
	private IEnumerator ChangeSceneInGameScreenInner() {
		
		yield return StartCoroutine(ChangeSceneInner(SceneOrchestrator.INGAME_SCREEN_SCENE_NAME, TextScriptsUIContainer, GeneralUIStrings));
	}
	
	public void ChangeSceneInGameScreenAndAddETRDResultsOverlayToBaseScreen() {
		
		StartCoroutine(ChangeSceneInGameScreenAndAddETRDResultsOverlayToBaseScreenInner());
	}
	
	/// <summary>
	/// Fade out, change to the in-game screen, add the R&amp;D results overlay, then fade in after
	/// 0.1 s.
	/// </summary>
	private IEnumerator ChangeSceneInGameScreenAndAddETRDResultsOverlayToBaseScreenInner() {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		yield return StartCoroutine(ChangeSceneInGameScreenInner());
		AddETRDResultsOverlayToBaseScreen();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void ChangeSceneInGameScreenAndAddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType overlayType) {
		
		StartCoroutine(ChangeSceneInGameScreenAndAddETLaunchSchedMsnOverlayToBaseScreenInner(overlayType));
	}
	
	private IEnumerator ChangeSceneInGameScreenAndAddETLaunchSchedMsnOverlayToBaseScreenInner(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType overlayType) {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		yield return StartCoroutine(ChangeSceneInGameScreenInner());
		AddETLaunchSchedMsnOverlayToBaseScreen(overlayType);
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	/// <summary>
	/// Single-player games change to the in-game screen and open the interseason overlay. Other
	/// modes open the send-message overlay on the world map and store what UploadMPInstanceToServer
	/// needs.
	/// </summary>
	public void EndTurnAndChangeSceneInGameScreenAndAddETInterseasonOverlayToBaseScreenOrMoveBackToMPLobby(GameWorld gameWorld, PBEMManager pbemManager) {
		
		if(GameModeT.IsSinglePlayerGameMode(gameWorld.GameMode)) {

			StartCoroutine(EndTurnAndChangeSceneInGameScreenAndAddETInterseasonOverlayToBaseScreenInner());
		}
		else {

			MoveBackToMPLobby(gameWorld, pbemManager);
		}
	}
	
	/// <summary>
	/// Shows the result of a multiplayer upload over the given base screen. Error code 0 gives an
	/// OK popup that pops the scene. Any other code shows the error text with Retry and Cancel:
	/// Retry repeats the last upload, and Cancel pops the scene.
	/// </summary>
	public void MultiplayerUploadComplete(PBEMManager.NotifyResults notifyResults, PBEMManager pbemManager, string baseScreenForDisplayingResultsPopup, GameWorld gameWorld) {
		
		_pbemManager = pbemManager;
		_gameWorld = gameWorld;
		string popUpMessage = string.Empty;
		if(notifyResults.LastErrorCode == 0) {
			
			popUpMessage = gameWorld.GetCommonGameWorldOrUIString("GAME_UPLOADED_TO_SERVER_REDIRECT_TO_MP_SCREEN");
			AddMessagePopUpOKSmallOverlayToBaseScreen(baseScreenForDisplayingResultsPopup, gameWorld.GetCommonGameWorldOrUIString("INFORMATION"), popUpMessage,
			                                          OnOKButtonMultiplayerGameEndTurn, true);
		}
		else {
			
			popUpMessage = notifyResults.LastErrorCodeString;
			// The message is the error string, a space, and the localized retry question.
			AddMessagePopUpTwoOptionsOverlayToBaseScreen(baseScreenForDisplayingResultsPopup, gameWorld.GetCommonGameWorldOrUIString("INFORMATION"), popUpMessage + " " +
			                                             gameWorld.GetCommonGameWorldOrUIString("RETRY_UPLOAD_CONFIRMATION"), gameWorld.GetCommonGameWorldOrUIString("RETRY"),
			                                             gameWorld.GetCommonGameWorldOrUIString("CANCEL_RETURN_TO_LOBBY"), OnUploadFailedRetryButton, OnUploadFailedCancelRetToLobbyButton, true);
		}
	}
	
	private void OnOKButtonMultiplayerGameEndTurn() {
		
		PopScene();
	}

	/// <summary>
	/// Removes the popup, then retries through the manager and world that MultiplayerUploadComplete
	/// stored.
	/// </summary>
	private void OnUploadFailedRetryButton() {

		RemoveTopmostOverlay();
		_pbemManager.UploadGameInstanceRetryLastUpload(_gameWorld);
	}
	
	private void OnUploadFailedCancelRetToLobbyButton() {
		
		PopScene();
	}
	
	/// <summary>
	/// Single-player end-of-turn path: fade out, change to the in-game screen, add the interseason
	/// overlay, then fade in.
	/// </summary>
	private IEnumerator EndTurnAndChangeSceneInGameScreenAndAddETInterseasonOverlayToBaseScreenInner() {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		yield return StartCoroutine(ChangeSceneInGameScreenInner());
		AddETInterseasonOverlayToBaseScreen();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void ChangeSceneInGameScreenAndAddETMissionSimResultsOverlayToBaseScreen(string pgmCtgID, string pgmID, int msnCnfgID, int season, List<MissionStep> missionSteps,
		MissionOutcome.MissionOutcomeT missionOutcome, MissionComponentsUpdateResults msnCmpsUpdateResults, MissionAssignmentsUpdateResults flightCrewAssignmentsUpdateResults,
		MissionAssignmentsUpdateResults flightControllersAssignmentsUpdateResults, List<int> fallenAstronautsIDs, List<string> goalsAchievedDuringMissionSim,
		int pointsEarnedOrDeducted, bool missionWasRunFromInsideMissionControl) {
	
		StartCoroutine(ChangeSceneInGameScreenAndAddETMissionSimResultsOverlayToBaseScreenInner(pgmCtgID, pgmID, msnCnfgID, season, missionSteps, missionOutcome, msnCmpsUpdateResults, flightCrewAssignmentsUpdateResults,
		                                                                                    flightControllersAssignmentsUpdateResults, fallenAstronautsIDs, goalsAchievedDuringMissionSim, pointsEarnedOrDeducted,
		                                                                                    missionWasRunFromInsideMissionControl));
	}
	
	/// <summary>
	/// Fades out only when the mission was run from inside mission control, and always fades in
	/// after 0.3 s. This matches ChangeSceneMissionSimInner, which fades back in only in the
	/// mission-control case.
	/// </summary>
	private IEnumerator ChangeSceneInGameScreenAndAddETMissionSimResultsOverlayToBaseScreenInner(string pgmCtgID, string pgmID, int msnCnfgID, int season, List<MissionStep> missionSteps,
		MissionOutcome.MissionOutcomeT missionOutcome, MissionComponentsUpdateResults msnCmpsUpdateResults, MissionAssignmentsUpdateResults flightCrewAssignmentsUpdateResults,
		MissionAssignmentsUpdateResults flightControllersAssignmentsUpdateResults, List<int> fallenAstronautsIDs, List<string> goalsAchievedDuringMissionSim,
		int pointsEarnedOrDeducted, bool missionWasRunFromInsideMissionControl) {
		
		if(missionWasRunFromInsideMissionControl) {
			
			yield return StartCoroutine(PerformFadeOutEffect(0));
		}
		yield return StartCoroutine(ChangeSceneInGameScreenInner());
		AddETMissionSimResultsOverlayToBaseScreen(pgmCtgID, pgmID, msnCnfgID, season, missionSteps, missionOutcome, msnCmpsUpdateResults, flightCrewAssignmentsUpdateResults,
		                                          flightControllersAssignmentsUpdateResults, fallenAstronautsIDs, goalsAchievedDuringMissionSim, pointsEarnedOrDeducted,
		                                          missionWasRunFromInsideMissionControl);
		yield return new WaitForSeconds(0.3f);
		PerformFadeInEffect();
	}
	
	public void ChangeSceneInGameScreenAndAddHirePersonnelOverlayToBaseScreen(PersonnelManager.EmployeeTypeT employeeType, string buildingName) {
		
		StartCoroutine(ChangeSceneInGameScreenAndAddHirePersonnelOverlayToBaseScreenInner(employeeType, buildingName));
	}
	
	/// <summary>
	/// AddHirePersonnelOverlayToBaseScreen starts its own coroutine with a fade out, so the hire
	/// overlay is added some frames later, not before the next line runs. The building name is set
	/// on base screen 0 only when a non-empty name is given.
	/// </summary>
	private IEnumerator ChangeSceneInGameScreenAndAddHirePersonnelOverlayToBaseScreenInner(PersonnelManager.EmployeeTypeT employeeType, string buildingName) {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		yield return StartCoroutine(ChangeSceneInGameScreenInner());
		AddHirePersonnelOverlayToBaseScreen(employeeType);
		if(!buildingName.Equals(string.Empty)) {
			
			GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetBuildingName(buildingName);
		}
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void ChangeSceneWorldMap(int numberOfOverlaysToRemoveFirst) {
		
		StartCoroutine(ChangeSceneWorldMapInner(numberOfOverlaysToRemoveFirst));
	}
	
	/// <summary>
	/// Fades out, removing the given number of overlays from the current scene first, replaces the
	/// scene with the world map, and fades in.
	/// </summary>
	private IEnumerator ChangeSceneWorldMapInner(int numberOfOverlaysToRemoveFirst) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		yield return StartCoroutine(ChangeSceneInner(SceneOrchestrator.WORLD_MAP_SCENE_NAME, TextScriptsUIContainer, GeneralUIStrings));
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void LoadMultiplayerSaveFileAndPushSceneInterseasonNewsScreen(GameWorld gameWorld, XmlNode gameWorldXmlNode, int numberOfOverlaysToRemoveFirst, string opposingPlayerPBEMLoginName, SpaceAgencyT opposingPlayerSpaceAgency) {
		
		StartCoroutine(LoadMultiplayerSaveFileAndPushSceneInterseasonNewsScreenInner(gameWorld, gameWorldXmlNode, numberOfOverlaysToRemoveFirst, opposingPlayerPBEMLoginName, opposingPlayerSpaceAgency));
	}
	
	/// <summary>
	/// Loads the multiplayer game state from the XML node behind the black screen, then pushes the
	/// in-game screen with the interseason overlay. Like InitializeGamePushSceneWorldMapInner, it
	/// keeps the screen black for at least 2 seconds.
	/// </summary>
	private IEnumerator LoadMultiplayerSaveFileAndPushSceneInterseasonNewsScreenInner(GameWorld gameWorld, XmlNode gameWorldXmlNode, int numberOfOverlaysToRemoveFirst,
	                                                                                  string opposingPlayerPBEMLoginName, SpaceAgencyT opposingPlayerSpaceAgency) {
		
		float startTime = Time.realtimeSinceStartup;
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));

		gameWorld.LoadDataMultiplayerGame(gameWorldXmlNode, opposingPlayerPBEMLoginName, opposingPlayerSpaceAgency);
		yield return StartCoroutine(PushSceneInGameScreenInner());
		AddETInterseasonOverlayToBaseScreen();
		
		float timeElapsed = Time.realtimeSinceStartup - startTime;
		Debug.Log("Time elapsed: " + timeElapsed);
		if(timeElapsed < 2.0f) {
			
			yield return new WaitForSeconds(2.0f - timeElapsed);
		}
		PerformFadeInEffect();
	}
	
	public void LoadMultiplayerSaveFileAndPushSceneWorldMap(GameWorld gameWorld, XmlNode gameWorldXmlNode, int numberOfOverlaysToRemoveFirst, string opposingPlayerPBEMLoginName, SpaceAgencyT opposingPlayerSpaceAgency) {
		
		StartCoroutine(LoadMultiplayerSaveFileAndPushSceneWorldMapInner(gameWorld, gameWorldXmlNode, numberOfOverlaysToRemoveFirst, opposingPlayerPBEMLoginName, opposingPlayerSpaceAgency));
	}
	
	/// <summary>
	/// Unlike the single-player load paths, there is no music loading and no minimum wait here.
	/// </summary>
	private IEnumerator LoadMultiplayerSaveFileAndPushSceneWorldMapInner(GameWorld gameWorld, XmlNode gameWorldXmlNode, int numberOfOverlaysToRemoveFirst,
	                                                                                  string opposingPlayerPBEMLoginName, SpaceAgencyT opposingPlayerSpaceAgency) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));

		gameWorld.LoadDataMultiplayerGame(gameWorldXmlNode, opposingPlayerPBEMLoginName, opposingPlayerSpaceAgency);
		PushSceneWorldMap();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void LoadSaveFileAndPushSceneWorldMap(AssetsProvider assetsProvider, AmbientMusicManager ambientMusicManager, GameWorld gameWorld, string filePath, int numberOfOverlaysToRemoveFirst) {
		
		StartCoroutine(LoadSaveFileAndPushSceneWorldMapInner(assetsProvider, ambientMusicManager, gameWorld, filePath, numberOfOverlaysToRemoveFirst));
	}
	
	/// <summary>
	/// Loads a save file, reloads the navigation playlist for the loaded player's agency, and
	/// pushes the world map over the current scene.
	/// </summary>
	private IEnumerator LoadSaveFileAndPushSceneWorldMapInner(AssetsProvider assetsProvider, AmbientMusicManager ambientMusicManager, GameWorld gameWorld, string filePath, int numberOfOverlaysToRemoveFirst) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		gameWorld.LoadData(filePath);

		_initializingNavigationPlaylist = true;
		// The agency comes from the world just loaded, so LoadData has to finish first.
		yield return StartCoroutine(InitializeNavigationPlaylist(assetsProvider, ambientMusicManager, gameWorld.GamePlayerScriptRef.Player.SpaceAgency));
		while(_initializingNavigationPlaylist) {
			
			yield return new WaitForSeconds(0.5f);
		}

		PushSceneWorldMap();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void PushSceneWorldMap() {
		
		StartCoroutine(PushSceneInner(SceneOrchestrator.WORLD_MAP_SCENE_NAME, TextScriptsUIContainer, GeneralUIStrings));
	}
	
	public void ChangeSceneMissionSim(ScheduledMissionBase scheduledMission, int missionID, string pgmCtgID, string pgmID, int msnCnfgID, int season, List<string> rocketsForMsnCnfg,
	                                  bool missionAlreadyPostponedForXDays, ProgramCategoryGroupIDT categoryGroupID, int skipToStepID, SPMRandom spmRandom, bool runMissionFromInsideMissionControl) {
		
		StartCoroutine(ChangeSceneMissionSimInner(scheduledMission, missionID, pgmCtgID, pgmID, msnCnfgID, season, rocketsForMsnCnfg, missionAlreadyPostponedForXDays, categoryGroupID,
		                                          skipToStepID, spmRandom, runMissionFromInsideMissionControl));
	}
	
	/// <summary>
	/// Replaces the top scene with the mission simulation and passes all mission data to its base
	/// screen.
	/// </summary>
	private IEnumerator ChangeSceneMissionSimInner(ScheduledMissionBase scheduledMission, int missionID, string pgmCtgID, string pgmID, int msnCnfgID, int season, List<string> rocketsForMsnCnfg,
	                                               bool missionAlreadyPostponedForXDays, ProgramCategoryGroupIDT categoryGroupID, int skipToStepID, SPMRandom spmRandom, bool runMissionFromInsideMissionControl) {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		yield return StartCoroutine(ChangeSceneInner(SceneOrchestrator.MISSION_SIM_SCENE_NAME, TextScriptsUIContainer, GeneralUIStrings));
		MissionSimBaseScreen missionSimBaseScreen = GetTopSceneBaseScreen(0).GetComponent<MissionSimBaseScreen>();
		missionSimBaseScreen.SetValues(scheduledMission, missionID, pgmCtgID, pgmID, msnCnfgID, season, rocketsForMsnCnfg, missionAlreadyPostponedForXDays, categoryGroupID,
		                               skipToStepID, spmRandom, runMissionFromInsideMissionControl);
		// Outside mission control this coroutine ends with the screen still faded out; no fade in
		// happens here.
		if(runMissionFromInsideMissionControl) {
			
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
		}
	}
	
	public void PerformFadeOutLoadGameShowPopUpFadeInAndUpdateWorldMap(AssetsProvider assetsProvider, AmbientMusicManager ambientMusicManager, int numberOfOverlaysToRemoveFirst, GameWorld gameWorld, string filePath,
	                                                                   string popUpTitle, string popUpMessage, WorldMapBaseScreenGameLogic worldMapScreenGameLogic) {
		
		StartCoroutine(PerformFadeOutLoadGameShowPopUpFadeInAndUpdateWorldMapInner(assetsProvider, ambientMusicManager, numberOfOverlaysToRemoveFirst, gameWorld, filePath, popUpTitle, popUpMessage,
		                                                                           worldMapScreenGameLogic));
	}
	
	/// <summary>
	/// Loads a save over the current world map. It fades out, loads the data and music, changes to
	/// a new world map scene, updates it and shows a popup. ChangeSceneWorldMapInner runs its own
	/// fade out and fade in within this coroutine, and this method then starts one more fade in.
	/// </summary>
	private IEnumerator PerformFadeOutLoadGameShowPopUpFadeInAndUpdateWorldMapInner(AssetsProvider assetsProvider, AmbientMusicManager ambientMusicManager, int numberOfOverlaysToRemoveFirst, GameWorld gameWorld,
	                                                                                string filePath, string popUpTitle, string popUpMessage, WorldMapBaseScreenGameLogic worldMapScreenGameLogic) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		
		gameWorld.LoadData(filePath);

		_initializingNavigationPlaylist = true;
		yield return StartCoroutine(InitializeNavigationPlaylist(assetsProvider, ambientMusicManager, gameWorld.GamePlayerScriptRef.Player.SpaceAgency));
		while(_initializingNavigationPlaylist) {
			
			yield return new WaitForSeconds(0.5f);
		}

		yield return StartCoroutine(ChangeSceneWorldMapInner(0));
		WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic = GetTopSceneBaseScreen(0).GetComponent<WorldMapBaseScreenGameLogic>();
		worldMapBaseScreenGameLogic.UpdateSpaceCenterWorldMap();
		worldMapBaseScreenGameLogic.InitializePlaylistAndStartPlayingIt();
		// OK on this popup removes it through OnOKButtonClickedRemoveTopmostOverlay.
		AddMessagePopUpOKSmallOverlayToBaseScreen(SceneOrchestrator.WorldMapBaseScreenPrefab, popUpTitle, popUpMessage, OnOKButtonClickedRemoveTopmostOverlay, true);
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	private void OnOKButtonClickedRemoveTopmostOverlay() {

		RemoveTopmostOverlay();
	}
	
	/// <summary>
	/// Picks the single-player or multiplayer menu prefab by game mode. Both carry a
	/// WorldMapMenuOverlay component that is configured the same way.
	/// </summary>
	public void AddWorldMapMenuOverlay(WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic, Player player) {
		
		string prefabName;
		if(GameModeT.IsSinglePlayerGameMode(player.GameMode)) {
			
			prefabName = WorldMapMenuOverlayPrefab;
		}
		else {
			
			prefabName = WorldMapMenuMultiplayerOverlayPrefab;
		}
		// false leaves the current overlay in place rather than shifting it off-screen. true stops
		// the world map base screen from taking input while the menu is open.
		GameObject addedWorldMapMenuOverlay = AddOverlayToBaseScreen(prefabName, WorldMapBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		WorldMapMenuOverlay worldMapMenuOverlay = addedWorldMapMenuOverlay.GetComponent<WorldMapMenuOverlay>();
		worldMapMenuOverlay.SetValues(worldMapBaseScreenGameLogic);
		worldMapMenuOverlay.Initialize();
	}
	
	/// <summary>
	/// Always uses the multiplayer prefab, whatever the game mode.
	/// </summary>
	public void AddWorldMapMenuMultiplayerOverlay(WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic, Player player) {
		
		GameObject addedWorldMapMenuOverlay = AddOverlayToBaseScreen(WorldMapMenuMultiplayerOverlayPrefab, WorldMapBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		WorldMapMenuOverlay worldMapMenuOverlay = addedWorldMapMenuOverlay.GetComponent<WorldMapMenuOverlay>();
		worldMapMenuOverlay.SetValues(worldMapBaseScreenGameLogic);
		worldMapMenuOverlay.Initialize();
	}
	
	public void AddWorldMapConstructionMenuOverlay(string title, string message, int currentMaintenanceValue, int futureMaintenanceValue, string buildOrUpgradeButtonLabel,
		WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic, SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingsType, int buildOrUpgradeCost, int constructionTime,
	  int currentStateIndexNumber, float playerCurrFunds, GameWorld gameWorld) {
		
		GameObject addedWorldMapConstructionMenuOverlay = AddOverlayToBaseScreen(WorldMapConstructionMenuOverlayPrefab, WorldMapBaseScreenPrefab, false,
		                                                                         TextScriptsUIContainer, GeneralUIStrings, true);
		WorldMapConstructionMenuOverlay worldMapConstructionMenuOverlay = addedWorldMapConstructionMenuOverlay.GetComponent<WorldMapConstructionMenuOverlay>();
		worldMapConstructionMenuOverlay.Initialize();
		worldMapConstructionMenuOverlay.SetValues(title, message, currentMaintenanceValue, futureMaintenanceValue, buildOrUpgradeButtonLabel, worldMapBaseScreenGameLogic,
		                                          spaceCenterBuildingsType, buildOrUpgradeCost, constructionTime, currentStateIndexNumber, playerCurrFunds, gameWorld);
		worldMapConstructionMenuOverlay.Initialize();
	}
	
	/// <summary>
	/// The flag tells the overlay whether sending also ends the turn; MoveBackToMPLobby passes
	/// true.
	/// </summary>
	public void AddWorldMapMPSendMessageOverlay(string messagesHistory, bool mustEndTurnAfterSendingThisMessage) {
		
		GameObject addedWorldMapMPSendMessageOverlay = AddOverlayToBaseScreen(WorldMapMPSendMessageOverlayPrefab, WorldMapBaseScreenPrefab, false, TextScriptsUIContainer,
		                                                                      GeneralUIStrings, true);
		WorldMapMPSendMessageOverlay worldMapMPSendMessageOverlay = addedWorldMapMPSendMessageOverlay.GetComponent<WorldMapMPSendMessageOverlay>();
		worldMapMPSendMessageOverlay.SetValues(messagesHistory, mustEndTurnAfterSendingThisMessage);
		worldMapMPSendMessageOverlay.Initialize();
	}
	
	public void AddWorldMapNotificationOverlay(GameWorld gameWorld, WorldMapNotificationOverlay.OverlayT overlayType, SpaceAgencyT spaceAgency, int spaceAgencyIndexZeroBased) {
		
		GameObject addedWorldMapNotificationOverlay = AddOverlayToBaseScreen(WorldMapNotificationOverlayPrefab, WorldMapBaseScreenPrefab, false, TextScriptsUIContainer,
		                                                                     GeneralUIStrings, true);
		WorldMapNotificationOverlay worldMapNotificationOverlay = addedWorldMapNotificationOverlay.GetComponent<WorldMapNotificationOverlay>();
		worldMapNotificationOverlay.SetValues(gameWorld, overlayType, spaceAgency, spaceAgencyIndexZeroBased);
		worldMapNotificationOverlay.Initialize();
	}
	
	public void AddWorldMapConnectingToPBEMOverlay() {
		
		AddOverlayToBaseScreen(WorldMapConnectingToPBEMOverlayPrefab, WorldMapBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
	}
	
	/// <summary>
	/// The save overlay leaves the overlay below in place, while the load overlay shifts it
	/// off-screen. Both configure a SaveLoadGameOverlay with the same values.
	/// </summary>
	public void AddSaveGameOverlayToBaseScreen(string parentBaseScreenName, SaveLoadGameOverlay.OverlayType overlayType, WorldMapBaseScreenGameLogic worldMapScreenGameLogic, GameWorld gameWorld) {
		
		GameObject addedSaveGameOverlay = AddOverlayToBaseScreen(SaveGameOverlayPrefab, parentBaseScreenName, false, TextScriptsUIContainer, GeneralUIStrings, true);
		SaveLoadGameOverlay saveGameOverlay = addedSaveGameOverlay.GetComponent<SaveLoadGameOverlay>();
		saveGameOverlay.SetValues(overlayType, worldMapScreenGameLogic, gameWorld);
		saveGameOverlay.Initialize();
	}
	
	public void AddLoadGameOverlayToBaseScreen(string parentBaseScreenName, SaveLoadGameOverlay.OverlayType overlayType, WorldMapBaseScreenGameLogic worldMapScreenGameLogic,
	                                           GameWorld gameWorld) {
		
		GameObject addedLoadGameOverlay = AddOverlayToBaseScreen(LoadGameOverlayPrefab, parentBaseScreenName, true, TextScriptsUIContainer, GeneralUIStrings, true);
		SaveLoadGameOverlay loadGameOverlay = addedLoadGameOverlay.GetComponent<SaveLoadGameOverlay>();
		loadGameOverlay.SetValues(overlayType, worldMapScreenGameLogic, gameWorld);
		loadGameOverlay.Initialize();
	}
	
	/// <summary>
	/// The OK popup sizes differ only in their prefab. All three go through
	/// AddMessagePopUpOKOverlayToBaseScreen and leave the overlay below in place.
	/// </summary>
	public void AddMessagePopUpOKSmallOverlayToBaseScreen(string parentBaseScreenName, string title, string message, MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked okButtonClickedDelegate,
		                                                  bool preventBaseScreenFromCapturingInput = false) {
		
		AddMessagePopUpOKOverlayToBaseScreen(MessagePopupOKSmallOverlayPrefab, parentBaseScreenName, title, message, okButtonClickedDelegate, preventBaseScreenFromCapturingInput);
	}
	
	public void AddMessagePopUpOKMediumOverlayToBaseScreen(string parentBaseScreenName, string title, string message, MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked okButtonClickedDelegate,
	                                                       bool preventBaseScreenFromCapturingInput = false) {
		
		AddMessagePopUpOKOverlayToBaseScreen(MessagePopupOKMediumOverlayPrefab, parentBaseScreenName, title, message, okButtonClickedDelegate, preventBaseScreenFromCapturingInput);
	}
	
	public void AddMessagePopUpOKLargeOverlayToBaseScreen(string parentBaseScreenName, string title, string message, MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked okButtonClickedDelegate,
	                                                      bool preventBaseScreenFromCapturingInput = false) {
		
		AddMessagePopUpOKOverlayToBaseScreen(MessagePopupOKLargeOverlayPrefab, parentBaseScreenName, title, message, okButtonClickedDelegate, preventBaseScreenFromCapturingInput);
	}
	
	/// <summary>
	/// The button label is the literal "OK", not a looked-up string. The delegate is assigned
	/// before Initialize.
	/// </summary>
	private void AddMessagePopUpOKOverlayToBaseScreen(string overlayName, string parentBaseScreenName, string title, string message,
	                                          MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked okButtonClickedDelegate, bool preventBaseScreenFromCapturingInput) {
		
		GameObject addedMessagePopUpOKSmallOverlay = AddOverlayToBaseScreen(overlayName, parentBaseScreenName, false, TextScriptsUIContainer, GeneralUIStrings,
		                                                                    preventBaseScreenFromCapturingInput);
		MessagePopupOverlayGameLogic messagePopUpOKSmallOverlayGameLogic = addedMessagePopUpOKSmallOverlay.GetComponent<MessagePopupOverlayGameLogic>();
		messagePopUpOKSmallOverlayGameLogic.SetValues(title, message, "OK");
		messagePopUpOKSmallOverlayGameLogic.OKButtonClickedDelegate = okButtonClickedDelegate;
		messagePopUpOKSmallOverlayGameLogic.Initialize();
	}
	
	/// <summary>
	/// The labels are the localized YES and NO strings. This is the only public two-option method
	/// here that exposes deactivateCurrentOverlay.
	/// </summary>
	public void AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen(string parentBaseScreenName, string title, string message, GameWorld gameWorld,
		                                                               MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked yesButtonClickedDelegate,
	                                                                   MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked noButtonClickedDelegate,
	                                                                   bool preventBaseScreenFromCapturingInput, bool deactivateCurrentOverlay = false) {
		
		AddMessagePopUpTwoOptionsOverlayToBaseScreen(MessagePopupTwoOptionsSmallOverlayPrefab, parentBaseScreenName, title, message, gameWorld.GetCommonGameWorldOrUIString("YES"),
		                                             gameWorld.GetCommonGameWorldOrUIString("NO"), yesButtonClickedDelegate, noButtonClickedDelegate, preventBaseScreenFromCapturingInput,
		                                             deactivateCurrentOverlay);
	}
	
	/// <summary>
	/// Overload with caller-supplied labels; it always leaves the current overlay in place.
	/// </summary>
	public void AddMessagePopUpTwoOptionsOverlayToBaseScreen(string parentBaseScreenName, string title, string message, string option1Text, string option2Text,
		                                                     MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked option1ButtonClickedDelegate,
	                                                         MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked option2ButtonClickedDelegate,
	                                                         bool preventBaseScreenFromCapturingInput) {
		
		AddMessagePopUpTwoOptionsOverlayToBaseScreen(MessagePopupTwoOptionsSmallOverlayPrefab, parentBaseScreenName, title, message, option1Text, option2Text, option1ButtonClickedDelegate,
		                                             option2ButtonClickedDelegate, preventBaseScreenFromCapturingInput);
	}
	
	/// <summary>
	/// The Yes and No delegates map to options 1 and 2, and both are set before Initialize.
	/// </summary>
	private void AddMessagePopUpTwoOptionsOverlayToBaseScreen(string overlayName, string parentBaseScreenName, string title, string message, string option1Text, string option2Text,
	                                                         MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked yesButtonClickedDelegate, 
	                                                         MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked noButtonClickedDelegate,
	                                                         bool preventBaseScreenFromCapturingInput = false, bool deactivateCurrentOverlay = false) {
		
		GameObject addedMessagePopUpTwoOptionsOverlay = AddOverlayToBaseScreen(overlayName, parentBaseScreenName, deactivateCurrentOverlay, TextScriptsUIContainer, GeneralUIStrings,
		                                                                    preventBaseScreenFromCapturingInput);
		MessagePopupOverlayGameLogic messagePopupOverlayGameLogic = addedMessagePopUpTwoOptionsOverlay.GetComponent<MessagePopupOverlayGameLogic>();
		messagePopupOverlayGameLogic.SetValues(title, message, option1Text, option2Text);
		messagePopupOverlayGameLogic.YesButtonClickedDelegate = yesButtonClickedDelegate;
		messagePopupOverlayGameLogic.NoButtonClickedDelegate = noButtonClickedDelegate;
		messagePopupOverlayGameLogic.Initialize();
	}
	
	/// <summary>
	/// Here deactivateCurrentOverlay comes before preventBaseScreenFromCapturingInput, the reverse
	/// of the order in the two-option methods.
	/// </summary>
	public void AddMessagePopUpThreeOptionsSmallOverlayToBaseScreen(string parentBaseScreenName, string title, string message, string option1Text, string options2Text, string option3Text,
	                                                         MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked option1ClickedDelegate, 
	                                                         MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked option2ClickedDelegate,
			                                                 MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked option3ClickedDelegate,
		                                                     bool deactivateCurrentOverlay, bool preventBaseScreenFromCapturingInput) {
		
		AddMessagePopUpThreeOptionsOverlayToBaseScreen(MessagePopupThreeOptionsSmallOverlayPrefab, parentBaseScreenName, title, message, option1Text, options2Text, option3Text,
		                                               option1ClickedDelegate, option2ClickedDelegate, option3ClickedDelegate, deactivateCurrentOverlay, preventBaseScreenFromCapturingInput);
	}
	
	private void AddMessagePopUpThreeOptionsOverlayToBaseScreen(string overlayName, string parentBaseScreenName, string title, string message, string option1Text, string option2Text, string option3Text,
	                                                         MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked option1ClickedDelegate, 
	                                                         MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked option2ClickedDelegate,
			                                                 MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked option3ClickedDelegate,
		                                                     bool deactivateCurrentOverlay = false, bool preventBaseScreenFromCapturingInput = false) {
		
		GameObject addedMessagePopupThreeOptionsOverlay = AddOverlayToBaseScreen(overlayName, parentBaseScreenName, deactivateCurrentOverlay, TextScriptsUIContainer, GeneralUIStrings,
		                                                                         preventBaseScreenFromCapturingInput);
		MessagePopupOverlayGameLogic messagePopupOverlayGameLogic = addedMessagePopupThreeOptionsOverlay.GetComponent<MessagePopupOverlayGameLogic>();
		messagePopupOverlayGameLogic.SetValues(title, message, option1Text, option2Text, option3Text);
		messagePopupOverlayGameLogic.Option1ClickedDelegate = option1ClickedDelegate;
		messagePopupOverlayGameLogic.Option2ClickedDelegate = option2ClickedDelegate;
		messagePopupOverlayGameLogic.Option3ClickedDelegate = option3ClickedDelegate;
		messagePopupOverlayGameLogic.Initialize();
	}
	
	/// <summary>
	/// Unlike the other main-menu overlays here, it leaves preventBaseScreenFromCapturingInput at
	/// false, so the main menu base screen keeps taking input.
	/// </summary>
	public void AddMainMenuOverlayToBaseScreen() {
		
		GameObject addedMainMenuOverlay = AddOverlayToBaseScreen(MainMenuOverlayPrefab, MainMenuBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		MainMenuOverlay mainMenuOverlay = addedMainMenuOverlay.GetComponent<MainMenuOverlay>();
		mainMenuOverlay.Initialize();
	}
	
	public void AddSinglePlayerOverlayToBaseScreen() {
		
		GameObject addedSinglePlayerOverlay = AddOverlayToBaseScreen(SinglePlayerOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		SinglePlayerOverlay singlePlayerOverlay = addedSinglePlayerOverlay.GetComponent<SinglePlayerOverlay>();
		singlePlayerOverlay.Initialize();
	}
	
	public void AddMultiplayerOverlayToBaseScreen() {
		
		GameObject addedMPMultiplayerOverlay = AddOverlayToBaseScreen(MPMultiplayerOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		MPMultiplayerOverlay mpMultiplayerOverlay = addedMPMultiplayerOverlay.GetComponent<MPMultiplayerOverlay>();
		mpMultiplayerOverlay.Initialize();
	}
	
	public void AddMPLoginRegisteredSerialOverlayToBaseScreen() {
		
		// The two login overlays leave the overlay below in place; most other main-menu overlays
		// shift it off-screen.
		GameObject addedMPLoginRegisteredSerialOverlay = AddOverlayToBaseScreen(MPLoginRegisteredSerialOverlayPrefab, MainMenuBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		MPLoginRegisteredSerialOverlay mpLoginRegisteredSerialOverlay = addedMPLoginRegisteredSerialOverlay.GetComponent<MPLoginRegisteredSerialOverlay>();
		mpLoginRegisteredSerialOverlay.Initialize();
	}
	
	public void AddMPLoginUnregisteredSerialOverlayToBaseScreen() {
		
		GameObject addedMPLoginUnregisteredSerialOverlay = AddOverlayToBaseScreen(MPLoginUnregisteredSerialOverlayPrefab, MainMenuBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		MPLoginUnregisteredSerialOverlay mpLoginUnregisteredSerialOverlay = addedMPLoginUnregisteredSerialOverlay.GetComponent<MPLoginUnregisteredSerialOverlay>();
		mpLoginUnregisteredSerialOverlay.Initialize();
	}
	
	public void AddMPRegisterUserOverlayToBaseScreen() {
		
		GameObject addedMPRegisterUserOverlay = AddOverlayToBaseScreen(MPRegisterUserOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		MPRegisterUserOverlay mpRegisterUserOverlay = addedMPRegisterUserOverlay.GetComponent<MPRegisterUserOverlay>();
		mpRegisterUserOverlay.Initialize();
	}
	
	public void AddMPGameSetupOverlayToBaseScreen() {
		
		GameObject addedMPGameSetupOverlay = AddOverlayToBaseScreen(MPGameSetupOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		MPGameSetupOverlay mpGameSetupOverlay = addedMPGameSetupOverlay.GetComponent<MPGameSetupOverlay>();
		mpGameSetupOverlay.Initialize();
	}
	
	public void AddMPCreateChallengeOverlayToBaseScreen() {
		
		GameObject addedMPCreateChallengeOverlay = AddOverlayToBaseScreen(MPCreateChallengeOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		MPCreateChallengeOverlay mpCreateChallengeOverlay = addedMPCreateChallengeOverlay.GetComponent<MPCreateChallengeOverlay>();
		mpCreateChallengeOverlay.Initialize();
	}
	
	public void AddMPJoinChallengeOverlayToBaseScreen() {
		
		GameObject addedMPJoinChallengeOverlay = AddOverlayToBaseScreen(MPJoinChallengeOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		MPJoinChallengeOverlay mpJoinChallengeOverlay = addedMPJoinChallengeOverlay.GetComponent<MPJoinChallengeOverlay>();
		mpJoinChallengeOverlay.Initialize();
	}
	
	/// <summary>
	/// Passes the join overlay and the challenge ID so the password overlay can refer back to them.
	/// </summary>
	public void AddMPEnterChallengePasswordOverlay(MPJoinChallengeOverlay mpJoinChallengeOverlay, int challengeID) {
		
		GameObject addedMPEnterChallengePasswordOverlay = AddOverlayToBaseScreen(MPEnterChallengePasswordOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		MPEnterChallengePasswordOverlay mpEnterChallengePasswordOverlay = addedMPEnterChallengePasswordOverlay.GetComponent<MPEnterChallengePasswordOverlay>();
		mpEnterChallengePasswordOverlay.SetValues(mpJoinChallengeOverlay, challengeID);
		mpEnterChallengePasswordOverlay.Initialize();
	}
	
	public void AddMPChallengesInProgressOverlayToBaseScreen() {
		
		GameObject addedMPChallengesInProgressOverlay = AddOverlayToBaseScreen(MPChallengesInProgressOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		MPChallengesInProgressOverlay mpChallengesInProgressOverlay = addedMPChallengesInProgressOverlay.GetComponent<MPChallengesInProgressOverlay>();
		mpChallengesInProgressOverlay.Initialize();
	}
	
	public void AddMPMyIssuedChallengesOverlayToBaseScreen() {
		
		GameObject addedMPMyIssuedChallengesOverlay = AddOverlayToBaseScreen(MPMyIssuedChallengesOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		MPMyIssuedChallengesOverlay mpMyIssuedChallengesOverlay = addedMPMyIssuedChallengesOverlay.GetComponent<MPMyIssuedChallengesOverlay>();
		mpMyIssuedChallengesOverlay.Initialize();
	}
	
	public void AddNewGameGMOverlayToBaseScreen() {
		
		GameObject addedNewGameGMOverlay = AddOverlayToBaseScreen(NewGameGMOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		NewGameGMOverlay newGameGMOverlay = addedNewGameGMOverlay.GetComponent<NewGameGMOverlay>();
		newGameGMOverlay.Initialize();
	}
	
	public void AddNewGameDLOverlayToBaseScreen(GameModeT.GameMode gameMode, SpaceAgencyT spaceAgency) {
		
		GameObject addedNewGameDLOverlay = AddOverlayToBaseScreen(NewGameDLOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		NewGameDLOverlay newGameDLOverlay = addedNewGameDLOverlay.GetComponent<NewGameDLOverlay>();
		newGameDLOverlay.SetValues(gameMode, spaceAgency);
		newGameDLOverlay.Initialize();
	}
	
	/// <summary>
	/// No component is configured; the prefab is used as loaded.
	/// </summary>
	public void AddContestOverlayToBaseScreen() {
		
		AddOverlayToBaseScreen(ContestOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
	}
	
	/// <summary>
	/// Takes the parent base screen as an argument, so it can be opened from any scene.
	/// </summary>
	public void AddPreferencesOverlayToBaseScreen(string parentBaseScreen) {
		
		GameObject addedPreferencesOverlay = AddOverlayToBaseScreen(PreferencesOverlayPrefab, parentBaseScreen, true, TextScriptsUIContainer, GeneralUIStrings, true);
		PreferencesOverlay preferencesOverlay = addedPreferencesOverlay.GetComponent<PreferencesOverlay>();
		preferencesOverlay.Initialize();
	}
	
	public void AddAboutOverlayToBaseScreen() {
		
		GameObject addedAboutOverlay = AddOverlayToBaseScreen(AboutOverlayPrefab, MainMenuBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		AboutOverlay aboutOverlay = addedAboutOverlay.GetComponent<AboutOverlay>();
		aboutOverlay.Initialize();
	}
	
	/// <summary>
	/// Shows mission configuration info for the HQ screens.
	/// AddETMissionSimResultsOverlayToBaseScreen uses the same prefab, but with the mission results
	/// instead.
	/// </summary>
	public void AddMsnCnfgInfoOverlayToBaseScreen(string pgmCtgID, string pgmID, int msnCnfgID) {
		
		GameObject addedMsnCnfgInfoOverlay = AddOverlayToBaseScreen(MsnCnfgInfoOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		MsnCnfgInfoOverlay msnCnfgInfoOverlay = addedMsnCnfgInfoOverlay.GetComponent<MsnCnfgInfoOverlay>();
		msnCnfgInfoOverlay.SetValuesWhenShownInInitiateAndManageProgramsScreen(pgmCtgID, pgmID, msnCnfgID);
		msnCnfgInfoOverlay.Initialize();
	}
	
	public void AddGoalsListOverlayToBaseScreen(string overlayTitle, List<string> goalsIDs, List<string> deHighlightedGoalsID) {
		
		GameObject addedGoalsListOverlay = AddOverlayToBaseScreen(GoalsListOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		GoalsListOverlay goalsListOverlay = addedGoalsListOverlay.GetComponent<GoalsListOverlay>();
		goalsListOverlay.SetValues(overlayTitle, goalsIDs, deHighlightedGoalsID);
		goalsListOverlay.Initialize();
	}
	
	public void AddGoalsListComparisonOverlayToBaseScreen(string overlayTitle) {
		
		GameObject addedGoalsListComparisonOverlay = AddOverlayToBaseScreen(GoalsListComparisonOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		GoalsListComparisonOverlay goalsListComparisonOverlay = addedGoalsListComparisonOverlay.GetComponent<GoalsListComparisonOverlay>();
		goalsListComparisonOverlay.SetValues(overlayTitle);
		goalsListComparisonOverlay.Initialize();
	}
	
	public void AddHQSolarSystemOverlayToBaseScreen(bool performFadeOutEffect, int numberOfOverlaysToRemoveFirst) {
		
		StartCoroutine(AddHQSolarSystemOverlayToBaseScreenInner(performFadeOutEffect, numberOfOverlaysToRemoveFirst));
	}
	
	/// <summary>
	/// With performFadeOutEffect false the coroutine has no yield, so StartCoroutine adds the
	/// overlay before it returns. This is what lets the HQ redirect add the overlay under its own
	/// fade.
	/// </summary>
	private IEnumerator AddHQSolarSystemOverlayToBaseScreenInner(bool performFadeOutEffect, int numberOfOverlaysToRemoveFirst) {
		
		if(performFadeOutEffect) {

			yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		}
		GameObject addedHQSolarSystemOverlay = AddOverlayToBaseScreen(HQSolarSystemOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		addedHQSolarSystemOverlay.GetComponent<UIScreenOrOverlay>().Initialize();
		if(performFadeOutEffect) {
		
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
		}
	}
	
	public void AddHQSolarSystemListOverlayToBaseScreen(SolarSystemElementsKindT selectedSolarSystemElement, HQPgmCtgsOpenedPgmsListOverlay.ListType listType) {
		
		StartCoroutine(AddHQSolarSystemListOverlayToBaseScreenInner(selectedSolarSystemElement, listType));
	}
	
	/// <summary>
	/// Adds the opened-programs list for the chosen solar system element behind a fade, shifting
	/// the overlay below off-screen.
	/// </summary>
	private IEnumerator AddHQSolarSystemListOverlayToBaseScreenInner(SolarSystemElementsKindT selectedSolarSystemElement, HQPgmCtgsOpenedPgmsListOverlay.ListType listType) {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		GameObject addedHQSolarSystemListOverlay = AddOverlayToBaseScreen(HQPgmCtgsOpenedPgmsListOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		HQPgmCtgsOpenedPgmsListOverlay hqSolarSystemListOverlayGameLogic = addedHQSolarSystemListOverlay.GetComponent<HQPgmCtgsOpenedPgmsListOverlay>();
		hqSolarSystemListOverlayGameLogic.SetValues(selectedSolarSystemElement, listType);
		hqSolarSystemListOverlayGameLogic.Initialize();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void AddHQOpnRckPgmListOverlayToBaseScreen() {
		
		StartCoroutine(AddHQOpnRckPgmListOverlayToBaseScreenInner());
	}
	
	/// <summary>
	/// Passes an INVALID launch type, zero payloads and no mission configurations overlay, which
	/// gives a minimum payload of 0.
	/// </summary>
	private IEnumerator AddHQOpnRckPgmListOverlayToBaseScreenInner() {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		AddHQOpnRckPgmListOverlayToBaseScreen(LaunchInformation.LaunchTypeT.INVALID, 0.0f, 0.0f, null);
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	/// <summary>
	/// The list receives the payload still needed, minRequiredPayload minus
	/// extraBoostProvidedByPayload; for example, 10 and 3 give 7.
	/// </summary>
	public void AddHQOpnRckPgmListOverlayToBaseScreen(LaunchInformation.LaunchTypeT launchType, float minRequiredPayload, float extraBoostProvidedByPayload, HQMsnCnfgsOverlay hqMsnCnfgsOverlay) {
		
		GameObject addedHQOpnRckPgmListOverlay = AddOverlayToBaseScreen(HQOpnRckPgmListOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		HQOpnRckPgmMngeMsnCmpsListOverlay hqOpnRckPgmListOverlayGameLogic = addedHQOpnRckPgmListOverlay.GetComponent<HQOpnRckPgmMngeMsnCmpsListOverlay>();
		hqOpnRckPgmListOverlayGameLogic.SetValues(HQOpnRckPgmMngeMsnCmpsListOverlay.ListType.OpenRocketProgram, launchType, minRequiredPayload - extraBoostProvidedByPayload, hqMsnCnfgsOverlay);
		hqOpnRckPgmListOverlayGameLogic.Initialize();
	}
	
	public void AddHQMngeMsnCmpsListOverlayToBaseScreen(HQOpnRckPgmMngeMsnCmpsListOverlay.ManageMissionComponentsListType manageMissionComponentsListType) {
		
		StartCoroutine(AddHQMngeMsnCmpsListOverlayToBaseScreenInner(manageMissionComponentsListType));
	}
	
	/// <summary>
	/// Same fade-and-add pattern, using the shared list component in its manage-mission-components
	/// mode.
	/// </summary>
	private IEnumerator AddHQMngeMsnCmpsListOverlayToBaseScreenInner(HQOpnRckPgmMngeMsnCmpsListOverlay.ManageMissionComponentsListType manageMissionComponentsListType) {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		GameObject addedHQMngeMsnCmpsListOverlay = AddOverlayToBaseScreen(HQMngeMsnCmpsListOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		HQOpnRckPgmMngeMsnCmpsListOverlay hqMngeMsnCmpsListOverlayGameLogic = addedHQMngeMsnCmpsListOverlay.GetComponent<HQOpnRckPgmMngeMsnCmpsListOverlay>();
		hqMngeMsnCmpsListOverlayGameLogic.SetValues(HQOpnRckPgmMngeMsnCmpsListOverlay.ListType.ManageMissionComponents, manageMissionComponentsListType);
		hqMngeMsnCmpsListOverlayGameLogic.Initialize();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	/// <summary>
	/// Returns the component so the caller keeps a handle on the failure overlay. It is added
	/// without deactivating the overlay below and without blocking base screen input.
	/// </summary>
	public MissionSimFailureOverlay AddMissionSimFailureOverlayToMissionSimBaseScreen(string title, string message) {
		
		GameObject addedMissionSimFailureOverlay = AddOverlayToBaseScreen(MissionSimFailureOverlayPrefab, MissionSimBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		MissionSimFailureOverlay missionSimFailureOverlay = addedMissionSimFailureOverlay.GetComponent<MissionSimFailureOverlay>();
		missionSimFailureOverlay.SetValues(title, message);
		missionSimFailureOverlay.Initialize();
		return missionSimFailureOverlay;
	}
	
	public void AddHQPgmCtgsOverlayToBaseScreen(SolarSystemElementsKindT selectedSolarSystemElement, string selectedPgmCtgID, int numberOfOverlaysToRemoveFirst) {
		
		StartCoroutine(AddHQPgmCtgsOverlayToBaseScreenInner(selectedSolarSystemElement, selectedPgmCtgID, numberOfOverlaysToRemoveFirst));
	}
	
	/// <summary>
	/// Fades out, removes the given number of overlays, then adds the program categories overlay,
	/// so one HQ level can replace another behind a single fade.
	/// </summary>
	private IEnumerator AddHQPgmCtgsOverlayToBaseScreenInner(SolarSystemElementsKindT selectedSolarSystemElement, string selectedPgmCtgID, int numberOfOverlaysToRemoveFirst) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		GameObject addedHQPgmCtgsOverlay = AddOverlayToBaseScreen(HQPgmCtgsOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		HQPgmCtgsOverlay hqPgmCtgsOverlay = addedHQPgmCtgsOverlay.GetComponent<HQPgmCtgsOverlay>();
		hqPgmCtgsOverlay.SetValues(selectedSolarSystemElement, selectedPgmCtgID);
		hqPgmCtgsOverlay.Initialize();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	/// <summary>
	/// Added directly, without a fade.
	/// </summary>
	public void AddHQMissingReqsOverlayToBaseScreen(HQMissingReqsOverlay.HQMissingReqsOverlayType overlayType, string pgmCtgID, string pgmID) {
		
		GameObject addedHQMissingReqsOverlay = AddOverlayToBaseScreen(HQMissingReqsOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		HQMissingReqsOverlay hqMissingReqsOverlay = addedHQMissingReqsOverlay.GetComponent<HQMissingReqsOverlay>();
		hqMissingReqsOverlay.SetValues(overlayType, pgmCtgID, pgmID);
		hqMissingReqsOverlay.Initialize();
	}
	
	public void AddHQPgmsOverlayToBaseScreen(SolarSystemElementsKindT selectedSolarSystemElement, string selectedPgmCtgID, string selectedPgmID, int numberOfOverlaysToRemoveFirst) {
		
		StartCoroutine(AddHQPgmsOverlayToBaseScreenInner(selectedSolarSystemElement, selectedPgmCtgID, selectedPgmID, numberOfOverlaysToRemoveFirst));
	}
	
	private IEnumerator AddHQPgmsOverlayToBaseScreenInner(SolarSystemElementsKindT selectedSolarSystemElement, string selectedPgmCtgID, string selectedPgmID, int numberOfOverlaysToRemoveFirst) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		GameObject addedHQPgmsOverlay = AddOverlayToBaseScreen(HQPgmsOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		HQPgmsOverlay hqPgmsOverlay = addedHQPgmsOverlay.GetComponent<HQPgmsOverlay>();
		hqPgmsOverlay.SetValues(selectedSolarSystemElement, selectedPgmCtgID, selectedPgmID);
		hqPgmsOverlay.Initialize();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
    public void AddHQPgmInfoOverlayToBaseScreen(string pgmCtgID, string pgmID) {
    	
    	GameObject addedHQPgmInfoOverlay = AddOverlayToBaseScreen(HQPgmInfoOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
    	HQPgmInfoOverlay hqPgmInfoOverlay = addedHQPgmInfoOverlay.GetComponent<HQPgmInfoOverlay>();
    	hqPgmInfoOverlay.SetValues(pgmCtgID, pgmID);
    	hqPgmInfoOverlay.Initialize();
    }
	
	/// <summary>
	/// The two historian overloads differ: this one shifts the overlay below off-screen, and the
	/// one taking a mission configuration ID leaves it in place.
	/// </summary>
	public void AddHQHistorianOverlayToBaseScreen(string pgmCtgID, string pgmID) {
		
		GameObject addedHQHistorianOverlay = AddOverlayToBaseScreen(HQHistorianOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		HQHistorianOverlay hqHistorianOverlay = addedHQHistorianOverlay.GetComponent<HQHistorianOverlay>();
		hqHistorianOverlay.SetValues(pgmCtgID, pgmID);
		hqHistorianOverlay.Initialize();
	}
	
	public void AddHQHistorianOverlayToBaseScreen(string pgmCtgID, string pgmID, int msnCnfgID) {
		
		GameObject addedHQHistorianOverlay = AddOverlayToBaseScreen(HQHistorianOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		HQHistorianOverlay hqHistorianOverlay = addedHQHistorianOverlay.GetComponent<HQHistorianOverlay>();
		hqHistorianOverlay.SetValues(pgmCtgID, pgmID, msnCnfgID);
		hqHistorianOverlay.Initialize();
	}
	
	public void AddHQMsnCnfgsOverlayToBaseScreen(SolarSystemElementsKindT selectedSolarSystemElement, string pgmCtgID, string pgmID, int msnCnfgID, int numberOfOverlaysToRemoveFirst) {
		
		StartCoroutine(AddHQMsnCnfgsOverlayToBaseScreenInner(selectedSolarSystemElement, pgmCtgID, pgmID, msnCnfgID, numberOfOverlaysToRemoveFirst));
	}
	
	private IEnumerator AddHQMsnCnfgsOverlayToBaseScreenInner(SolarSystemElementsKindT selectedSolarSystemElement, string pgmCtgID, string pgmID, int msnCnfgID, int numberOfOverlaysToRemoveFirst) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		GameObject addedHQMsnCnfgsOverlay = AddOverlayToBaseScreen(HQMsnCnfgsOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		HQMsnCnfgsOverlay hqMsnCnfgsOverlay = addedHQMsnCnfgsOverlay.GetComponent<HQMsnCnfgsOverlay>();
		hqMsnCnfgsOverlay.SetValues(selectedSolarSystemElement, pgmCtgID, pgmID, msnCnfgID);
		hqMsnCnfgsOverlay.Initialize();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void AddHQMsnCnfgsRocketListOverlayToBaseScreen(GameWorld gameWorld, HQMsnCnfgsOverlay hqMsnCnfgsOverlay, int launchIndex, LaunchInformation launchInformation, MissionComponentsManager missionComponentsManager) {
		
		GameObject addedHQMsnCnfgsRocketListOverlay = AddOverlayToBaseScreen(HQMsnCnfgsRocketListOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		HQMsnCnfgsRocketListOverlay hqMsnCnfgsRocketListOverlay = addedHQMsnCnfgsRocketListOverlay.GetComponent<HQMsnCnfgsRocketListOverlay>();
		hqMsnCnfgsRocketListOverlay.SetValues(gameWorld, hqMsnCnfgsOverlay, launchIndex, launchInformation, missionComponentsManager);
		hqMsnCnfgsRocketListOverlay.Initialize();
	}
	
	public void AddHQRDMsnCmpsOverlayToBaseScreen(SolarSystemElementsKindT selectedSolarSystemElement, string pgmCtgID, string pgmID, int msnCnfgID, int numberOfOverlaysToRemoveFirst) {
		
		StartCoroutine(AddHQRDMsnCmpsOverlayToBaseScreenInner(selectedSolarSystemElement, pgmCtgID, pgmID, msnCnfgID, numberOfOverlaysToRemoveFirst));
	}
	
	private IEnumerator AddHQRDMsnCmpsOverlayToBaseScreenInner(SolarSystemElementsKindT selectedSolarSystemElement, string pgmCtgID, string pgmID, int msnCnfgID, int numberOfOverlaysToRemoveFirst) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		GameObject addedHQRDMsnCmpsOverlay = AddOverlayToBaseScreen(HQRDMsnCmpsOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		HQRDMsnCmpsOverlay hqRDMsnCmpsOverlay = addedHQRDMsnCmpsOverlay.GetComponent<HQRDMsnCmpsOverlay>();
		hqRDMsnCmpsOverlay.SetValues(selectedSolarSystemElement, pgmCtgID, pgmID, msnCnfgID);
		hqRDMsnCmpsOverlay.Initialize();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	/// <summary>
	/// Always takes the mission configurations path.
	/// </summary>
	public void AddHQMsnCnfgsOrRDMsnCmpsOverlayToBaseScreen(SolarSystemElementsKindT selectedSolarSystemElement, string pgmCtgID, string pgmID, int msnCnfgID, Player player, int numberOfOverlaysToRemoveFirst) {

		AddHQMsnCnfgsOverlayToBaseScreen(selectedSolarSystemElement, pgmCtgID, pgmID, msnCnfgID, numberOfOverlaysToRemoveFirst);
	}
	
	/// <summary>
	/// Lists the available employees of a type, ordered by their competency for skillIndex from
	/// highest to lowest. OrderByDescending is stable, so ties keep the player's order:
	/// competencies 3, 7, 7 for IDs 10, 11, 12 give 11, 12, 10.
	/// </summary>
	public void AddAvailablePersonnelOverlayToBaseScreen(int slotID, AssignmentSlotsOverlay assignmentSlotsOverlay, PersonnelManager.EmployeeTypeT employeeType, int skillIndex, Player player) {
		
		GameObject addedHQAvailablePersonnelOverlay = AddOverlayToBaseScreen(AvailablePersonnelOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		
		List<Employee> allAvailablePersonnel = player.GetPersonnelAvailable(employeeType);
		IOrderedEnumerable<Employee> allAvailablePersonnelOrderedBySkillCompetency = allAvailablePersonnel.OrderByDescending(sortedEmployee => sortedEmployee.GetSkillCompetency(skillIndex));
		List<int> employeesByCompetency = new List<int>();
		foreach(Employee employee in allAvailablePersonnelOrderedBySkillCompetency) {
			
			employeesByCompetency.Add(employee.ID);
		}
		
		AvailablePersonnelOverlay availablePersonnelOverlay = addedHQAvailablePersonnelOverlay.GetComponent<AvailablePersonnelOverlay>();
		availablePersonnelOverlay.SetValues(slotID, assignmentSlotsOverlay, employeeType, employeesByCompetency, skillIndex);
		availablePersonnelOverlay.Initialize();
	}
	
	public void AddManagePersonnelMainOverlayToBaseScreen(PersonnelManager.EmployeeTypeT employeeType, Player player) {
		
		GameObject addedManagePersonnelMainOverlay = AddOverlayToBaseScreen(ManagePersonnelMainOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		ManagePersonnelMainOverlay managePersonnelMainOverlay = addedManagePersonnelMainOverlay.GetComponent<ManagePersonnelMainOverlay>();
		managePersonnelMainOverlay.SetValues(employeeType, 1);
		managePersonnelMainOverlay.Initialize();
	}
	
	public void AddSendPersonnelToAdvTrainingOverlayToBaseScreen(GameWorld gameWorld, PersonnelManager.EmployeeTypeT employeeType, int employeeID, Player player, ManagePersonnelMainOverlay managePersonnelMainOverlay, AssetsProvider assetsProvider, PersonnelManager personnelManager) {
		
		GameObject addedManagePersonnelAdvTrainingOverlay = AddOverlayToBaseScreen(ManagePersonnelAdvTrainingOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		ManagePersonnelAdvTrainingOverlay managePersonnelAdvTrainingOverlay = addedManagePersonnelAdvTrainingOverlay.GetComponent<ManagePersonnelAdvTrainingOverlay>();
		managePersonnelAdvTrainingOverlay.SetValues(gameWorld, employeeType, employeeID, player, managePersonnelMainOverlay, assetsProvider, personnelManager);
		managePersonnelAdvTrainingOverlay.Initialize();
	}
	
	public void AddManagePersonnelPermanentAdvTrainingOverlayToBaseScreen(PersonnelManager.EmployeeTypeT employeeType, int employeeID, int specialityIndex, ManagePersonnelAdvTrainingOverlay managePersonnelAdvTrainingOverlay) {
		
		GameObject addedManagePersonnelPermanentAdvTrainingOverlay = AddOverlayToBaseScreen(ManagePersonnelPermanentAdvTrainingOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings, true);
		ManagePersonnelPermanentAdvTrainingOverlay managePersonnelPermanentAdvTrainingOverlay = addedManagePersonnelPermanentAdvTrainingOverlay.GetComponent<ManagePersonnelPermanentAdvTrainingOverlay>();
		managePersonnelPermanentAdvTrainingOverlay.SetValues(employeeType, employeeID, specialityIndex, managePersonnelAdvTrainingOverlay);
		managePersonnelPermanentAdvTrainingOverlay.Initialize();
	}
	
	public void AddHirePersonnelOverlayToBaseScreen(PersonnelManager.EmployeeTypeT employeeType) {
		
		StartCoroutine(AddHirePersonnelOverlayToBaseScreenInner(employeeType));
	}
	
	/// <summary>
	/// Always fades, so the overlay appears some frames after the call.
	/// </summary>
	private IEnumerator AddHirePersonnelOverlayToBaseScreenInner(PersonnelManager.EmployeeTypeT employeeType) {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		GameObject addedHirePersonnelOverlay = AddOverlayToBaseScreen(HirePersonnelOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		HirePersonnelOverlay hirePersonnelOverlay = addedHirePersonnelOverlay.GetComponent<HirePersonnelOverlay>();
		hirePersonnelOverlay.SetValues(employeeType);
		hirePersonnelOverlay.Initialize();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void AddAssignmentsPersonnelOverlayToBaseScreen(PersonnelManager.EmployeeTypeT employeeType, int slotID, AssignmentSlotsOverlay assignmentsSlotsOverlay, string title, AssignmentsPersonnelOverlay.OverlayTypeT overlayType, int selectedPageNumber) {
		
		GameObject addedAssignmentsPersonnelOverlay = AddOverlayToBaseScreen(AssignmentsPersonnelOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		
		AssignmentsPersonnelOverlay assignmentsPersonnelOverlay = addedAssignmentsPersonnelOverlay.GetComponent<AssignmentsPersonnelOverlay>();
		assignmentsPersonnelOverlay.SetValues(employeeType, slotID, assignmentsSlotsOverlay, title, overlayType, selectedPageNumber);
		assignmentsPersonnelOverlay.Initialize();
	}
	
	public void AddManagePersonnelGroupOverlayToBaseScreen(PersonnelManager.EmployeeTypeT employeeType, float currentDepartmentExpenditure, List<int> currentDepartmentMoraleValues) {
		
		// Here ManagePersonnelGroupOverlay as an argument is the string constant. In the
		// declaration and in GetComponent below, the same name refers to the component type.
		GameObject addedAddManagePersonnelGroupOverlayOverlay = AddOverlayToBaseScreen(ManagePersonnelGroupOverlay, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		
		ManagePersonnelGroupOverlay manageGroupOverlay = addedAddManagePersonnelGroupOverlayOverlay.GetComponent<ManagePersonnelGroupOverlay>();
		manageGroupOverlay.SetValues(employeeType, currentDepartmentExpenditure, currentDepartmentMoraleValues);
		manageGroupOverlay.Initialize();
	}
	
	/// <summary>
	/// Adds two overlays: first the assignments base overlay, which shifts the previous overlay
	/// off-screen, then the layout overlay on top. Because the layout is added with
	/// currentTopOverlayCanReceiveInput true, the base overlay moves to layer 0 under the base
	/// screen and stays active beneath it. The pair takes two stack entries, so closing the whole
	/// view takes two removals.
	/// </summary>
	public VABAssignmentsOverlay AddVABAssignmentsOverlayToBaseScreen(VABAssignmentsOverlay.AssignmentsOverlayT assignmentsOverlayType, string overlayName, int schedMsnID, string pgmCtgID, string pgmID, int msnCnfgID, int season, MissionsConfigurationsManager missionsConfigurationsManager, bool mustPopSceneWhenBackButtonIsPressed) {
		
		GameObject addedVABAssignmentsOverlay = AddOverlayToBaseScreen(VABAssignmentsBaseOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		
		VABAssignmentsOverlay vabAssignmentsOverlayScript = addedVABAssignmentsOverlay.GetComponent<VABAssignmentsOverlay>();
		vabAssignmentsOverlayScript.SetValues(assignmentsOverlayType, schedMsnID, pgmCtgID, pgmID, msnCnfgID, season, mustPopSceneWhenBackButtonIsPressed);
		vabAssignmentsOverlayScript.Initialize();
		
		GameObject addedVABAssignmentsLayoutOverlay = AddOverlayToBaseScreen(overlayName, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, false, true);
		
		VABAssignmentsLayoutOverlay vabAssignmentsLayoutOverlayScript = addedVABAssignmentsLayoutOverlay.GetComponent<VABAssignmentsLayoutOverlay>();
		vabAssignmentsLayoutOverlayScript.SetValues(vabAssignmentsOverlayScript, missionsConfigurationsManager);
		vabAssignmentsLayoutOverlayScript.Initialize();
		
		// Links the two overlays so the base overlay script can reach its layout.
		vabAssignmentsOverlayScript.VABAssignmentsLayoutOverlayScriptRef = vabAssignmentsLayoutOverlayScript;
		return vabAssignmentsOverlayScript;
	}
	
	public void AddVABMainOverlayToBaseScreen() {
		
		GameObject addedVABMainOverlay = AddOverlayToBaseScreen(VABMainOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		VABMainOverlay vabMainOverlay = addedVABMainOverlay.GetComponent<VABMainOverlay>();
		vabMainOverlay.SetValues();
		vabMainOverlay.Initialize();
	}
	
	public void AddVABMsnCmpsOverlayToBaseScreen(int schedMsnID, string pgmCtgID, string pgmID, int msnCnfgID, int season, bool mustPopSceneWhenBackButtonIsPressed) {
		
		GameObject addedVABMsnCmpsOverlay = AddOverlayToBaseScreen(VABMsnCmpsOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		VABMsnCmpsOverlay vabMsnCmpsOverlay = addedVABMsnCmpsOverlay.GetComponent<VABMsnCmpsOverlay>();
		vabMsnCmpsOverlay.SetValues(schedMsnID, pgmCtgID, pgmID, msnCnfgID, season, mustPopSceneWhenBackButtonIsPressed);
		vabMsnCmpsOverlay.Initialize();
	}
	
	public void AddMuseumMainOverlayToBaseScreen(Player player) {
		
		GameObject addedMuseumMainOverlay = AddOverlayToBaseScreen(MuseumMainOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		MuseumMainOverlay museumMainOverlay = addedMuseumMainOverlay.GetComponent<MuseumMainOverlay>();
		museumMainOverlay.SetValues(player);
		museumMainOverlay.Initialize();
	}
	
	public void AddMuseumHQOverlayToBaseScreen(Player player) {

		List<string> goalsAchievedIDs = player.GoalsAchievedIDs;

		GameObject addedMuseumHQOverlay = AddOverlayToBaseScreen(MuseumHQOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		MuseumHQOverlay museumHQOverlay = addedMuseumHQOverlay.GetComponent<MuseumHQOverlay>();
		museumHQOverlay.SetValues();
		museumHQOverlay.Initialize();
	}
	
	public void AddMuseumEmployeeGroupOverlayToBaseScreen(PersonnelManager.EmployeeTypeT employeeType) {
		
		GameObject addedMuseumEmployeeGroupOverlay = AddOverlayToBaseScreen(MuseumEmployeeGroupOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		MuseumEmployeeGroupOverlay museumEmployeeGroupOverlay = addedMuseumEmployeeGroupOverlay.GetComponent<MuseumEmployeeGroupOverlay>();
		museumEmployeeGroupOverlay.SetValues(employeeType);
		museumEmployeeGroupOverlay.Initialize();
	}
	
	public void AddMuseumEmployeeListOverlayToBaseScreen(PersonnelManager.EmployeeTypeT employeeType, Player player) {
		
		StartCoroutine(AddMuseumEmployeeListOverlayToBaseScreenInner(employeeType, player));
	}
	
	private IEnumerator AddMuseumEmployeeListOverlayToBaseScreenInner(PersonnelManager.EmployeeTypeT employeeType, Player player) {
		
		yield return StartCoroutine(PerformFadeOutEffect(0));
		GameObject addedMuseumEmployeeListOverlay = AddOverlayToBaseScreen(MuseumEmployeeListOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		MuseumEmployeeListOverlay museumEmployeeListOverlay = addedMuseumEmployeeListOverlay.GetComponent<MuseumEmployeeListOverlay>();
		museumEmployeeListOverlay.SetValues(employeeType, 1, player);
		museumEmployeeListOverlay.Initialize();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void AddMuseumEmployeeDetailsOverlayToBaseScreen(PersonnelManager.EmployeeTypeT employeeType, Player player, List<int> allEmployeesGlobalIDs, int selectedEmployeeIndex) {
		
		GameObject addedMuseumEmployeeDetailsOverlay = AddOverlayToBaseScreen(MuseumEmployeeDetailsOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		MuseumEmployeeDetailsOverlay museumEmployeeDetailsOverlay = addedMuseumEmployeeDetailsOverlay.GetComponent<MuseumEmployeeDetailsOverlay>();
		museumEmployeeDetailsOverlay.SetValues(employeeType, allEmployeesGlobalIDs, selectedEmployeeIndex);
		museumEmployeeDetailsOverlay.Initialize();
	}
	
	public void AddMuseumFallenAstronautsOverlayToBaseScreen(Player player) {

		List<int> allFallenAstronautsGlobalIDs = player.GetAllFallenAstronautsGlobalIDs();

		GameObject addedMuseumFallenAstronautsOverlay = AddOverlayToBaseScreen(MuseumFallenAstronautsOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		MuseumFallenAstronautsOverlay museumFallenAstronautsOverlay = addedMuseumFallenAstronautsOverlay.GetComponent<MuseumFallenAstronautsOverlay>();
		museumFallenAstronautsOverlay.SetValues(allFallenAstronautsGlobalIDs, 0, player);
		museumFallenAstronautsOverlay.Initialize();
	}
	
	public void AddMuseumPAOGoalsListOverlayToBaseScreen(Player player) {

		List<string> goalsAchievedIDs = player.GoalsAchievedIDs;

		GameObject addedMuseumPAOGoalsListOverlay = AddOverlayToBaseScreen(MuseumPAOGoalsListOverlayPrefab, InGameScreenBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		MuseumPAOGoalsListOverlay museumFallenAstronautsOverlay = addedMuseumPAOGoalsListOverlay.GetComponent<MuseumPAOGoalsListOverlay>();
		museumFallenAstronautsOverlay.SetValues(goalsAchievedIDs, 0);
		museumFallenAstronautsOverlay.Initialize();
	}
	
	public void AddObservatoryOverlayToBaseScreen() {
		
		// Uses the "ObservatoryStrings" text file instead of GeneralUIStrings.
		GameObject addedObservatoryOverlay = AddOverlayToBaseScreen(ObservatoryOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, "ObservatoryStrings");
		ObservatoryOverlay observatoryOverlay = addedObservatoryOverlay.GetComponent<ObservatoryOverlay>();
		observatoryOverlay.Initialize();
	}
	
	public void AddPAOMainOverlayToBaseScreen() {
		
		GameObject addedPAOMainOverlay = AddOverlayToBaseScreen(PAOMainOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		PAOMainOverlay paoMainOverlay = addedPAOMainOverlay.GetComponent<PAOMainOverlay>();
		paoMainOverlay.SetValues();
		paoMainOverlay.Initialize();
	}
	
	/// <summary>
	/// Reuses the mission configuration info prefab in results mode and passes every simulation
	/// result. The overlay below stays in place, and the base screen stops taking input.
	/// </summary>
	public void AddETMissionSimResultsOverlayToBaseScreen(string pgmCtgID, string pgmID, int msnCnfgID, int season, List<MissionStep> missionSteps,
		 MissionOutcome.MissionOutcomeT missionOutcome, MissionComponentsUpdateResults msnCmpsUpdateResults, MissionAssignmentsUpdateResults flightCrewAssignmentsUpdateResults,
		 MissionAssignmentsUpdateResults flightControllersAssignmentsUpdateResults, List<int> fallenAstronautsIDs, List<string> goalsAchievedDuringMissionSim,
		 int pointsEarnedOrDeducted, bool missionWasRunFromInsideMissionControl) {
		
		GameObject addedMsnCnfgInfoOverlay = AddOverlayToBaseScreen(MsnCnfgInfoOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings, true);
		MsnCnfgInfoOverlay msnCnfgInfoOverlay = addedMsnCnfgInfoOverlay.GetComponent<MsnCnfgInfoOverlay>();
		msnCnfgInfoOverlay.SetValuesWhenShownAsMissionSimResults(pgmCtgID, pgmID, msnCnfgID, season, missionSteps, missionOutcome, msnCmpsUpdateResults, flightCrewAssignmentsUpdateResults,
		                                                         flightControllersAssignmentsUpdateResults, fallenAstronautsIDs, goalsAchievedDuringMissionSim,
                                                                 pointsEarnedOrDeducted, missionWasRunFromInsideMissionControl);
		msnCnfgInfoOverlay.Initialize();
	}
	
	public void AddETRDResultsOverlayToBaseScreen() {
		
		GameObject addedETRDResultsOverlay = AddOverlayToBaseScreen(ETRDResultsOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		ETRDResultsOverlay etRDResultsOverlay = addedETRDResultsOverlay.GetComponent<ETRDResultsOverlay>();
		etRDResultsOverlay.Initialize();
	}
	
	public void AddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType overlayType) {
		
		GameObject addedETLaunchSchedMsnOverlay = AddOverlayToBaseScreen(ETLaunchSchedMsnOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		ETLaunchSchedMsnsOverlay etLaunchSchedMsnOverlay = addedETLaunchSchedMsnOverlay.GetComponent<ETLaunchSchedMsnsOverlay>();
		etLaunchSchedMsnOverlay.SetValues(overlayType);
		etLaunchSchedMsnOverlay.Initialize();
	}
	
	/// <summary>
	/// Overload with a fade: it removes the given overlays while the screen is black, then adds the
	/// launch overlay through the direct overload.
	/// </summary>
	public void AddETLaunchSchedMsnOverlayToBaseScreen(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType overlayType, int numberOfOverlaysToRemoveFirst) {
		
		StartCoroutine(AddETLaunchSchedMsnOverlayToBaseScreenInner(overlayType, numberOfOverlaysToRemoveFirst));
	}
	
	private IEnumerator AddETLaunchSchedMsnOverlayToBaseScreenInner(ETLaunchSchedMsnsOverlay.LaunchSchedMsnsOverlayType overlayType, int numberOfOverlaysToRemoveFirst) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		AddETLaunchSchedMsnOverlayToBaseScreen(overlayType);
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	/// <summary>
	/// Like the ChangeScene variant, but keeps the current scene and adds the interseason overlay
	/// on top after removing the given overlays behind the fade.
	/// </summary>
	public void EndTurnAddETInterseasonOverlayToBaseScreenOrMoveBackToMPLobby(GameWorld gameWorld, PBEMManager pbemManager, int numberOfOverlaysToRemoveFirst) {
		
		if(GameModeT.IsSinglePlayerGameMode(gameWorld.GameMode)) {
			
			StartCoroutine(EndTurnAndAddETInterseasonOverlayToBaseScreenInner(numberOfOverlaysToRemoveFirst));
		}
		else {
			
			MoveBackToMPLobby(gameWorld, pbemManager);
		}
	}
	
	private IEnumerator EndTurnAndAddETInterseasonOverlayToBaseScreenInner(int numberOfOverlaysToRemoveFirst) {
		
		yield return StartCoroutine(PerformFadeOutEffect(numberOfOverlaysToRemoveFirst));
		AddETInterseasonOverlayToBaseScreen();
		yield return new WaitForSeconds(0.1f);
		PerformFadeInEffect();
	}
	
	public void AddETInterseasonOverlayToBaseScreen() {
		
		GameObject addedETInterseasonOverlay = AddOverlayToBaseScreen(ETInterseasonOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		ETInterseasonOverlay etInterseasonOverlay = addedETInterseasonOverlay.GetComponent<ETInterseasonOverlay>();
		etInterseasonOverlay.Initialize();
	}
	
	public void AddETInterseasonNEDetailOverlay(Texture newsEntryTexture, string title, string fullNewsItemText) {
		
		GameObject addedETInterseasonNEDetailOverlay = AddOverlayToBaseScreen(ETInterseasonNEDetailOverlayPrefab, InGameScreenBaseScreenPrefab, false, TextScriptsUIContainer, GeneralUIStrings);
		ETInterseasonNEDetailOverlay etInterseasonNEDetailOverlay = addedETInterseasonNEDetailOverlay.GetComponent<ETInterseasonNEDetailOverlay>();
		etInterseasonNEDetailOverlay.SetValues(newsEntryTexture, title, fullNewsItemText);
		etInterseasonNEDetailOverlay.Initialize();
	}
	
	/// <summary>
	/// Opened on the world map. It shifts the overlay below off-screen while the base screen keeps
	/// taking input.
	/// </summary>
	public void AddETBeginTurnOverlayToBaseScreen() {
		
		GameObject addedETBeginTurnOverlay = AddOverlayToBaseScreen(ETBeginTurnOverlayPrefab, WorldMapBaseScreenPrefab, true, TextScriptsUIContainer, GeneralUIStrings);
		addedETBeginTurnOverlay.GetComponent<UIScreenOrOverlay>().Initialize();
	}
	
	/// <summary>
	/// Stores the world and the manager for UploadMPInstanceToServer, then opens the send-message
	/// overlay with the full chat history and the end-turn flag set.
	/// </summary>
	private void MoveBackToMPLobby(GameWorld gameWorld, PBEMManager pbemManager) {
		
		_moveBackToMPLobbyGameWorld = gameWorld;
		_moveBackToMPLobbyPBEMManager = pbemManager;
		
		AddWorldMapMPSendMessageOverlay(gameWorld.RetrieveAllChatHistory(), true);
	}
	
	/// <summary>
	/// Ends the turn in the stored world's multiplayer stream, attaching the message. It then hands
	/// the stream, the misc data and the last player's name and ID to the PBEM manager, together
	/// with this orchestrator and the world map base screen name.
	/// </summary>
	public void UploadMPInstanceToServer(string messageToTheOtherPlayer) {
		
		Debug.Log("Uploading instance to server.");
		string lastPlayerName;
		int lastPlayerID;
		// The out values come from the world and are only forwarded; the ID is sent as a string.
		_moveBackToMPLobbyGameWorld.UpdateMultiplayerFilestreamEndTurn(out lastPlayerName, out lastPlayerID, messageToTheOtherPlayer);
		_moveBackToMPLobbyPBEMManager.UploadGameInstanceAndPopScene(_moveBackToMPLobbyGameWorld.GetMPGameMemoryStreamForReading(), _moveBackToMPLobbyGameWorld.MiscDataFromMPGame, lastPlayerName,
		                                                            lastPlayerID.ToString(), this, WorldMapBaseScreenPrefab);
	}
	
	/// <summary>
	/// pushOrChange true pushes the in-game screen over the current scene; false replaces the
	/// current scene.
	/// </summary>
	public void PushOrChangeSceneInGameScreenAndRedirectToPersonnelCenter(bool pushOrChange, PersonnelManager.EmployeeTypeT employeeType, GameWorld gameWorld, Player player) {
		
		StartCoroutine(PushOrChangeSceneInGameScreenAndRedirectToPersonnelCenterInner(pushOrChange, employeeType, gameWorld, player));
	}
	
	/// <summary>
	/// Static, unlike the other redirect guards, so one running redirect blocks this redirect on
	/// every SceneOrchestrator instance.
	/// </summary>
	static bool _executingPushOrChangeSceneInGameScreenAndRedirectToPersonnelCenterInner = false;
	
	private IEnumerator PushOrChangeSceneInGameScreenAndRedirectToPersonnelCenterInner(bool pushOrChange, PersonnelManager.EmployeeTypeT employeeType, GameWorld gameWorld, Player player) {

		if(_executingPushOrChangeSceneInGameScreenAndRedirectToPersonnelCenterInner == false) {

			_executingPushOrChangeSceneInGameScreenAndRedirectToPersonnelCenterInner = true;
			yield return StartCoroutine(PerformFadeOutEffect(0));
			// Stored before the scene is built because SetBuildingNameOnScreen and the recruitment
			// callback read this field, not the parameter.
			_redirectToPersonnelCenterEmployeeType = employeeType;
			if(pushOrChange) {
				
				yield return StartCoroutine(PushSceneInGameScreenInner());
			}
			else {
				
				yield return StartCoroutine(ChangeSceneInGameScreenInner());
			}
			SetBuildingNameOnScreen(gameWorld);
			// With no employees of the type, a popup is shown instead. Its OK removes the popup
			// and opens the hire overlay for the same type.
			if(player.GetPersonnelCount(employeeType) > 0) {
				
				AddManagePersonnelMainOverlayToBaseScreen(employeeType, player);
			}
			else {
				
				AddMessagePopUpOKSmallOverlayToBaseScreen(InGameScreenBaseScreenPrefab, gameWorld.GetCommonGameWorldOrUIString("INFORMATION"), gameWorld.GetCommonGameWorldOrUIString("NO_EMPLOYEES_AVAILABLE"),
				                                          OnGoToRecruitmentScreenOKButtonClicked);
			}
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
			_executingPushOrChangeSceneInGameScreenAndRedirectToPersonnelCenterInner = false;
		}
	}
	
	private void OnGoToRecruitmentScreenOKButtonClicked() {
		
		RemoveTopmostOverlay();
		AddHirePersonnelOverlayToBaseScreen(_redirectToPersonnelCenterEmployeeType);
	}
	
	/// <summary>
	/// Picks the building title from the stored employee type. The astronaut center key gets the
	/// player's space agency as a suffix, and any other type gives an empty title.
	/// </summary>
	private void SetBuildingNameOnScreen(GameWorld gameWorld) {
		
		string buildingName;
		switch(_redirectToPersonnelCenterEmployeeType) {
			
		case PersonnelManager.EmployeeTypeT.ASTRONAUTS:
			buildingName = gameWorld.GetCommonGameWorldOrUIString("ASTRONAUT_CENTER-" + gameWorld.GamePlayerScriptRef.Player.SpaceAgency.ToString());
			break;
		case PersonnelManager.EmployeeTypeT.MISSIONCONTROL:
			buildingName = gameWorld.GetCommonGameWorldOrUIString("MISSION_CONTROL_CENTER");
			break;
		case PersonnelManager.EmployeeTypeT.SET:
			buildingName = gameWorld.GetCommonGameWorldOrUIString("SET_CENTER");
			break;
		default:
			buildingName = string.Empty;
			break;
		}
		
		// Writes into base screen 0 of the just-built in-game scene, with the localized
		// INFORMATION string as the screen name.
		InGameBaseScreen topScene = GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		topScene.SetValues(buildingName, gameWorld.GetCommonGameWorldOrUIString("INFORMATION"), true, true, true);
	}
	
	public void PushOrChangeSceneInGameScreenAndRedirectToHeadquarters(bool pushOrChange) {
		
		StartCoroutine(PushOrChangeSceneInGameScreenAndRedirectToHeadquartersInner(pushOrChange));
	}
	
	/// <summary>
	/// HQ redirect: once the scene is built, the solar system overlay is added synchronously, with
	/// no nested fade.
	/// </summary>
	private IEnumerator PushOrChangeSceneInGameScreenAndRedirectToHeadquartersInner(bool pushOrChange) {
		
		if(_executingPushOrChangeSceneInGameScreenAndRedirectToHeadquartersInner == false) {

			_executingPushOrChangeSceneInGameScreenAndRedirectToHeadquartersInner = true;
			yield return StartCoroutine(PerformFadeOutEffect(0));
			if(pushOrChange) {
				
				yield return StartCoroutine(PushSceneInGameScreenInner());
			}
			else {
				
				yield return StartCoroutine(ChangeSceneInGameScreenInner());
			}
			AddHQSolarSystemOverlayToBaseScreen(false, 0);
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
			_executingPushOrChangeSceneInGameScreenAndRedirectToHeadquartersInner = false;
		}
	}
	
	public void PushOrChangeSceneInGameScreenAndRedirectToMuseum(bool pushOrChange, Player player, ProgramsManager programsManager, int currYear, int currPeriod) {
		
		StartCoroutine(PushOrChangeSceneInGameScreenAndRedirectToMuseumInner(pushOrChange, player, programsManager, currYear, currPeriod));
	}
	
	private IEnumerator PushOrChangeSceneInGameScreenAndRedirectToMuseumInner(bool pushOrChange, Player player, ProgramsManager programsManager, int currYear, int currPeriod) {
		
		if(_executingPushOrChangeSceneInGameScreenAndRedirectToMuseumInner == false) {

			_executingPushOrChangeSceneInGameScreenAndRedirectToMuseumInner = true;
			yield return StartCoroutine(PerformFadeOutEffect(0));
			if(pushOrChange) {
				
				yield return StartCoroutine(PushSceneInGameScreenInner());
			}
			else {
				
				yield return StartCoroutine(ChangeSceneInGameScreenInner());
			}
			AddMuseumMainOverlayToBaseScreen(player);
			// Museum records are updated after the overlay has been added and before the fade in.
			player.MuseumRecords.Update(player, programsManager, currYear, currPeriod);
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
			_executingPushOrChangeSceneInGameScreenAndRedirectToMuseumInner = false;
		}
	}
	
	public void PushOrChangeSceneInGameScreenAndRedirectToObservatory(bool pushOrChange, Player player, ProgramsManager programsManager, int currYear, int currPeriod) {
		
		StartCoroutine(PushOrChangeSceneInGameScreenAndRedirectToObservatoryInner(pushOrChange, player, programsManager, currYear, currPeriod));
	}
	
	private IEnumerator PushOrChangeSceneInGameScreenAndRedirectToObservatoryInner(bool pushOrChange, Player player, ProgramsManager programsManager, int currYear, int currPeriod) {
		
		if(_executingPushOrChangeSceneInGameScreenAndRedirectToObservatoryInner == false) {

			_executingPushOrChangeSceneInGameScreenAndRedirectToObservatoryInner = true;
			yield return StartCoroutine(PerformFadeOutEffect(0));
			if(pushOrChange) {
				
				yield return StartCoroutine(PushSceneInGameScreenInner());
			}
			else {
				
				yield return StartCoroutine(ChangeSceneInGameScreenInner());
			}
			AddObservatoryOverlayToBaseScreen();
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
			_executingPushOrChangeSceneInGameScreenAndRedirectToObservatoryInner = false;
		}
	}
	
	public void PushOrChangeSceneInGameScreenAndRedirectToPAO(bool pushOrChange) {
		
		StartCoroutine(PushOrChangeSceneInGameScreenAndRedirectToPAOInner(pushOrChange));
	}
	
	private IEnumerator PushOrChangeSceneInGameScreenAndRedirectToPAOInner(bool pushOrChange) {
		
		if(_executingPushOrChangeSceneInGameScreenAndRedirectToPAOInner == false) {

			_executingPushOrChangeSceneInGameScreenAndRedirectToPAOInner = true;
			yield return StartCoroutine(PerformFadeOutEffect(0));
			if(pushOrChange) {
				
				yield return StartCoroutine(PushSceneInGameScreenInner());
			}
			else {
				
				yield return StartCoroutine(ChangeSceneInGameScreenInner());
			}
			AddPAOMainOverlayToBaseScreen();
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
			_executingPushOrChangeSceneInGameScreenAndRedirectToPAOInner = false;
		}
	}
	
	public void PushOrChangeSceneInGameScreenAndRedirectToVAB(bool pushOrChange) {
		
		StartCoroutine(PushOrChangeSceneInGameScreenAndRedirectToVABInner(pushOrChange));
	}
	
	private IEnumerator PushOrChangeSceneInGameScreenAndRedirectToVABInner(bool pushOrChange) {
		
		if(_executingPushOrChangeSceneInGameScreenAndRedirectToVABInner == false) {

			_executingPushOrChangeSceneInGameScreenAndRedirectToVABInner = true;
			yield return StartCoroutine(PerformFadeOutEffect(0));
			if(pushOrChange) {
				
				yield return StartCoroutine(PushSceneInGameScreenInner());
			}
			else {
				
				yield return StartCoroutine(ChangeSceneInGameScreenInner());
			}
			AddVABMainOverlayToBaseScreen();
			yield return new WaitForSeconds(0.1f);
			PerformFadeInEffect();
			_executingPushOrChangeSceneInGameScreenAndRedirectToVABInner = false;
		}
	}
	
	/// <summary>
	/// Builds a VAB assignments layout path from an optional "Prefabs/", the VABAssign prefix, the
	/// layout ID, "Overlay-" and GetSuffixBasedOnCurrentScreenResolution. On a 16:10 screen the
	/// suffix is empty, so the path ends in "Overlay-".
	/// </summary>
	public string GetVABAssignmentsOverlayMissionControlPath(string missionConfigurationMissionControlLayoutID, bool includeFullPathPrefix) {

		string result = includeFullPathPrefix ? "Prefabs/" : string.Empty;
		return result + VABAssignmentsOverlayPrefix + missionConfigurationMissionControlLayoutID + "Overlay-" + GetSuffixBasedOnCurrentScreenResolution();
	}
	
	/// <summary>
	/// Same construction for flight crew layouts.
	/// </summary>
	public string GetVABAssignmentsOverlayFlightCrewPath(string missionConfigurationFlightCrewLayoutID, bool includeFullPathPrefix) {
		
		string result = includeFullPathPrefix ? "Prefabs/" : string.Empty;
		return result + VABAssignmentsOverlayPrefix + missionConfigurationFlightCrewLayoutID + "Overlay-" + GetSuffixBasedOnCurrentScreenResolution();
	}
	
	/// <summary>
	/// Shows numbered messages prefix+1, prefix+2 and so on, one popup at a time on the world map;
	/// with prefix P and count 3 the keys are P1, P2 and P3. The first popup is shown even when the
	/// count is 0. _player and _gameWorld are set after the first popup is added, which is early
	/// enough because they are only read when OK is clicked.
	/// </summary>
	public void ShowSeriesOfMessages(string messageKeyPrefix, string messageTitle, int numOfMessagesToShowInTheSeries, GameWorld gameWorld) {
		
		_seriesOfMessagesKeyPrefix = messageKeyPrefix;
		_seriesOfMessagesMessageTitle = messageTitle;
		_numOfMessagesShownInSeries = 1;
		_numOfMessagesToShowInTheSeries = numOfMessagesToShowInTheSeries;
		
		ShowSeriesOfMessagesInner(messageTitle, messageKeyPrefix, gameWorld);
		_player = gameWorld.GamePlayerScriptRef.Player;
		_gameWorld = gameWorld;
	}
	
	/// <summary>
	/// The key is the prefix followed by the current 1-based index, looked up through the game
	/// world.
	/// </summary>
	private void ShowSeriesOfMessagesInner(string messageTitle, string messageKeyPrefix, GameWorld gameWorld) {
		
		AddMessagePopUpOKSmallOverlayToBaseScreen(WorldMapBaseScreenPrefab, messageTitle, gameWorld.GetCommonGameWorldOrUIString(messageKeyPrefix + _numOfMessagesShownInSeries), OnShowSeriesOfMessagesInnerOKButtonClicked, true);
	}
	
	/// <summary>
	/// Removes the popup and records the prefix, not the numbered key, as acknowledged, then shows
	/// the next message. After P3 the index becomes 4, the test 4 &lt;= 3 fails, and the series
	/// ends.
	/// </summary>
	private void OnShowSeriesOfMessagesInnerOKButtonClicked() {

		RemoveTopmostOverlay();
		_player.AddInstructionMessageAcknowledged(_seriesOfMessagesKeyPrefix);
		if(++_numOfMessagesShownInSeries <= _numOfMessagesToShowInTheSeries) {
			
			ShowSeriesOfMessagesInner(_seriesOfMessagesMessageTitle, _seriesOfMessagesKeyPrefix, _gameWorld);
		}
	}
	
	/// <summary>
	/// Shows a single instruction popup. The player is stored after the popup is added, before any
	/// OK can be clicked.
	/// </summary>
	public void ShowInstructionMessage(string title, string messageKey, GameWorld gameWorld) {
		
		_currMessageKey = messageKey;
		AddMessagePopUpOKSmallOverlayToBaseScreen(WorldMapBaseScreenPrefab, title, gameWorld.GetCommonGameWorldOrUIString(_currMessageKey), OnShowMessageOKButtonClicked, true);
		_player = gameWorld.GamePlayerScriptRef.Player;
	}
	
	/// <summary>
	/// Removes the popup and records the stored key as acknowledged. A second
	/// ShowInstructionMessage before OK replaces _currMessageKey, so only the newer key is
	/// recorded.
	/// </summary>
	protected void OnShowMessageOKButtonClicked() {

		RemoveTopmostOverlay();
		_player.AddInstructionMessageAcknowledged(_currMessageKey);
	}
}
