/*
 * Drives the space-complex world map screen. It builds the agency-specific map panel once, then
 * redraws the ground, buildings, ambience and launch pads for the current time of day. Each
 * activation (Initialize, then every OnReactivate) advances a day/night counter and redraws the
 * map. Update runs a state machine in CheckConditions, one step per frame, that waits while any
 * message popup is open. Once that finishes, Update shows the multiplayer chat overlay once and
 * then hands over to DisplayInformationMessages, which shows one notice at a time; popup OK
 * handlers remove the topmost overlay, and the game-over ones also pop the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldMapBaseScreenGameLogic : InGameBaseScreen
{
    /// <summary>
    /// Time of day used to pick texture variants; NumDayTimes is not a real time of day and maps to
    /// an empty suffix in GetSuffixForDayTime.
    /// </summary>
    public enum DayTimeT : int
    {
        Day = 0,
        Night = 1,
        NumDayTimes = 2,
    }

    /// <summary>
    /// Number of screen activations each time of day lasts before OnReactivateInner flips it.
    /// </summary>
    private const int NumTimesPerDayTime = 4;
    /// <summary>
    /// Compared against a game mode cast to int to detect the plain campaign mode.
    /// </summary>
    private const int CampaignGameModeIndex = 0;
    /// <summary>
    /// Base screen path that message popups are attached to.
    /// </summary>
    private const string WorldMapBaseScreenPath = "BaseScreens/WorldMapBaseScreen";
    private const string MannedLunarLandingGoalID = "MANNED_LUNAR_LANDING";

    /// <summary>
    /// Parent under which the agency panel prefab is instantiated, placed at its local origin with
    /// unit scale.
    /// </summary>
    public Transform WorldMapPanelBaseTransformNode;
    private bool _worldMapPanelHasBeenSetup;
    public UITexture WorldMapBackgroundTexture;
    /// <summary>
    /// This array, LaunchPads and WorldMapBackgroundTexture are replaced with the instantiated
    /// panel's references the first time the map is drawn, so inspector values only matter before
    /// that.
    /// </summary>
    public GameObject[] SpaceCenterBuildings;
    /// <summary>
    /// Not replaced by the panel; in daytime each one is randomly shown, at night all are hidden.
    /// </summary>
    public GameObject[] DaylightAmbienceObjects;
    public UITexture[] LaunchPads;
    public GameObject[] ConstructionBars;
    public UIToggle ConstructionModeCheckbox;
    public WMShowBuildingsButtonER WMShowBuildingsButtonERScriptRef;

    private DayTimeT _currDayTime;
    private bool _isInConstructionMode;
    /// <summary>
    /// Counts activations; zero means the first one, which resets the day/night cycle to Day.
    /// </summary>
    private int _reactiveInnerCounter;
    private bool _allConditionsHaveBeenChecked;
    /// <summary>
    /// Index of the current step in CheckConditions, 0 to 4; it advances only when a step returns
    /// true.
    /// </summary>
    private int _conditionCheckState;
    private bool _multiplayerVictoryConditionChecked;
    private bool _PBEMChatWindowHasBeenDisplayed;
    private bool _spaceAgencyEstablishedPopupHasBeenDisplayed;
    private bool _advisorIntroductionPopupHasBeenDisplayed;
    private bool _moonDecisionPopupHasBeenDisplayed;
    private bool _victoryPopupHasBeenDisplayed;
    private bool _defeatPopupHasBeenDisplayed;
    private bool _budgetInformationPopupHasBeenDisplayed;
    private bool _goalsInformationPopupHasBeenDisplayed;
    /// <summary>
    /// Activations left in the current time of day; starts at NumTimesPerDayTime.
    /// </summary>
    private int _numTimesCurrDayTimeHasBeenUsed = NumTimesPerDayTime;

    /// <summary>
    /// Setting it keeps the checkbox, the stored flag and every construction bar in step; it does
    /// not redraw the map.
    /// </summary>
    public bool IsInConstructionMode
    {
        get {
            return _isInConstructionMode;
        }
        set {
            ConstructionModeCheckbox.isChecked = value;
            _isInConstructionMode = value;
            for (int i = 0; i < ConstructionBars.Length; i++) {
                ConstructionBars[i].SetActive(value);
            }
        }
    }

    /// <summary>
    /// Forwards to the show-buildings button component, so it reads and sets that button's state
    /// rather than a field here.
    /// </summary>
    public bool ShowBuildingsButtonState
    {
        get {
            return WMShowBuildingsButtonERScriptRef.IsChecked();
        }
        set {
            WMShowBuildingsButtonERScriptRef.ForceState(value);
        }
    }

    /// <summary>
    /// Calling OnReactivate here makes the first activation take the same path as later ones, so
    /// the first map draw happens here.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        OnReactivate();
    }

    public override void OnReactivate()
    {
        base.OnReactivate();
        OnReactivateInner();
    }

    /// <summary>
    /// Trace: the first call sets Day with 4 left. Calls 2 to 4 count down to 1, and call 5 reaches
    /// 0, flips to Night and resets to 4. Calls 5 to 8 therefore show Night and call 9 returns to
    /// Day. The map is redrawn on every call.
    /// </summary>
    private void OnReactivateInner()
    {
        if (_reactiveInnerCounter > 0) {
            _numTimesCurrDayTimeHasBeenUsed--;
            if (_numTimesCurrDayTimeHasBeenUsed == 0) {
                _currDayTime = (_currDayTime == DayTimeT.Day) ? DayTimeT.Night : DayTimeT.Day;
                _numTimesCurrDayTimeHasBeenUsed = NumTimesPerDayTime;
            }
        } else {
            _currDayTime = DayTimeT.Day;
            _numTimesCurrDayTimeHasBeenUsed = NumTimesPerDayTime;
        }
        _reactiveInnerCounter++;
        UpdateSpaceCenterWorldMap();
    }

    protected override void Update()
    {
        base.Update();
        // Runs every frame: rewrites the top base screen's header with the agency name followed by
        // the localized space-complex label.
        SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues(GamePlayerScriptRef.Player.SpaceAgency.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SPACE_COMPLEX"), string.Empty, true, true, true);

        // Starts the world map playlist only once per screen lifetime, recording when the first
        // frame ran.
        if (!_firstUpdateHasRan) {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;
            InitializePlaylistAndStartPlayingIt();
        }

        // Only one branch runs per frame. All condition checks must finish first, then the
        // multiplayer chat overlay is shown once, and only after that do information popups start.
        if (!_allConditionsHaveBeenChecked) {
            CheckConditions();
        } else if (MustDisplayPBEMChatWindow()) {
            _PBEMChatWindowHasBeenDisplayed = true;
            SceneOrchestratorScriptRef.AddWorldMapMPSendMessageOverlay(GameWorldScriptRef.RetrieveAllChatHistory(), false);
        } else {
            DisplayInformationMessages();
        }
    }

    public void InitializePlaylistAndStartPlayingIt()
    {
        AmbientMusicManagerScriptRef.InitializeAndPlayMusicPlaylistWorldMap(GameWorldScriptRef.IsInFirstTurnOfTheGame());
    }

    /// <summary>
    /// Runs one step per call. The early return while a message popup is up makes each step wait
    /// until the previous step's popup is closed. Steps 0 to 3 return true to advance; step 4 ends
    /// the sequence.
    /// </summary>
    private void CheckConditions()
    {
        if (SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed()) {
            return;
        }

        bool advanceToNextCheck = false;
        switch (_conditionCheckState) {
        case 0:
            advanceToNextCheck = CheckForDefeatCondition();
            break;
        case 1:
            advanceToNextCheck = InformNewProgramCategoriesAvailable();
            break;
        case 2:
            advanceToNextCheck = DisplayDecisionEvent();
            break;
        case 3:
            advanceToNextCheck = CheckForMultiplayerVictoryCondition();
            break;
        case 4:
            _allConditionsHaveBeenChecked = true;
            break;
        }

        if (advanceToNextCheck) {
            _conditionCheckState++;
        }
    }

    public override bool ScenesAccessedFromAccessorButtonsNeedToBePushedOrChanged()
    {
        return true;
    }

    /// <summary>
    /// Always returns true, so the sequence moves on even when a popup was added; that popup then
    /// holds back the next step through the check at the top of CheckConditions. Negative funds end
    /// the game in any mode. In the plain campaign an achieved objective gives an information popup
    /// and a failed one a game-over popup. In the race-to-the-moon campaign, the player's landing
    /// goal being achieved or cancelled shows victory; otherwise the goal being accomplished by the
    /// game world's campaign participant shows defeat.
    /// </summary>
    private bool CheckForDefeatCondition()
    {
        Player playerRef = GamePlayerScriptRef.Player;
        if (playerRef.Funds < 0f) {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(WorldMapBaseScreenPath, GameWorldScriptRef.GetCommonGameWorldOrUIString("GAME_OVER"), GameWorldScriptRef.GetCommonGameWorldOrUIString("RED_NUMBERS"), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnDismissedPopupOKButtonClicked), true);
        } else if ((int)playerRef.GameMode == CampaignGameModeIndex) {
            if (playerRef.HasAccomplishedLongTermCampaignObjectiveInLastTurn) {
                // Cleared before the popup is added, so the achievement is reported only once.
                playerRef.HasAccomplishedLongTermCampaignObjectiveInLastTurn = false;
                SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(WorldMapBaseScreenPath, GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("ACHIEVED_LONG_TERM_OBJECTIVES"), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnGSACampaignVictoryPopupOKButtonClicked), true);
            } else if (playerRef.HasFailedLongTermCampaignObjective) {
                SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(WorldMapBaseScreenPath, GameWorldScriptRef.GetCommonGameWorldOrUIString("GAME_OVER"), GameWorldScriptRef.GetCommonGameWorldOrUIString("FAILED_LONG_TERM_OBJECTIVES"), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnDismissedPopupOKButtonClicked), true);
            }
        } else if (GameModeT.IsCampaignRTTMGameMode(playerRef.GameMode)) {
            if (playerRef.HasAchievedOrCancelledGoal(MannedLunarLandingGoalID)) {
                SceneOrchestratorScriptRef.AddWorldMapNotificationOverlay(GameWorldScriptRef, WorldMapNotificationOverlay.OverlayT.Victory, playerRef.SpaceAgency, playerRef.SpaceAgencyAsZeroBasedIndex);
            } else if (GameWorldScriptRef.CampaignRTTMParticipant.HasGoalBeenAlreadyAccomplished(MannedLunarLandingGoalID)) {
                SceneOrchestratorScriptRef.AddWorldMapNotificationOverlay(GameWorldScriptRef, WorldMapNotificationOverlay.OverlayT.Defeat, playerRef.SpaceAgency, playerRef.SpaceAgencyAsZeroBasedIndex);
            }
        }
        return true;
    }

    private void OnGSACampaignVictoryPopupOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }

    /// <summary>
    /// Used for game-over popups: closes the popup and leaves the world map scene.
    /// </summary>
    private void OnDismissedPopupOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        SceneOrchestratorScriptRef.PopScene(true, true);
    }

    /// <summary>
    /// Skipped in the first turn, and always returns true. Example with two new IDs: the text is
    /// the NEW_PGM_CTGS string, a space, the FOLLOWING_NEW_PGM_CTGS string, a colon and a newline,
    /// then one "- name" line per category. With a single ID the A_NEW_PGM_CTG string is used
    /// instead.
    /// </summary>
    private bool InformNewProgramCategoriesAvailable()
    {
        if (!GameWorldScriptRef.IsInFirstTurnOfTheGame()) {
            Player playerRef = GamePlayerScriptRef.Player;
            List<string> newCategoryIDs = playerRef.GetPgmCtgIDsThatBecameAvailableOnThisTurn(GameWorldScriptRef.ProgramsManagerRef);
            if (newCategoryIDs.Count > 0) {
                string message = GameWorldScriptRef.GetCommonGameWorldOrUIString("NEW_PGM_CTGS") + " ";
                message = message + (newCategoryIDs.Count > 1 ? GameWorldScriptRef.GetCommonGameWorldOrUIString("FOLLOWING_NEW_PGM_CTGS") : GameWorldScriptRef.GetCommonGameWorldOrUIString("A_NEW_PGM_CTG")) + ":\n";
                foreach (string categoryID in newCategoryIDs) {
                    message = message + "- " + GameWorldScriptRef.ProgramsManagerRef.GetProgramCategoryName(categoryID) + "\n";
                }
                SceneOrchestratorScriptRef.AddMessagePopUpOKMediumOverlayToBaseScreen(WorldMapBaseScreenPath, GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), message, new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnInformNewProgramCategoriesAvailableOKButtonClicked), true);
            }
        }
        return true;
    }

    private void OnInformNewProgramCategoriesAvailableOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }

    /// <summary>
    /// Always returns true, so step 2 of CheckConditions passes straight through.
    /// </summary>
    private bool DisplayDecisionEvent()
    {
        return true;
    }

    /// <summary>
    /// The body runs only once. In a multiplayer game where the opposing faction has landed on the
    /// Moon, it shows a game-over popup and returns false. Every later call then returns false at
    /// the guard, so the step counter stays at 3 and the popup's OK handler takes over. Otherwise
    /// it returns true and the sequence finishes.
    /// </summary>
    private bool CheckForMultiplayerVictoryCondition()
    {
        if (_multiplayerVictoryConditionChecked) {
            return false;
        }
        _multiplayerVictoryConditionChecked = true;

        bool conditionHandled = true;
        if (GameModeT.IsMultiplayerGameMode(GameWorldScriptRef.GameMode) && GameWorldScriptRef.HasTheOpposingFactionAchievedASpecificGenericGoal(MannedLunarLandingGoalID, true)) {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(WorldMapBaseScreenPath, "Game Over", "The opposing faction has achieved a Moon landing and has won the Race to the Moon! The game will now be uploaded to the server and the other player will be declared as the winner.", new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOpposingFactionWonTheRTTMOKButtonClicked), true);
            conditionHandled = false;
        }
        return conditionHandled;
    }

    /// <summary>
    /// Closes the popup, reads the current upload progress text and value, then passes the game
    /// stream, misc data, progress, opposing side, orchestrator and this screen's path to the PBEM
    /// manager's upload-and-pop call.
    /// </summary>
    private void OnOpposingFactionWonTheRTTMOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        string progressText;
        int progressValue;
        GameWorldScriptRef.UpdateMultiplayerFilestreamUpdateProgress(out progressText, out progressValue);
        PBEMManagerScriptRef.UploadGameInstanceWinningGameAndPopScene(GameWorldScriptRef.GetMPGameMemoryStreamForReading(), GameWorldScriptRef.MiscDataFromMPGame, progressText, progressValue.ToString(), GameWorldScriptRef.PBEMOpposingPlayerSide, SceneOrchestratorScriptRef, WorldMapBaseScreenPath);
    }

    /// <summary>
    /// True only in multiplayer, and only until Update has shown the chat overlay once.
    /// </summary>
    private bool MustDisplayPBEMChatWindow()
    {
        return GameModeT.IsMultiplayerGameMode(GameWorldScriptRef.GameMode) && !_PBEMChatWindowHasBeenDisplayed;
    }

    private void RetrieveAndShowShortTermGoals()
    {
        Debug.LogWarning("RetrieveAndShowShortTermGoals.");
    }

    /// <summary>
    /// Public so the construction popup can redraw after a purchase. The panel must exist before
    /// the draw steps, because they use the arrays and the texture it supplies. Every step uses the
    /// same D or N suffix.
    /// </summary>
    public void UpdateSpaceCenterWorldMap()
    {
        Debug.Log("UpdateSpaceCenterWorldMap.");
        InitializeSpaceAgencyWorldMapPanel(GamePlayerScriptRef.Player.SpaceAgency);
        string timeOfDaySuffix = GetSuffixForDayTime(_currDayTime);
        UpdateSpaceCenterGroundPlane(timeOfDaySuffix);
        UpdateSpaceCenterBuildings(timeOfDaySuffix);
        UpdateDaylightAmbienceObjects();
        UpdateLaunchPads(timeOfDaySuffix);
    }

    /// <summary>
    /// Runs once; later calls return at the guard. Example: for agency NASA the prefab path is
    /// Prefabs/BaseScreens/WorldMapPanelsNASA-16.9. New arrays are filled with the panel's objects,
    /// and buildings that carry a world map event receiver get a back-reference to this screen.
    /// </summary>
    private void InitializeSpaceAgencyWorldMapPanel(SpaceAgencyT spaceAgency)
    {
        if (_worldMapPanelHasBeenSetup) {
            return;
        }

        GameObject panelObject = Instantiate(Resources.Load("Prefabs/BaseScreens/WorldMapPanels" + spaceAgency.ToString() + "-16.9") as GameObject) as GameObject;
        panelObject.transform.parent = WorldMapPanelBaseTransformNode;
        panelObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        panelObject.transform.localScale = new Vector3(1f, 1f, 1f);

        WorldMapPanel worldMapPanel = panelObject.GetComponent<WorldMapPanel>();
        WorldMapBackgroundTexture = worldMapPanel.WorldMapBackgroundTexture;

        SpaceCenterBuildings = new GameObject[worldMapPanel.SpaceCenterBuildings.Length];
        for (int i = 0; i < SpaceCenterBuildings.Length; i++) {
            SpaceCenterBuildings[i] = worldMapPanel.SpaceCenterBuildings[i];
            WidgetEventReceiverWorldMap eventReceiver = worldMapPanel.SpaceCenterBuildings[i].GetComponent<WidgetEventReceiverWorldMap>();
            if (eventReceiver != null) {
                eventReceiver.WorldMapBaseScreenGameLogicScriptRef = this;
            }
        }

        LaunchPads = new UITexture[worldMapPanel.LaunchPadsTextures.Length];
        for (int i = 0; i < LaunchPads.Length; i++) {
            LaunchPads[i] = worldMapPanel.LaunchPadsTextures[i];
        }

        WMShowBuildingsButtonERScriptRef.BuildingsReference = worldMapPanel.BuildingReference;
        WMShowBuildingsButtonERScriptRef.SetBuildingsFrames(worldMapPanel.BuildingsFrames);
        _worldMapPanelHasBeenSetup = true;
    }

    /// <summary>
    /// The ground plane variant depends on whether all three main buildings exist: astronaut
    /// center, mission control and vehicle assembly building. The texture is assigned in the
    /// provider's callback.
    /// </summary>
    private void UpdateSpaceCenterGroundPlane(string timeOfDaySuffix)
    {
        Player playerRef = GamePlayerScriptRef.Player;
        bool mainBuildingsConstructed = playerRef.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.AstronautCenter).HasBeenConstructed()
                                        && playerRef.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.MissionControl).HasBeenConstructed()
                                        && playerRef.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding).HasBeenConstructed();
        AssetsProviderScriptRef.GetSpaceComplexGroundPlanePath(timeOfDaySuffix, mainBuildingsConstructed, playerRef.SpaceAgency, (UnityEngine.Object value) => {
            WorldMapBackgroundTexture.mainTexture = (Texture)value;
        });
    }

    /// <summary>
    /// Only objects whose name matches a building enum member are updated; others are skipped. The
    /// asset ID is the enum name followed by the player's state string for that building.
    /// </summary>
    private void UpdateSpaceCenterBuildings(string timeOfDaySuffix)
    {
        Player playerRef = GamePlayerScriptRef.Player;
        for (int i = 0; i < SpaceCenterBuildings.Length; i++) {
            if (!Enum.IsDefined(typeof(SpaceComplexDataManager.SpaceCenterBuildingsType), SpaceCenterBuildings[i].name)) {
                continue;
            }

            SpaceComplexDataManager.SpaceCenterBuildingsType buildingType = (SpaceComplexDataManager.SpaceCenterBuildingsType)Enum.Parse(typeof(SpaceComplexDataManager.SpaceCenterBuildingsType), SpaceCenterBuildings[i].name);
            string buildingID = buildingType.ToString() + playerRef.GetSpaceCenterBuildingStateAsString(buildingType);
            WorldMapBaseScreenBuilding worldMapBaseScreenBuildingScript = SpaceCenterBuildings[i].GetComponent<WorldMapBaseScreenBuilding>();
            // The callback captures the per-iteration local, so each texture lands on its own
            // building even if it arrives after the loop has moved on.
            AssetsProviderScriptRef.GetSpaceComplexBuilding(buildingID, timeOfDaySuffix, playerRef.SpaceAgency, (UnityEngine.Object value) => {
                worldMapBaseScreenBuildingScript.BackgroundSprite.mainTexture = (Texture)value;
            });
        }
    }

    /// <summary>
    /// In daytime each object is shown when Random.Range(0, 100) returns 0 to 59, so about 60 draws
    /// in 100, and the choice is rerolled on every redraw. At night all are hidden.
    /// </summary>
    private void UpdateDaylightAmbienceObjects()
    {
        if (_currDayTime == DayTimeT.Day) {
            for (int i = 0; i < DaylightAmbienceObjects.Length; i++) {
                DaylightAmbienceObjects[i].SetActive(UnityEngine.Random.Range(0, 100) < 60);
            }
        } else {
            for (int i = 0; i < DaylightAmbienceObjects.Length; i++) {
                DaylightAmbienceObjects[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Agencies other than these three leave the pads as they are.
    /// </summary>
    private void UpdateLaunchPads(string timeOfDaySuffix)
    {
        Player playerRef = GamePlayerScriptRef.Player;
        if (playerRef.SpaceAgency == SpaceAgencyT.GSA) {
            UpdateLaunchPadsGSA(timeOfDaySuffix);
        } else if (playerRef.SpaceAgency == SpaceAgencyT.NASA) {
            UpdateLaunchPadsNASA(timeOfDaySuffix);
        } else if (playerRef.SpaceAgency == SpaceAgencyT.Soviet) {
            UpdateLaunchPadsSoviet(timeOfDaySuffix);
        }
    }

    /// <summary>
    /// Each pad shows the first listed rocket the player owns. Because &amp;&amp; short-circuits,
    /// later rockets for that pad are not checked once one matches, and a pad is hidden only when
    /// none match. Example: with JUPITER-C owned, pad 0 uses its texture and TITAN_II is not looked
    /// at.
    /// </summary>
    private void UpdateLaunchPadsGSA(string timeOfDaySuffix)
    {
        if (!CheckIfLaunchPadShouldBePlaced(0, "JUPITER-C", timeOfDaySuffix) && !CheckIfLaunchPadShouldBePlaced(0, "TITAN_II", timeOfDaySuffix) && !CheckIfLaunchPadShouldBePlaced(0, "PROTON", timeOfDaySuffix) && !CheckIfLaunchPadShouldBePlaced(0, "THOR-ABLE", timeOfDaySuffix)) {
            LaunchPads[0].gameObject.SetActive(false);
        }
        if (!CheckIfLaunchPadShouldBePlaced(1, "ATLAS", timeOfDaySuffix) && !CheckIfLaunchPadShouldBePlaced(1, "REDSTONE", timeOfDaySuffix) && !CheckIfLaunchPadShouldBePlaced(1, "SATURN_I", timeOfDaySuffix)) {
            LaunchPads[1].gameObject.SetActive(false);
        }
        if (!CheckIfLaunchPadShouldBePlaced(2, "SATURN_V", timeOfDaySuffix)) {
            LaunchPads[2].gameObject.SetActive(false);
        }
        if (!CheckIfLaunchPadShouldBePlaced(3, "TITAN_IIIE-CENTAUR", timeOfDaySuffix)) {
            LaunchPads[3].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same pattern as the GSA layout, with a different rocket-to-pad assignment.
    /// </summary>
    private void UpdateLaunchPadsNASA(string timeOfDaySuffix)
    {
        if (!CheckIfLaunchPadShouldBePlaced(0, "ATLAS", timeOfDaySuffix) && !CheckIfLaunchPadShouldBePlaced(0, "TITAN_II", timeOfDaySuffix)) {
            LaunchPads[0].gameObject.SetActive(false);
        }
        if (!CheckIfLaunchPadShouldBePlaced(1, "REDSTONE", timeOfDaySuffix) && !CheckIfLaunchPadShouldBePlaced(1, "SATURN_I", timeOfDaySuffix) && !CheckIfLaunchPadShouldBePlaced(1, "THOR-ABLE", timeOfDaySuffix)) {
            LaunchPads[1].gameObject.SetActive(false);
        }
        if (!CheckIfLaunchPadShouldBePlaced(2, "SATURN_V", timeOfDaySuffix)) {
            LaunchPads[2].gameObject.SetActive(false);
        }
        if (!CheckIfLaunchPadShouldBePlaced(3, "TITAN_IIIE-CENTAUR", timeOfDaySuffix)) {
            LaunchPads[3].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The Soviet layout uses pads 0 to 2 only; any pad beyond index 2 is left as it is.
    /// </summary>
    private void UpdateLaunchPadsSoviet(string timeOfDaySuffix)
    {
        if (!CheckIfLaunchPadShouldBePlaced(0, "N1", timeOfDaySuffix)) {
            LaunchPads[0].gameObject.SetActive(false);
        }
        if (!CheckIfLaunchPadShouldBePlaced(1, "PROTON", timeOfDaySuffix)) {
            LaunchPads[1].gameObject.SetActive(false);
        }
        if (!CheckIfLaunchPadShouldBePlaced(2, "R-7", timeOfDaySuffix)) {
            LaunchPads[2].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns false for every rocket until the vehicle assembly building is built, so until then
    /// every pad gets hidden. Ownership is matched by prefix against the player's mission
    /// components. The pad is shown at once, and the callback later sets its texture and sizes the
    /// widget to the texture's pixel dimensions.
    /// </summary>
    private bool CheckIfLaunchPadShouldBePlaced(int launchPadIndex, string rocketMsnCmpID, string timeOfDaySuffix)
    {
        Player playerRef = GamePlayerScriptRef.Player;
        if (!playerRef.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding).HasBeenConstructed()) {
            return false;
        }

        if (playerRef.HasMissionComponentThatStartsWithPrefix(rocketMsnCmpID)) {
            LaunchPads[launchPadIndex].gameObject.SetActive(true);
            AssetsProviderScriptRef.GetLaunchPad(rocketMsnCmpID, timeOfDaySuffix, playerRef.SpaceAgency, (UnityEngine.Object value) => {
                Texture launchPadTexture = (Texture)value;
                LaunchPads[launchPadIndex].mainTexture = launchPadTexture;
                LaunchPads[launchPadIndex].width = launchPadTexture.width;
                LaunchPads[launchPadIndex].height = launchPadTexture.height;
            });
            return true;
        }
        return false;
    }

    /// <summary>
    /// Day gives D and Night gives N; any other value, such as NumDayTimes, gives an empty suffix.
    /// </summary>
    private string GetSuffixForDayTime(DayTimeT dayTime)
    {
        string suffix = string.Empty;
        switch (dayTime) {
        case DayTimeT.Day:
            suffix = "D";
            break;
        case DayTimeT.Night:
            suffix = "N";
            break;
        }
        return suffix;
    }

    /// <summary>
    /// Shows at most one notice per call and nothing while any overlay is up, so the chain moves on
    /// one popup at a time as each is closed. Branches are in priority order. Each flag is set
    /// before its overlay is added, so each notice appears once per screen lifetime.
    /// </summary>
    private void DisplayInformationMessages()
    {
        if (SceneOrchestratorScriptRef.IsOverlayBeingDisplayed()) {
            return;
        }

        Player playerRef = GamePlayerScriptRef.Player;
        if (GameWorldScriptRef.IsInFirstTurnOfTheGame() && !_spaceAgencyEstablishedPopupHasBeenDisplayed) {
            _spaceAgencyEstablishedPopupHasBeenDisplayed = true;
            SceneOrchestratorScriptRef.AddWorldMapNotificationOverlay(GameWorldScriptRef, WorldMapNotificationOverlay.OverlayT.SpaceAgencyEstablished, playerRef.SpaceAgency, playerRef.SpaceAgencyAsZeroBasedIndex);
        } else if (GameWorldScriptRef.IsInFirstTurnOfTheGame() && !_advisorIntroductionPopupHasBeenDisplayed) {
            _advisorIntroductionPopupHasBeenDisplayed = true;
            SceneOrchestratorScriptRef.AddWorldMapNotificationOverlay(GameWorldScriptRef, WorldMapNotificationOverlay.OverlayT.AdvisorIntroduction, playerRef.SpaceAgency, playerRef.SpaceAgencyAsZeroBasedIndex);
        } else if (GameWorldScriptRef.IsInSecondTurnOfTheGame() && GameModeT.IsCampaignRTTMGameMode(GameWorldScriptRef.GameMode) && !_moonDecisionPopupHasBeenDisplayed) {
            _moonDecisionPopupHasBeenDisplayed = true;
            SceneOrchestratorScriptRef.AddWorldMapNotificationOverlay(GameWorldScriptRef, WorldMapNotificationOverlay.OverlayT.MoonDecision, playerRef.SpaceAgency, playerRef.SpaceAgencyAsZeroBasedIndex);
        } else if (!_budgetInformationPopupHasBeenDisplayed && GameWorldScriptRef.IsFirstTurnOrSeasonForBudgetComputation(playerRef)) {
            _budgetInformationPopupHasBeenDisplayed = true;
            int minTargetPrestige;
            int maxTargetPrestige;
            float minBudget;
            float maxBudget;
            GameWorldScriptRef.RetrievePrestigePointsAndBudgetsGrantedForUpcomingBudgetReview(playerRef, out minTargetPrestige, out minBudget, out maxTargetPrestige, out maxBudget);
            // Shape: the new budget per season, then the minimum and maximum target prestige, then
            // the budget granted for each, with both money values formatted to one decimal place.
            string message = GameWorldScriptRef.GetCommonGameWorldOrUIString("NEW_BUDGET_PER_SEASON") + " " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(GameWorldScriptRef.CurrentBudgetPerSeason) + ".\n"
                             + GameWorldScriptRef.GetCommonGameWorldOrUIString("MIN_MAX_TARGET_PRESTIGE") + " " + minTargetPrestige.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("AND") + " " + maxTargetPrestige + ", "
                             + GameWorldScriptRef.GetCommonGameWorldOrUIString("GRANT_A_BUDGET_OF") + " " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(minBudget) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("AND") + " "
                             + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(maxBudget) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("PER_SEASON_RESPECTIVELY") + ".";
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(WorldMapBaseScreenPath, GameWorldScriptRef.GetCommonGameWorldOrUIString("BUDGET_INFORMATION"), message, new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), true);
        } else if (!_goalsInformationPopupHasBeenDisplayed && (int)GameWorldScriptRef.GameMode == CampaignGameModeIndex && GameWorldScriptRef.IsFirstTurnOrSeasonForBudgetComputation(playerRef)) {
            _goalsInformationPopupHasBeenDisplayed = true;
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(WorldMapBaseScreenPath, GameWorldScriptRef.GetCommonGameWorldOrUIString("CAMPAIGN_OBJ_INFO"), GameWorldScriptRef.GetCommonGameWorldOrUIString("NEW_CAMPAIGN_OBJ_ADDED"), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), true);
        } else if (GameWorldScriptRef.IsInSecondTurnOfTheGame() && !GamePlayerScriptRef.Player.HasInstructionMessageBeenAcknowledged("BUDGET_STGR_MSG_")) {
            SceneOrchestratorScriptRef.ShowSeriesOfMessages("BUDGET_STGR_MSG_", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), 2, GameWorldScriptRef);
        }
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
