/*
 * Builds and runs the news overlay shown between seasons. Initialize first files and clears the
 * player's cancelled missions. In campaign RTTM mode it simulates the opposing faction's turn into
 * three ID lists and credits that faction's goals. It then sets the agency logo and calls
 * PopulateNewsItems. PopulateNewsItems walks every NewsItemType in enum order, asks one text
 * builder per value for a string, and adds a grid entry for each non-empty result, cutting long
 * texts to a five-line preview. Update keeps the base screen header set and starts the two alpha
 * tweens two seconds after the first frame; a click skips them. TweenerFinished counts tween
 * completions, and on the second one it enables the process button and scrolling.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ETInterseasonOverlay : UIScreenOrOverlay {

	// externally initialized reference variables
	public Texture[] LogosTextures;
	/// <summary>
	/// Fades in the logo panel. It is started at the same moment as NewsPanelTweenAlpha, and
	/// TweenerFinished waits for exactly two completions, so these two tweens are the ones expected
	/// to report back.
	/// </summary>
	public TweenAlpha LogoNewsPanelTweenAlpha;
	/// <summary>
	/// Its UITexture receives the logo picked from LogosTextures by the player's zero-based agency
	/// index.
	/// </summary>
	public GameObject LogoNews;
	public GameObject NewsGridPanel;
	public TweenAlpha NewsPanelTweenAlpha;
	/// <summary>
	/// Kept from scrolling until TweenersFinished enables it, either after both fades end or when a
	/// click skips them.
	/// </summary>
	public UIScrollView NewsGridPanelDragabblePanel;
	/// <summary>
	/// Activated only in TweenersFinished, so the player cannot move on until the fade-in has ended
	/// or been skipped.
	/// </summary>
	public GameObject ProcessButton;
	/// <summary>
	/// Every news entry is parented here through InstantiateAndPositionThumbnailEntry. Its
	/// Reposition is called both before and after the entries are added.
	/// </summary>
	public UIGrid NewItemsGrid;
	public UIScrollView VerticalPanel;
	/// <summary>
	/// Each instance must carry an ETInterseasonNewsEntry component, because PopulateNewsItems
	/// reads it back with GetComponent and uses it without a null check.
	/// </summary>
	public GameObject	ETInterseasonNewsEntryPrefab;

	// internal only variables
	private	bool		            _tweenersStarted = false;
	/// <summary>
	/// Set once, by TweenersFinished. While it is false, a mouse click can skip the fade and the
	/// delayed tween start can still fire.
	/// </summary>
	private	bool		            _tweenersFinished = false;
	/// <summary>
	/// Incremented by each TweenerFinished callback. Reaching exactly 2 marks both fades as done.
	/// </summary>
	private	int			            _tweenerFinishedCount = 0;

    /// <summary>
    /// Filled by CampaignRTTMParticipant.Simulate during Initialize, and read when the campaign
    /// RTTM news texts are built. Outside campaign RTTM mode these lists stay empty, so their news
    /// items yield no text.
    /// </summary>
    private List<string>            _missionsEndedSuccessfullyRTTMCampaignOpposingFaction = new List<string>();
    /// <summary>
    /// Opposing-faction goal IDs from the simulated turn. Initialize credits each one to the
    /// opposing agency before the news text lists their names.
    /// </summary>
    private List<string>            _goalsAchievedRTTMCampaignOpposingFaction = new List<string>();
    /// <summary>
    /// Opposing-faction program IDs from the simulated turn. They are resolved to names through the
    /// multiplayer programs manager.
    /// </summary>
    private List<string>            _openedPgmsIDsRTTMCampaignOpposingFaction = new List<string>();

	/// <summary>
	/// The declaration order is the order in which PopulateNewsItems builds entries, and each
	/// entry's object name is its zero-padded ordinal. Each value's name is also handed out as a
	/// string key by NewsItemTypeToString and passed to SetValues. Renaming or reordering values
	/// therefore changes lookups, entry names and display order.
	/// </summary>
	public enum NewsItemType {
		AstronautsComingOutFromRestSeason = 0,
        CampaignObjectivesLongTerm,
        CampaignObjectivesShortTerm,
        CampaignRTTMMissionsEndedSuccessfullyOpposingFaction,
        CampaignRTTMGoalsAchievedOpposingFaction,
        CampaignRTTMProgramsOpenedOpposingFaction,
        CancelledMissions,
		DisgruntledEmployees,
		DismissedEmployees,
		FallenAstronauts,
        FinishedMissionsFailed,
		FinishedMissionsSuccess,
		GoalsAchieved,
		GraduatedAstronautsAdvancedTraining,
        GraduatedAstronautsAdvancedTrainingAndBackAgain,
        GraduatedAstronautsBasicTraining,
        GraduatedFlightControllersAdvancedTraining,
        GraduatedFlightControllersAdvancedTrainingAndBackAgain,
        GraduatedFlightControllersBasicTraining,
        GraduatedSETAdvancedTraining,
		GraduatedSETAdvancedTrainingAndBackAgain,
		GraduatedSETBasicTraining,
		HiredAstronauts,
		HiredFlightControllers,
		HiredSET,
		InProgressMissions,
		LaunchedAndFinishedMissionsFailed,
		LaunchedAndFinishedMissionsSuccess,
		LaunchedAndInProgressMissions,
        MaxRDReliabilityReached,
        MaxReliabilityReached,
		OpenedPrograms,
        RandomEventBad,
        RandomEventGood,
		ResigningEmployees,
		RetiringEmployees,
		SETEmployeesAvailableBackAgain,
		SpaceComplexBuildingConstructionStarted,
        SpaceComplexBuildingConstructionEnded,
        SpaceComplexBuildingUpgradeStarted,
		SpaceComplexBuildingUpgradeEnded,
        /// <summary>
        /// The three MP entries produce text only when the game mode is multiplayer. In any other
        /// mode their builders return the empty string and no entry is made.
        /// </summary>
        MPGoalsAchievedOtherFaction,
        MPMissionsPerformedOtherFaction,
        MPProgramsOpenedOtherFaction,
        /// <summary>
        /// Must stay the last real value. Its builder is passed a flag that is true once any
        /// earlier value produced text, so the "no news" line appears only when every other item
        /// was empty.
        /// </summary>
        ZNoNews,
        /// <summary>
        /// Count sentinel, not a news item: PopulateNewsItems loops while the index is below it,
        /// and the switch has no case for it.
        /// </summary>
        NumNewsItemTypes
    };

    /// <summary>
    /// Runs the season-transition bookkeeping before building the news. PopulateNewsItems comes
    /// last because the RTTM text builders read the lists that Simulate fills here.
    /// </summary>
    public override void Initialize() {
        base.Initialize();

		Player player = GamePlayerScriptRef.Player;

        // add cancelled missions to the period record for next season
        player.AddCancelledMissionsToRecord(GameWorldScriptRef.CurrYear, GameWorldScriptRef.CurrPeriod);
        // Empties the live cancelled-mission list only after it has been copied into the period
        // record above.
        player.ClearCancelledMissions();

        // The player's other live missions are cleared in the same step as the cancelled ones,
        // before any news is built.
        player.ClearNonCancelledMissionsAndResetIndex();

        // if multiplayer campaign RTTM, then "play" turn for opposing forces
        if (GameModeT.IsCampaignRTTMGameMode(GameWorldScriptRef.GameMode)) {
            Debug.LogWarning("Processing campaign RTTM events.");

            CampaignRTTMParticipant campaignRTTMParticipant = GameWorldScriptRef.CampaignRTTMParticipant;
            // Simulate receives the shared spmRandom, the multiplayer mission and goal managers,
            // the current year and period, the player, and the three lists to append its results
            // to.
            campaignRTTMParticipant.Simulate(GameWorldScriptRef.spmRandom, GameWorldScriptRef.MissionsConfigurationsManagerMPRef, GameWorldScriptRef.GoalsManagerMPRef, GameWorldScriptRef.CurrYear, GameWorldScriptRef.CurrPeriod, player, _missionsEndedSuccessfullyRTTMCampaignOpposingFaction, _goalsAchievedRTTMCampaignOpposingFaction, _openedPgmsIDsRTTMCampaignOpposingFaction);

            // compute prestige points gained/lost for player by goals achieved/not
            foreach (string goalAchievedOpponent in _goalsAchievedRTTMCampaignOpposingFaction) {
                // Each goal is recorded against the opposing agency of the player's agency, for
                // the current year and period, through the single-player goals manager.
                GameWorldScriptRef.GoalsManagerRef.AddGoalAccomplishedByPlayer(goalAchievedOpponent, GameWorldScriptRef.CurrYear, GameWorldScriptRef.CurrPeriod, SpaceAgency.GetOpposingSpaceAgency(player.SpaceAgency));
            }
        }

        // LogosTextures must hold an entry for every index SpaceAgencyAsZeroBasedIndex can return,
        // or this lookup throws.
        LogoNews.GetComponent<UITexture>().mainTexture = LogosTextures[player.SpaceAgencyAsZeroBasedIndex];

		// now populate with new items...
		PopulateNewsItems();
    }

    /// <summary>
    /// Fills the side panels on wide screens, but only when both filler textures are assigned. Each
    /// side is requested separately with the same type, agency and shared random source. Its
    /// texture is set inside the callback, when the provider delivers the value.
    /// </summary>
    protected override void AssignWidescreenFillersUITextures() {
        if (WidescreenFillerUITextureLeftSide != null && WidescreenFillerUITextureRightSide != null) {
            AssetsProviderScriptRef.GetFillerPanelNewsScreenTexture(FillerTextureType, GamePlayerScriptRef.Player.SpaceAgency, GameWorldScriptRef.spmRandom, value => {
                WidescreenFillerUITextureLeftSide.mainTexture = (Texture)value;
            });
            AssetsProviderScriptRef.GetFillerPanelNewsScreenTexture(FillerTextureType, GamePlayerScriptRef.Player.SpaceAgency, GameWorldScriptRef.spmRandom, value => {
                WidescreenFillerUITextureRightSide.mainTexture = (Texture) value;
            });
        }
    }

	protected override void Update() {

        base.Update();

        // The top base screen's title and subtitle are set again on every frame while this overlay
        // updates, using the localized NEW_SEASON and INTERSEASON strings.
        SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("NEW_SEASON"), GameWorldScriptRef.GetCommonGameWorldOrUIString("INTERSEASON"), false, false, true);

        // First-frame setup: the time recorded here is the reference for the two-second delay
        // before the fade tweens start, and the interseason music starts once.
        if (!_firstUpdateHasRan) {
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;

			// start music anyway
            AmbientMusicManagerScriptRef.PlayMusicInterseasonNews();
		}

		// handle skip...
		if (!_tweenersFinished && GeneralInputManagerScriptRef.GetMouseButtonDown(0)) {
			LogoNewsPanelTweenAlpha.enabled = false;
			LogoNewsPanelTweenAlpha.GetComponent<UIPanel>().alpha = LogoNewsPanelTweenAlpha.to;
			NewsPanelTweenAlpha.enabled = false;
			NewsPanelTweenAlpha.GetComponent<UIPanel>().alpha = NewsPanelTweenAlpha.to;

			TweenersFinished();
		}

		if (!_tweenersFinished) {
			// Two seconds after the first update both fades start together. _tweenersStarted stops
			// them from being played again on later frames.
			if (!_tweenersStarted && Time.time - _firstUpdateRanTime >= 2f) {
				_tweenersStarted = true;

                LogoNewsPanelTweenAlpha.Play();
                NewsPanelTweenAlpha.Play();
			}
		}
	}

	/// <summary>
	/// Completion callback for each fade tween. Because the check is equality, only the second call
	/// runs TweenersFinished; a third or later call does nothing here.
	/// </summary>
	public void TweenerFinished(UITweener tween) {
        Debug.Log("TweenerFinished");

        if (++_tweenerFinishedCount == 2)
        {
            TweenersFinished();
        }
	}

	/// <summary>
	/// Ends the intro: it marks the fades as done, which disables click-skip in Update, then shows
	/// the process button and allows the news grid to scroll. It can be reached from the click-skip
	/// path or from the second tween completion, and running it twice only re-applies the same
	/// values.
	/// </summary>
	private void TweenersFinished() {
		_tweenersFinished = true;

		ProcessButton.SetActive(true);
		NewsGridPanelDragabblePanel.enabled = true;
	}

	/// <summary>
	/// Uses the enum value's identifier as the localization key, so for example FallenAstronauts
	/// looks up the string keyed "FallenAstronauts".
	/// </summary>
	public string NewsItemTypeToString(NewsItemType newsItemType) {
        return GameWorldScriptRef.GetCommonGameWorldOrUIString(newsItemType.ToString());
	}

	/// <summary>
	/// Builds the news list. For each enum value in order, the matching builder returns either text
	/// or the empty string. Empty text is skipped. Non-empty text gets a new grid entry, and its
	/// wrapped text may be cut to a short preview while the full text is kept alongside. Some
	/// builders call methods named Process or ComputeChancesAndApply and use the shared random
	/// source, and these run every time this method runs.
	/// </summary>
	private void PopulateNewsItems() {
		NewItemsGrid.Reposition();
		bool atLeastOneNewsItemIsNonEmpty = false;

        // Iterates over ordinals 0 up to NumNewsItemTypes minus one, so every news type is asked
        // once per call.
        for (int i = 0; i < (int)NewsItemType.NumNewsItemTypes; ++i)
        {
            string newsItemText = string.Empty;

            switch ((NewsItemType) i)
            {
                case NewsItemType.AstronautsComingOutFromRestSeason:
                    newsItemText = GetAstronautsComingOutFromRestSeasonNewsItemText();
                    break;
                case NewsItemType.CampaignObjectivesLongTerm:
                    newsItemText = GetCampaignObjectivesLongTermNewsItemText();
                    break;
                case NewsItemType.CampaignObjectivesShortTerm:
                    newsItemText = GetCampaignObjectivesShortTermNewsItemText();
                    break;
                case NewsItemType.CampaignRTTMMissionsEndedSuccessfullyOpposingFaction:
                    newsItemText = GetCampaignRTTMMissionsEndedSuccessfullyOpposingFactionNewsItemText();
                    break;
                case NewsItemType.CampaignRTTMGoalsAchievedOpposingFaction:
                    newsItemText = GetCampaignRTTMGoalsAchievedOpposingFactionNewsItemText();
                    break;
                case NewsItemType.CampaignRTTMProgramsOpenedOpposingFaction:
                    newsItemText = GetCampaignRTTMProgramsOpenedOpposingFactionNewsItemText();
                    break;
                case NewsItemType.CancelledMissions:
                    newsItemText = GetCancelledMissionsNewsItemText();
                    break;
                case NewsItemType.DisgruntledEmployees:
                    newsItemText = GetDisgruntedEmployeesNewsItemText();
                    break;
                case NewsItemType.DismissedEmployees:
                    newsItemText = GetDismissedEmployeesNewsItemText();
                    break;
                case NewsItemType.FallenAstronauts:
                    newsItemText = GetFallenAstronautsNewsItemText();
                    break;
                case NewsItemType.FinishedMissionsFailed:
                    newsItemText = GetFinishedMissionsFailedNewsItemText();
                    break;
                case NewsItemType.FinishedMissionsSuccess:
                    newsItemText = GetFinishedMissionsSuccessNewsItemText();
                    break;
                case NewsItemType.GoalsAchieved:
                    newsItemText = GetGoalsAchievedNewsItemText();
                    break;
                case NewsItemType.GraduatedAstronautsAdvancedTraining:
                    newsItemText = GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.ASTRONAUTS, PeriodRecord.GraduationTypeT.ADVANCED_TRAINING);
                    break;
                case NewsItemType.GraduatedAstronautsAdvancedTrainingAndBackAgain:
                    newsItemText = GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.ASTRONAUTS, PeriodRecord.GraduationTypeT.ADVANCED_TRAINING_AND_BACK_AGAIN);
                    break;
                case NewsItemType.GraduatedAstronautsBasicTraining:
                    newsItemText = GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.ASTRONAUTS, PeriodRecord.GraduationTypeT.BASIC_TRAINING);
                    break;
                case NewsItemType.GraduatedFlightControllersAdvancedTraining:
                    newsItemText = GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, PeriodRecord.GraduationTypeT.ADVANCED_TRAINING);
                    break;
                case NewsItemType.GraduatedFlightControllersAdvancedTrainingAndBackAgain:
                    newsItemText = GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, PeriodRecord.GraduationTypeT.ADVANCED_TRAINING_AND_BACK_AGAIN);
                    break;
                case NewsItemType.GraduatedFlightControllersBasicTraining:
                    newsItemText = GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, PeriodRecord.GraduationTypeT.BASIC_TRAINING);
                    break;
                case NewsItemType.GraduatedSETAdvancedTraining:
                    newsItemText = GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.SET, PeriodRecord.GraduationTypeT.ADVANCED_TRAINING);
                    break;
                case NewsItemType.GraduatedSETAdvancedTrainingAndBackAgain:
                    newsItemText = GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.SET, PeriodRecord.GraduationTypeT.ADVANCED_TRAINING_AND_BACK_AGAIN);
                    break;
                case NewsItemType.GraduatedSETBasicTraining:
                    newsItemText = GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.SET, PeriodRecord.GraduationTypeT.BASIC_TRAINING);
                    break;
                case NewsItemType.HiredAstronauts:
                    newsItemText = GetHiredEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.ASTRONAUTS, false);
                    break;
                case NewsItemType.HiredFlightControllers:
                    newsItemText = GetHiredEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, false);
                    break;
                case NewsItemType.HiredSET:
                    newsItemText = GetHiredEmployeesNewsItemText(PersonnelManager.EmployeeTypeT.SET, false);
                    break;
                case NewsItemType.InProgressMissions:
                    newsItemText = GetInProgressMissionsNewsItemText();
                    break;
                case NewsItemType.LaunchedAndFinishedMissionsFailed:
                    newsItemText = GetLaunchedAndFinishedMissionsFailedNewsItemText();
                    break;
                case NewsItemType.LaunchedAndFinishedMissionsSuccess:
                    newsItemText = GetLaunchedAndFinishedMissionsSuccessNewsItemText();
                    break;
                case NewsItemType.LaunchedAndInProgressMissions:
                    newsItemText = GetLaunchedAndInProgressMissionsNewsItemText();
                    break;
                case NewsItemType.MaxRDReliabilityReached:
                    newsItemText = GetMaxRDReliabilityReachedNewsItemText();
                    break;
                case NewsItemType.MaxReliabilityReached:
                    newsItemText = GetMaxReliabilityReachedNewsItemText();
                    break;
                case NewsItemType.OpenedPrograms:
                    newsItemText = GetOpenedProgramsNewsItemText();
                    break;
                case NewsItemType.RandomEventBad:
                    newsItemText = GetRandomEventBadNewsItemText();
                    break;
                case NewsItemType.RandomEventGood:
                    newsItemText = GetRandomEventGoodNewsItemText();
                    break;
                case NewsItemType.ResigningEmployees:
                    newsItemText = GetResigningEmployeesNewsItemText();
                    break;
                case NewsItemType.RetiringEmployees:
                    newsItemText = GetRetiringEmployeesNewsItemText();
                    break;
                case NewsItemType.SETEmployeesAvailableBackAgain:
                    newsItemText = GetSETEmployeesAvailableBackAgainNewsItemText();
                    break;
                case NewsItemType.SpaceComplexBuildingConstructionStarted:
                    newsItemText = GetSpaceComplexBuildingConstructionStartedNewsItemText();
                    break;
                case NewsItemType.SpaceComplexBuildingConstructionEnded:
                    newsItemText = GetSpaceComplexBuildingConstructionEndedNewsItemText();
                    break;
                case NewsItemType.SpaceComplexBuildingUpgradeStarted:
                    newsItemText = GetSpaceComplexBuildingUpgradeStartedNewsItemText();
                    break;
                case NewsItemType.SpaceComplexBuildingUpgradeEnded:
                    newsItemText = GetSpaceComplexBuildingUpgradeEndedNewsItemText();
                    break;
                case NewsItemType.MPGoalsAchievedOtherFaction:
                    newsItemText = GetMPGoalsAchievedOtherFactionNewsItemText();
                    break;
                case NewsItemType.MPMissionsPerformedOtherFaction:
                    newsItemText = GetMPMissionsPerformedOtherFactionNewsItemText();
                    break;
                case NewsItemType.MPProgramsOpenedOtherFaction:
                    newsItemText = GetMPProgramsOpenedOtherFactionNewsItemText();
                    break;
                // Relies on ZNoNews coming after every other item, so the flag already reflects
                // all of them.
                case NewsItemType.ZNoNews:
                    newsItemText = GetZNoNewsNewsItemText(atLeastOneNewsItemIsNonEmpty);
                    break;
                // Unreachable for the enum's declared values, since each has a case. Any other
                // value leaves the text empty, and the value is skipped.
                default:
                    break;
            }

            // An empty string means "nothing to report" for that type, so no entry is created and
            // the flag is left unchanged.
            if (newsItemText.Equals(string.Empty)) {
                continue;
            }

			// Set before ZNoNews is evaluated, so a single earlier item with text suppresses the
			// "no news" line.
			atLeastOneNewsItemIsNonEmpty = true;

            GameObject go = InstantiateAndPositionThumbnailEntry(ETInterseasonNewsEntryPrefab, NewItemsGrid, VerticalPanel);
            // Three-digit zero padding: for example ordinal 7 becomes "007" and ordinal 12 becomes
            // "012". This keeps a text sort of the names equal to the enum order.
            go.name = string.Format("{0:000}", i);

            ETInterseasonNewsEntry etInterseasonNewsEntry = go.GetComponent<ETInterseasonNewsEntry>();
            etInterseasonNewsEntry.TextLabel.text = newsItemText;

            bool cutted = false;
            // The text is assigned to the label first so that processedText reflects the label's
            // own line breaking. The newline count below therefore follows the displayed lines,
            // not only the explicit newlines in the source text.
            string tempString = etInterseasonNewsEntry.TextLabel.processedText;

            int numLines = tempString.Count(x => x == '\n');
            // More than five newlines means at least seven displayed lines. For example, seven
            // newlines (eight lines) is cut at the fifth newline, keeping five lines, and "\n..."
            // is added as a sixth. GetNthIndex cannot return -1 here, because at least six
            // newlines exist.
            if (numLines > 5)
            {
                cutted = true;
                tempString = tempString.Substring(0, GetNthIndex(tempString, '\n', 5));
                tempString += "\n...";
            }

            // The entry's Initialize runs before SetValues, so the entry is set up before it
            // receives its data.
            etInterseasonNewsEntry.Initialize();

            // The entry receives this overlay, its news type and that type's name, the possibly
            // cut preview, the full untruncated text, whether a cut happened, the player's agency
            // and the shared random source.
            etInterseasonNewsEntry.SetValues(this, (NewsItemType)i, ((NewsItemType)i).ToString(), tempString, newsItemText, cutted, GamePlayerScriptRef.Player.SpaceAgency, GameWorldScriptRef.spmRandom);
        }

        // A second Reposition lays out the grid once all entries for this season exist.
        NewItemsGrid.Reposition();
    }

	/// <summary>
	/// Returns the index of the n-th occurrence of character t, counting from one, or -1 if there
	/// are fewer than n. For example, in "a\nb\nc" with n = 2 the second newline is at index 3.
	/// </summary>
	private int GetNthIndex(string s, char t, int n) {
		int count = 0;
		for (int i = 0; i < s.Length; i++) {
			if (s[i] == t) {
				count++;
				if (count == n) {
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Produces a heading followed by the bulleted astronaut names, or empty text when no astronaut
	/// is returning from the rest season.
	/// </summary>
	private string GetAstronautsComingOutFromRestSeasonNewsItemText() {
		string resultText = string.Empty;

		List<int> astronautGlobalIDs = GamePlayerScriptRef.Player.GetAstronautsComingOutFromRestSeasonGlobalIDs();
		int numAstros = astronautGlobalIDs.Count;
		if (numAstros > 0) {
            resultText = GameWorldScriptRef.GetCommonGameWorldOrUIString("ASTRONAUTS_COMING_OUT_FROM_REST_SEASON") + " ";

            resultText += GetFormattedEmployeeList(PersonnelManager.EmployeeTypeT.ASTRONAUTS, astronautGlobalIDs);
		}

		return resultText;
	}

	/// <summary>
	/// Gets this season's expiring long-term campaign objectives from
	/// ProcessExpiringLongTermCampaignObjectives. It writes one line per objective, with its
	/// description and a PASSED or FAILED outcome taken from HasBeenAccomplished. An empty result
	/// yields no entry.
	/// </summary>
	private string GetCampaignObjectivesLongTermNewsItemText() {
        string resultText = string.Empty;

        List<CampaignObjective> expiringLongTermObjectives = GameWorldScriptRef.ProcessExpiringLongTermCampaignObjectives(GamePlayerScriptRef.Player, GameWorldScriptRef);
        int numExpLongTermObjs = expiringLongTermObjectives.Count;
        if (numExpLongTermObjs > 0) {
            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("LONG_TERM_CAMPAIGN_OBJECTIVES") + "\n";

            foreach (CampaignObjective campaignObjective in expiringLongTermObjectives) {
                // Each line ends with ".\n", so the text ends in a newline.
                resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("OBJECTIVE") + ": " + campaignObjective.CampaignObjectiveField.ToString(GameWorldScriptRef) + " - " + GameWorldScriptRef.GetCommonGameWorldOrUIString("Outcome") + ": " + (campaignObjective.HasBeenAccomplished ? GameWorldScriptRef.GetCommonGameWorldOrUIString("PASSED") : GameWorldScriptRef.GetCommonGameWorldOrUIString("FAILED"))+ ".\n";
            }
        }

		return resultText;
	}

    /// <summary>
    /// Like the long-term builder, but each objective takes two lines. The second, indented line
    /// shows the outcome and the prestige points: those granted on completion if accomplished,
    /// otherwise those deducted on failure.
    /// </summary>
    private string GetCampaignObjectivesShortTermNewsItemText() {
        string resultText = string.Empty;

        List<CampaignObjective> expiringShortTermObjectives = GameWorldScriptRef.ProcessExpiringShortTermCampaignObjectives(GamePlayerScriptRef.Player, GameWorldScriptRef);
        int numExpShortTermObjs = expiringShortTermObjectives.Count;
        if (numExpShortTermObjs > 0) {
            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("SHORT-TERM_CAMPAIGN_OBJ_EXPIRED_OR_ACCOMPLISHED") + ":\n";

            foreach (CampaignObjective campaignObjective in expiringShortTermObjectives) {
                resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("OBJECTIVE") + ": " + campaignObjective.CampaignObjectiveField.ToString(GameWorldScriptRef) + "\n";
                // Eight spaces indent the outcome line under its objective line. The
                // PRESTIGE_POINTS label is followed either by GRANTED or by DEDUCTED, and its
                // value.
                resultText += "        " + GameWorldScriptRef.GetCommonGameWorldOrUIString("OUTCOME") + ": " + (campaignObjective.HasBeenAccomplished ? GameWorldScriptRef.GetCommonGameWorldOrUIString("PASSED") : GameWorldScriptRef.GetCommonGameWorldOrUIString("FAILED"))
					+ ". " + GameWorldScriptRef.GetCommonGameWorldOrUIString("PRESTIGE_POINTS") + " ";
                if (campaignObjective.HasBeenAccomplished) {
					resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("GRANTED") + ": " + campaignObjective.PrestigePointsGrantedOnCompletion;
                }
                else {
					resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("DEDUCTED") + ": " + campaignObjective.PrestigePointsDeductedOnFailure;
				}
				resultText += ".\n";
            }
        }

        return resultText;
    }

    /// <summary>
    /// Lists the opposing faction's missions that Simulate marked as ended successfully. The IDs
    /// are resolved to names through the multiplayer mission configurations manager, one per line.
    /// </summary>
    private string GetCampaignRTTMMissionsEndedSuccessfullyOpposingFactionNewsItemText() {
        string resultText = string.Empty;

        if (_missionsEndedSuccessfullyRTTMCampaignOpposingFaction.Count > 0) {

            MissionsConfigurationsManager missionsConfigurationsManager = GameWorldScriptRef.MissionsConfigurationsManagerMPRef;

			resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("OPPOSING_FACTION_SUCCESSFUL_MISSIONS") + ":\n";
			foreach (string missionEndedSuccessfullyOpposingFaction in _missionsEndedSuccessfullyRTTMCampaignOpposingFaction) {
				resultText += missionsConfigurationsManager.GetMissionConfigurationName(missionEndedSuccessfullyOpposingFaction) + "\n";
			}
        }

        return resultText;
    }

    /// <summary>
    /// Lists the names of the goals achieved by the opposing faction in the simulated turn,
    /// resolved by the multiplayer goals manager, one per line.
    /// </summary>
    private string GetCampaignRTTMGoalsAchievedOpposingFactionNewsItemText() {
        string resultText = string.Empty;

        if (_goalsAchievedRTTMCampaignOpposingFaction.Count > 0) {

            GoalsManager goalsManager = GameWorldScriptRef.GoalsManagerMPRef;

			resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("OPPOSING_FACTION_SUCCESSFUL_GOALS") + ":\n";
            foreach (string goalAchievedOpposingFaction in _goalsAchievedRTTMCampaignOpposingFaction) {
                resultText += goalsManager.GetGoalName(goalAchievedOpposingFaction) + "\n";
            }
        }

        return resultText;
    }

    /// <summary>
    /// Lists the names of the programs opened by the opposing faction in the simulated turn,
    /// resolved by the multiplayer programs manager with a single string ID per program.
    /// </summary>
    private string GetCampaignRTTMProgramsOpenedOpposingFactionNewsItemText() {
        string resultText = string.Empty;

        if (_openedPgmsIDsRTTMCampaignOpposingFaction.Count > 0) {

            ProgramsManager programsManager = GameWorldScriptRef.ProgramsManagerMPRef;

			resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("OPPOSING_FACTION_OPENED_PROGRAMS") + ":\n";
            foreach (string pgmOpenedOpposingFaction in _openedPgmsIDsRTTMCampaignOpposingFaction) {
                resultText += programsManager.GetProgramName(pgmOpenedOpposingFaction) + "\n";
            }
        }

        return resultText;
    }

    /// <summary>
    /// Uses the launched-and-finished builder with the cancelled and second-scrub outcomes.
    /// Cancelled news therefore holds only records that are not in progress, have Season equal to 1
    /// and have one of these two outcomes, and it is shown under the MISSIONS_LAUNCHED_AND_ENDED
    /// heading.
    /// </summary>
    private string GetCancelledMissionsNewsItemText() {
        List<MissionOutcome.MissionOutcomeT> missionOutcomesToCheck = new List<MissionOutcome.MissionOutcomeT>();
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_CANCELLED);
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON);
        return GetLaunchedAndFinishedMissionsNewsItemTextInner(missionOutcomesToCheck);
    }

	/// <summary>
	/// Builds three parallel lists indexed alike (type, global ID and extra text) so that the list
	/// formatter can pair each name with its own morale and group label.
	/// </summary>
	private string GetDisgruntedEmployeesNewsItemText() {
		string resultText = string.Empty;

		Player player = GamePlayerScriptRef.Player;
		List<DisgruntledEmployee> disgruntledEmployees = player.GetAllDisgruntledEmployees(GameWorldScriptRef.PersonnelManagerRef);
		int numDisgEmployees = disgruntledEmployees.Count;
		if (numDisgEmployees > 0) {
            resultText = GameWorldScriptRef.GetCommonGameWorldOrUIString("DISGRUNTLED_EMPLOYEES") + "\n";

			List<PersonnelManager.EmployeeTypeT> employeeTypes = new List<PersonnelManager.EmployeeTypeT>();
			List<int> globalIDs = new List<int>();
			List<string> extraInfoPerEmployee = new List<string>();
            disgruntledEmployees.ForEach(o => {
				employeeTypes.Add(o.EmployeeType);
				globalIDs.Add(o.GlobalID);
                // The extra text has the form "current morale: NN% - group". The morale is
                // formatted as a percentage with no fractional part.
                extraInfoPerEmployee.Add(GameWorldScriptRef.GetCommonGameWorldOrUIString("CURRENT_MORALE") + ": " + StringsFormatter.GetPercentageFormatterStringNoFractionalPart(o.Morale) + " - " + PersonnelManager.GetEmployeeGroupTypeAsString(o.EmployeeType, _gameWorldScriptRef, player.SpaceAgency));
            });
            resultText += GetFormattedEmployeeList(employeeTypes, globalIDs, extraInfoPerEmployee);
		}

		return resultText;
	}

    /// <summary>
    /// Same shape as the disgruntled list, but the extra text is only the employee's group type,
    /// and the source is the player's dismissed-employee record for the last season.
    /// </summary>
    private string GetDismissedEmployeesNewsItemText() {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<DismissedEmployee> dismissedEmployees = player.GetDismissedEmployeesLastSeason();
        int numDismEmployees = dismissedEmployees.Count;
        if (numDismEmployees > 0) {
            resultText = GameWorldScriptRef.GetCommonGameWorldOrUIString("DISMISSED_EMPLOYEES") + "\n";

            List<PersonnelManager.EmployeeTypeT> employeeTypes = new List<PersonnelManager.EmployeeTypeT>();
            List<int> globalIDs = new List<int>();
            List<string> extraInfoPerEmployee = new List<string>();
            dismissedEmployees.ForEach(o => {
                employeeTypes.Add(o.EmployeeType);
                globalIDs.Add(o.GlobalID);
				extraInfoPerEmployee.Add(PersonnelManager.GetEmployeeGroupTypeAsString(o.EmployeeType, _gameWorldScriptRef, player.SpaceAgency));
            });
            resultText += GetFormattedEmployeeList(employeeTypes, globalIDs, extraInfoPerEmployee);
        }

        return resultText;
    }

    /// <summary>
    /// All fallen astronauts share one type, so only their global IDs are collected and the
    /// single-type formatter overload fills in the type.
    /// </summary>
    private string GetFallenAstronautsNewsItemText() {
		string resultText = string.Empty;

		Player player = GamePlayerScriptRef.Player;
		List<FallenAstronaut> fallenAstronauts = player.GetFallenAstronautsLastSeason();
		int numFallenAstronauts = fallenAstronauts.Count;
		if (numFallenAstronauts > 0) {
			resultText = GameWorldScriptRef.GetCommonGameWorldOrUIString("FALLEN_ASTRONAUTS_TEXT") + "\n";

			List<int> globalIDs = new List<int>();
            fallenAstronauts.ForEach(o => {
				globalIDs.Add(o.GlobalID);
			});
            resultText += GetFormattedEmployeeList(PersonnelManager.EmployeeTypeT.ASTRONAUTS, globalIDs);
		}

		return resultText;
	}

    /// <summary>
    /// Catastrophic and failure outcomes for missions that finished in a later season, meaning
    /// records whose Season is greater than 1.
    /// </summary>
    private string GetFinishedMissionsFailedNewsItemText() {
        List<MissionOutcome.MissionOutcomeT> missionOutcomesToCheck = new List<MissionOutcome.MissionOutcomeT>();
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_CATASTROPHIC);
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE);
        return GetFinishedMissionsNewsItemTextInner(missionOutcomesToCheck);
    }

    /// <summary>
    /// Successful and nearly successful outcomes, under the same later-season filter as the failed
    /// list.
    /// </summary>
    private string GetFinishedMissionsSuccessNewsItemText() {
        List<MissionOutcome.MissionOutcomeT> missionOutcomesToCheck = new List<MissionOutcome.MissionOutcomeT>();
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL);
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_NEARLY_SUCCESSFUL);
        return GetFinishedMissionsNewsItemTextInner(missionOutcomesToCheck);
    }

    /// <summary>
    /// Selects records that are no longer in progress, have an outcome in the given set and have
    /// Season greater than 1. This is the complement, on Season, of the launched-and-finished
    /// filter. For example, a mission that ended in its third season with success appears here, but
    /// one that ended in its first season appears under LaunchedAndFinishedMissionsSuccess instead.
    /// </summary>
    private string GetFinishedMissionsNewsItemTextInner(List<MissionOutcome.MissionOutcomeT> missionOutcomes) {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<MissionRecord> missionRecords = player.GetMissionRecordsLastSeason();
        MissionsConfigurationsManager missionsConfigurationsManager = GameWorldScriptRef.MissionsConfigurationsManagerRef;
        List<MissionRecord> missionsEnded = missionRecords.FindAll(o => (!o.IsInProgress && missionOutcomes.Contains(o.MissionOutcome) && o.Season > 1));
        int numMissionsThatEnded = missionsEnded.Count;
        if (numMissionsThatEnded > 0) {
            resultText = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSIONS_ENDED_TEXT") + "\n";
            foreach(MissionRecord missionRecord in missionsEnded) {
                // Each mission line reads "name - outcome: text", and the name is resolved from
                // the record's category, program and configuration IDs in the single-player
                // mission configurations manager.
                resultText += missionsConfigurationsManager.GetMissionConfigurationName(missionRecord.PgmCtgID, missionRecord.PgmID, missionRecord.MsnCnfgID) + " - " + GameWorldScriptRef.GetCommonGameWorldOrUIString("OUTCOME") + ": ";
                resultText += MissionOutcome.MissionOutcomeToString(missionRecord.MissionOutcome) + "\n";
            }
        }

        return resultText;
    }

    /// <summary>
    /// Lists by name every record returned by the player's last-season achieved-or-cancelled goal
    /// records, all under the GOALS_ACHIEVED_TEXT heading.
    /// </summary>
    private string GetGoalsAchievedNewsItemText() {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<GoalAchievedOrCancelledRecord> goalAchievedRecords = player.GetGoalsAchievedOrCancelledRecordsLastSeason();
        GoalsManager goalsManager = GameWorldScriptRef.GoalsManagerRef;
        int numGoalsAchieved = goalAchievedRecords.Count;
        if (numGoalsAchieved > 0) {
            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("GOALS_ACHIEVED_TEXT") + "\n";
            foreach (GoalAchievedOrCancelledRecord goalRecord in goalAchievedRecords) {
                resultText += goalsManager.GetGoalName(goalRecord.ID) + "\n";
            }
        }

        return resultText;
    }

    /// <summary>
    /// Builds a sentence from localized parts: the following, the employee kind, have graduated
    /// from, basic or advanced, training, and for the back-again variant a note about being placed
    /// in advanced training again. The names follow after a colon and a newline.
    /// </summary>
    private string GetGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT employeeType, PeriodRecord.GraduationTypeT graduatedEmployeeGraduationType) {
		string resultText = string.Empty;

		Player player = GamePlayerScriptRef.Player;
		List<PeriodRecord.GraduatedEmployee> graduatedEmployees = player.GetGraduatedEmployeesLastSeason(employeeType, graduatedEmployeeGraduationType);
		int numGradEmployees = graduatedEmployees.Count;
		if (numGradEmployees > 0) {

			resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("THE_FOLLOWING") + " ";
            if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS) {
                // The astronaut label key is built by appending the agency's enum name to
                // "FLIGHT_CREW_TYPE_PLURAL-", so each agency needs its own localized entry.
                resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CREW_TYPE_PLURAL-" + player.SpaceAgency.ToString());
            }
            else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL) {
				resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CONTROLLERS");
			}
			else if (employeeType == PersonnelManager.EmployeeTypeT.SET) {
				resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("SET");
			}
			resultText += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("HAVE_GRADUATED_FROM") + " ";

            // Stays null for basic training, so basic graduates are listed without parentheses.
            // Both advanced variants fill one entry per graduate, in the same order as the ID list
            // built below.
            List<string> extraInfoPerEmployee = null;
			if (graduatedEmployeeGraduationType == PeriodRecord.GraduationTypeT.BASIC_TRAINING) {
				resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("BASIC_LOWERCASE");
			}
			else if (graduatedEmployeeGraduationType == PeriodRecord.GraduationTypeT.ADVANCED_TRAINING || graduatedEmployeeGraduationType == PeriodRecord.GraduationTypeT.ADVANCED_TRAINING_AND_BACK_AGAIN) {
				resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("ADVANCED_LOWERCASE");

                extraInfoPerEmployee = new List<string>();

				foreach (PeriodRecord.GraduatedEmployee graduatedEmployee in graduatedEmployees) {
                    // The extra text is the improved skill's name followed by " - +" and the
                    // improvement as a percentage with one decimal place, giving something like
                    // "skill - +4.5%".
                    string extraInfo = Employee.GetSkillCompetencyName(GameWorldScriptRef, employeeType, graduatedEmployee.SpecialtyIndexInAdvancedTraining, false) + " - +";
                    extraInfo += StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(graduatedEmployee.SpecialtyImprovement);
                    extraInfoPerEmployee.Add(extraInfo);
				}
			}
            resultText += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("TRAINING_LOWERCASE");
            if (graduatedEmployeeGraduationType == PeriodRecord.GraduationTypeT.ADVANCED_TRAINING_AND_BACK_AGAIN) {
                resultText += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("PLACED_IN_ADV_TRAINING_AGAIN");
            }
            resultText += ":\n";

			List<int> globalIDs = new List<int>();
			graduatedEmployees.ForEach(o => {
				globalIDs.Add(o.GlobalID);
			});
            resultText += GetFormattedEmployeeList(employeeType, globalIDs, extraInfoPerEmployee);
        }

        return resultText;
    }

    /// <summary>
    /// Lists the employees of one type hired last season under a HIRED_AND_GRADUATED label. A label
    /// word is added only for MISSIONCONTROL and SET; for ASTRONAUTS the text goes straight from
    /// the following to the label.
    /// </summary>
    private string GetHiredAndGraduatedEmployeesNewsItemText(PersonnelManager.EmployeeTypeT employeeType) {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<PeriodRecord.HiredEmployee> hiredEmployees = player.GetHiredEmployeesLastSeason(employeeType);
        int numHiredEmployees = hiredEmployees.Count;
        if (numHiredEmployees > 0) {

            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("THE_FOLLOWING") + " ";
            if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL) {
                resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CONTROLLERS");
            }
            else if (employeeType == PersonnelManager.EmployeeTypeT.SET) {
                resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("SET");
            }
            resultText += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("HIRED_AND_GRADUATED") + ": ";

            List<int> globalIDs = new List<int>();
            hiredEmployees.ForEach(o => {
                globalIDs.Add(o.GlobalID);
            });
            resultText += GetFormattedEmployeeList(employeeType, globalIDs);
        }

        return resultText;
    }

    /// <summary>
    /// Lists the employees of one type hired last season that match isAvailable. The flag both
    /// selects the records and chooses the trailing phrase: available for assignments or undergoing
    /// basic training. PopulateNewsItems always passes false.
    /// </summary>
    private string GetHiredEmployeesNewsItemText(PersonnelManager.EmployeeTypeT employeeType, bool isAvailable) {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<PeriodRecord.HiredEmployee> hiredEmployees = player.GetHiredEmployeesLastSeason(employeeType, isAvailable);
        int numHiredEmployees = hiredEmployees.Count;
        if (numHiredEmployees > 0) {

            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("THE_FOLLOWING") + " ";
            if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS) {
                resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CREW_TYPE_PLURAL-" + player.SpaceAgency.ToString());
            }
            else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL) {
				resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CONTROLLERS");
			}
			else if (employeeType == PersonnelManager.EmployeeTypeT.SET) {
				resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("SET");
			}
            resultText += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("HAVE_BEEN_HIRED");
            if (isAvailable) {
                resultText += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("AND_ARE_AVAILABLE_FOR_ASSIGNMENTS");
            }
            else {
                resultText += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("AND_ARE_UNDERGOING_BASIC_TRAINING");
            }
            resultText += ":\n";

            List<int> globalIDs = new List<int>();
            hiredEmployees.ForEach(o => {
                globalIDs.Add(o.GlobalID);
            });
            resultText += GetFormattedEmployeeList(employeeType, globalIDs);
        }

        return resultText;
    }

    /// <summary>
    /// Missions still in progress whose record Season is greater than 1, that is, ones carried over
    /// from an earlier season. They are listed by name with no outcome.
    /// </summary>
    private string GetInProgressMissionsNewsItemText() {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<MissionRecord> missionRecords = player.GetMissionRecordsLastSeason();
        MissionsConfigurationsManager missionsConfigurationsManager = GameWorldScriptRef.MissionsConfigurationsManagerRef;
        List<MissionRecord> missionsInProgress = missionRecords.FindAll(o => (o.IsInProgress && o.Season > 1));
        int numMissionsInProgress = missionsInProgress.Count;
        if (numMissionsInProgress > 0) {
            resultText = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSIONS_STILL_IN_PROGRESS") + ":\n";
            foreach (MissionRecord missionRecord in missionsInProgress) {
                resultText += missionsConfigurationsManager.GetMissionConfigurationName(missionRecord.PgmCtgID, missionRecord.PgmID, missionRecord.MsnCnfgID) + "\n";
            }
        }

        return resultText;
    }

    /// <summary>
    /// Catastrophic and failure outcomes for missions that ended in the same season they started,
    /// meaning records whose Season equals 1.
    /// </summary>
    private string GetLaunchedAndFinishedMissionsFailedNewsItemText() {
        List<MissionOutcome.MissionOutcomeT> missionOutcomesToCheck = new List<MissionOutcome.MissionOutcomeT>();
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_CATASTROPHIC);
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE);
        return GetLaunchedAndFinishedMissionsNewsItemTextInner(missionOutcomesToCheck);
    }

    /// <summary>
    /// Successful and nearly successful outcomes for missions that ended in their first season.
    /// </summary>
    private string GetLaunchedAndFinishedMissionsSuccessNewsItemText() {
        List<MissionOutcome.MissionOutcomeT> missionOutcomesToCheck = new List<MissionOutcome.MissionOutcomeT>();
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL);
        missionOutcomesToCheck.Add(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_NEARLY_SUCCESSFUL);
        return GetLaunchedAndFinishedMissionsNewsItemTextInner(missionOutcomesToCheck);
    }

    /// <summary>
    /// Selects records that are not in progress, have an outcome in the given set and have Season
    /// exactly 1. Each line shows the mission name and its outcome text.
    /// </summary>
    private string GetLaunchedAndFinishedMissionsNewsItemTextInner(List<MissionOutcome.MissionOutcomeT> missionOutcomes) {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<MissionRecord> missionRecords = player.GetMissionRecordsLastSeason();
        MissionsConfigurationsManager missionsConfigurationsManager = GameWorldScriptRef.MissionsConfigurationsManagerRef;
        List<MissionRecord> missionsEndedInStartSeason = missionRecords.FindAll(o => (!o.IsInProgress && missionOutcomes.Contains(o.MissionOutcome) && (o.Season == 1)));
        int numMissionsThatEndedInStartSeason = missionsEndedInStartSeason.Count;
        if (numMissionsThatEndedInStartSeason > 0) {
            resultText = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSIONS_LAUNCHED_AND_ENDED") + ":\n";
            foreach (MissionRecord missionRecord in missionsEndedInStartSeason) {
                resultText += missionsConfigurationsManager.GetMissionConfigurationName(missionRecord.PgmCtgID, missionRecord.PgmID, missionRecord.MsnCnfgID) + " - " + GameWorldScriptRef.GetCommonGameWorldOrUIString("OUTCOME") + ": ";
                resultText += MissionOutcome.MissionOutcomeToString(missionRecord.MissionOutcome) + "\n";
            }
        }

        return resultText;
    }

    /// <summary>
    /// Missions whose record Season is 1 and which are still in progress, listed by name only.
    /// </summary>
    private string GetLaunchedAndInProgressMissionsNewsItemText() {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<MissionRecord> missionRecords = player.GetMissionRecordsLastSeason();
        MissionsConfigurationsManager missionsConfigurationsManager = GameWorldScriptRef.MissionsConfigurationsManagerRef;
        List<MissionRecord> missionsInProgressInStartSeason = missionRecords.FindAll(o => (o.IsInProgress && o.Season == 1));
        int numInProgressMissionsInStartSeason = missionsInProgressInStartSeason.Count;
        if (numInProgressMissionsInStartSeason > 0) {
            resultText = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_LAUNCHED_AND_IN_PROGRESS") + ":\n";
            foreach (MissionRecord missionRecord in missionsInProgressInStartSeason) {
                resultText += missionsConfigurationsManager.GetMissionConfigurationName(missionRecord.PgmCtgID, missionRecord.PgmID, missionRecord.MsnCnfgID) + "\n";
            }
        }

        return resultText;
    }

    /// <summary>
    /// The component IDs come from a Player method named ProcessAndRetrieve, which is called each
    /// time this builder runs. Each ID is shown by its name from the mission components manager.
    /// </summary>
    private string GetMaxRDReliabilityReachedNewsItemText() {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<string> msnCmpIDsThatReachedMaxRDReliability = player.ProcessAndRetrieveAllMissionComponentsThatReachedMaxRDReliabilityAtSomePointDuringTheLastSeason();
        int numMsnCmpIDsThatReachedMaxRDRel = msnCmpIDsThatReachedMaxRDReliability.Count;
        if (numMsnCmpIDsThatReachedMaxRDRel > 0) {
            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CMPS_REACHED_MAX_RD_REL_LEVEL") + ":\n";

            foreach (string msnCmpID in msnCmpIDsThatReachedMaxRDReliability) {
                resultText += (GameWorldScriptRef.MissionComponentsManagerRef.GetMissionComponentName(msnCmpID) + "\n");
            }
        }

        return resultText;
    }

    /// <summary>
    /// Same layout as the R&amp;D reliability list, using the player's last-season list of
    /// components that reached maximum reliability.
    /// </summary>
    private string GetMaxReliabilityReachedNewsItemText() {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<string> msnCmpIDsThatReachedMaxReliability = player.GetAllMissionComponentsThatReachedMaxReliabilityLastSeason();
        int numMsnCmpIDsReachedMaxRel = msnCmpIDsThatReachedMaxReliability.Count;
        if (numMsnCmpIDsReachedMaxRel > 0) {
            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CMPS_REACHED_MAX_REL_LEVEL") + ":\n";

            foreach (string msnCmpID in msnCmpIDsThatReachedMaxReliability) {
                resultText += (GameWorldScriptRef.MissionComponentsManagerRef.GetMissionComponentName(msnCmpID) + "\n");
            }
        }

        return resultText;
    }

    /// <summary>
    /// Each opened program is named through the single-player programs manager, by its category ID
    /// and program ID.
    /// </summary>
    private string GetOpenedProgramsNewsItemText() {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        List<ProgramID> openedPrograms = player.GetProgramsOpenedRecordsLastSeason();
        int numOpenedPrograms = openedPrograms.Count;
        if (numOpenedPrograms > 0) {
            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("FOLLOWING_PROGRAMS_OPENED") + ":\n";
            foreach (ProgramID pgmID in openedPrograms) {
                resultText += (GameWorldScriptRef.ProgramsManagerRef.GetProgramName(pgmID.PgmCtgID, pgmID.PgmID) + "\n");
            }
        }

        return resultText;
    }

    /// <summary>
    /// The text comes back through the out parameter of ComputeChancesAndApplyBadRandomEvent, which
    /// draws from the shared spmRandom. Whatever string that call returns through the out parameter
    /// decides whether an entry is shown.
    /// </summary>
    private string GetRandomEventBadNewsItemText() {
        string resultText = string.Empty;

        RandomEventsManager randomEventsManager = GameWorldScriptRef.RandomEventsManagerRef;
        randomEventsManager.ComputeChancesAndApplyBadRandomEvent(GameWorldScriptRef, GameWorldScriptRef.spmRandom, out resultText);

        return resultText;
    }

    /// <summary>
    /// Mirrors the bad-event builder through ComputeChancesAndApplyGoodRandomEvent, with the same
    /// shared random source and out-parameter text.
    /// </summary>
    private string GetRandomEventGoodNewsItemText() {
        string resultText = string.Empty;

        RandomEventsManager randomEventsManager = GameWorldScriptRef.RandomEventsManagerRef;
        randomEventsManager.ComputeChancesAndApplyGoodRandomEvent(GameWorldScriptRef, GameWorldScriptRef.spmRandom, out resultText);

        return resultText;
    }

    /// <summary>
    /// Resigning employees can be of mixed types, so both the type and global ID lists are built,
    /// with no extra text per person.
    /// </summary>
    private string GetResigningEmployeesNewsItemText() {
        string resultText = string.Empty;

        List<ResigningEmployee> resigningEmployees = GamePlayerScriptRef.Player.GetAllResigningEmployeesLastSeason();
        int numResEmployees = resigningEmployees.Count;
        if (numResEmployees > 0) {
            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("DISSATISFACTION_EMPLOYEES_LEAVING") + ":\n";

            List<PersonnelManager.EmployeeTypeT> employeeTypes = new List<PersonnelManager.EmployeeTypeT>();
            List<int> globalIDs = new List<int>();
            resigningEmployees.ForEach(o => {
                employeeTypes.Add(o.EmployeeType);
                globalIDs.Add(o.GlobalID);
            });
            resultText += GetFormattedEmployeeList(employeeTypes, globalIDs);
        }

        return resultText;
    }

    /// <summary>
    /// Same as the resigning list, but sourced from the player's retiring employees for the last
    /// season.
    /// </summary>
    private string GetRetiringEmployeesNewsItemText() {
        string resultText = string.Empty;

        List<RetiringEmployee> retiringEmployees = GamePlayerScriptRef.Player.GetAllRetiringEmployeesLastSeason();
        int numRetEmployees = retiringEmployees.Count;
        if (numRetEmployees > 0) {
            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("EMPLOYEES_RETIRING") + ":\n";

            List<PersonnelManager.EmployeeTypeT> employeeTypes = new List<PersonnelManager.EmployeeTypeT>();
            List<int> globalIDs = new List<int>();
            retiringEmployees.ForEach(o => {
                employeeTypes.Add(o.EmployeeType);
                globalIDs.Add(o.GlobalID);
            });
            resultText += GetFormattedEmployeeList(employeeTypes, globalIDs);
        }

        return resultText;
    }

    /// <summary>
    /// Two passes over the same list build the ID list and the mission-component-name list. Both
    /// follow the list's order, so index i of one matches index i of the other when the formatter
    /// pairs them.
    /// </summary>
    private string GetSETEmployeesAvailableBackAgainNewsItemText() {
        string resultText = string.Empty;

        Player player = GamePlayerScriptRef.Player;
        MissionComponentsManager missionComponentsManager = GameWorldScriptRef.MissionComponentsManagerRef;
        List<SETEmployeeAvailableBackAgain> setEmployeesAvailableBackAgain = player.GetSETEmployeesWhoAreAvailableBackAgain();
        int numResEmployees = setEmployeesAvailableBackAgain.Count;
        if (numResEmployees > 0) {
            resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("SET_AVAILABLE_BACK_AGAIN") + ":\n";

            List<int> globalIDs = new List<int>();
            setEmployeesAvailableBackAgain.ForEach(o => {
                globalIDs.Add(o.EmployeeID);
            });

            List<string> extraInfoPerEmployee = new List<string>();
            setEmployeesAvailableBackAgain.ForEach(o => {
                extraInfoPerEmployee.Add(missionComponentsManager.GetMissionComponentName(o.MissionComponentID));
            });

            resultText += GetFormattedEmployeeList(PersonnelManager.EmployeeTypeT.SET, globalIDs, extraInfoPerEmployee);
        }

        return resultText;
    }

	/// <summary>
	/// Lists each building type whose construction started last season, named through
	/// SpaceCenterBuildingTypeToString for the player's agency.
	/// </summary>
	private string GetSpaceComplexBuildingConstructionStartedNewsItemText() {
		string resultText = string.Empty;

		Player player = GamePlayerScriptRef.Player;
		List<SpaceComplexDataManager.SpaceCenterBuildingsType> scbs = player.GetSpaceCenterBuildingsConstructionStartedLastSeason();
		int numSCBS = scbs.Count;
		if (numSCBS > 0) {
			resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("CONSTRUCTION_PROCESS_STARTED") + ":\n";
			foreach(SpaceComplexDataManager.SpaceCenterBuildingsType scb in scbs) {
                resultText += SpaceComplexDataManager.SpaceCenterBuildingTypeToString(GameWorldScriptRef, GamePlayerScriptRef.Player.SpaceAgency, scb) + "\n";
			}
		}

		return resultText;
	}

	/// <summary>
	/// Same format for buildings whose construction ended last season.
	/// </summary>
	private string GetSpaceComplexBuildingConstructionEndedNewsItemText() {
		string resultText = string.Empty;

		Player player = GamePlayerScriptRef.Player;
		List<SpaceComplexDataManager.SpaceCenterBuildingsType> scbs = player.GetSpaceCenterBuildingsConstructionEndedLastSeason();
		int numSCBS = scbs.Count;
		if (numSCBS > 0) {
			resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("CONSTRUCTION_PROCESS_ENDED") + ":\n";
			foreach(SpaceComplexDataManager.SpaceCenterBuildingsType scb in scbs) {
                resultText += SpaceComplexDataManager.SpaceCenterBuildingTypeToString(GameWorldScriptRef, GamePlayerScriptRef.Player.SpaceAgency, scb) + "\n";
			}
		}

		return resultText;
	}

	/// <summary>
	/// Same format for buildings whose upgrade started last season.
	/// </summary>
	private string GetSpaceComplexBuildingUpgradeStartedNewsItemText() {
		string resultText = string.Empty;

		Player player = GamePlayerScriptRef.Player;
		List<SpaceComplexDataManager.SpaceCenterBuildingsType> scbs = player.GetSpaceCenterBuildingsUpgradeStartedLastSeason();
		int numSCBS = scbs.Count;
		if (numSCBS > 0) {
			resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("UPGRADE_PROCESS_STARTED") + ":\n";
			foreach(SpaceComplexDataManager.SpaceCenterBuildingsType scb in scbs) {
                resultText += SpaceComplexDataManager.SpaceCenterBuildingTypeToString(GameWorldScriptRef, GamePlayerScriptRef.Player.SpaceAgency, scb) + "\n";
			}
		}

		return resultText;
	}

	/// <summary>
	/// Same format for buildings whose upgrade ended last season.
	/// </summary>
	private string GetSpaceComplexBuildingUpgradeEndedNewsItemText() {
		string resultText = string.Empty;

		Player player = GamePlayerScriptRef.Player;
		List<SpaceComplexDataManager.SpaceCenterBuildingsType> scbs = player.GetSpaceCenterBuildingsUpgradeEndedLastSeason();
		int numSCBS = scbs.Count;
		if (numSCBS > 0) {
			resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("UPGRADE_PROCESS_ENDED") + ":\n";
			foreach(SpaceComplexDataManager.SpaceCenterBuildingsType scb in scbs) {
                resultText += SpaceComplexDataManager.SpaceCenterBuildingTypeToString(GameWorldScriptRef, GamePlayerScriptRef.Player.SpaceAgency, scb) + "\n";
			}
		}

		return resultText;
	}

    /// <summary>
    /// In multiplayer modes only, it queries the goals the opposing faction achieved for the
    /// current year, period and multiplayer turn number, and names them through the multiplayer
    /// goals manager.
    /// </summary>
    private string GetMPGoalsAchievedOtherFactionNewsItemText() {
        string resultText = string.Empty;

        if (GameModeT.IsMultiplayerGameMode(GameWorldScriptRef.GameMode)) {
            List<string> goalsIDsAchieved = GameWorldScriptRef.GetAllGoalsIDsAchievedByOpposingFaction(GameWorldScriptRef.CurrYear, GameWorldScriptRef.CurrPeriod, GameWorldScriptRef.GetMPCurrentTurnNum());
            if (goalsIDsAchieved.Count > 0) {
				resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("OPPOSING_FACTION_SUCCESSFUL_GOALS") + ":\n";
                foreach (string goalID in goalsIDsAchieved) {
                    resultText += GameWorldScriptRef.GoalsManagerMPRef.GetGoalName(goalID) + "\n";
                }
            }
        }

        return resultText;
    }

    /// <summary>
    /// Each opposing-faction mission line has three parts: the name from the multiplayer
    /// configurations manager, its outcome, and a status of IN_PROGRESS or ENDED taken from
    /// IsInProgress.
    /// </summary>
    private string GetMPMissionsPerformedOtherFactionNewsItemText() {
        string resultText = string.Empty;

        if (GameModeT.IsMultiplayerGameMode(GameWorldScriptRef.GameMode)) {
            List<GameWorld.PlayerSeasonsEventNodeMissionPerformed> missionsPerformed = GameWorldScriptRef.GetAllMissionsPerformedByOpposingFaction(GameWorldScriptRef.CurrYear, GameWorldScriptRef.CurrPeriod, GameWorldScriptRef.GetMPCurrentTurnNum());
            if (missionsPerformed.Count > 0) {
				resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSIONS_PERFORMED_OPPOSING_FACTION") + ":\n";
                foreach (GameWorld.PlayerSeasonsEventNodeMissionPerformed msnPerformed in missionsPerformed) {
                    resultText += GameWorldScriptRef.MissionsConfigurationsManagerMPRef.GetMissionConfigurationName(msnPerformed.PgmCtgID, msnPerformed.PgmID, msnPerformed.MsnCnfgID);
					resultText += " - " + GameWorldScriptRef.GetCommonGameWorldOrUIString("OUTCOME") + ": " + MissionOutcome.MissionOutcomeToString(msnPerformed.Outcome);
                    resultText += " - " + GameWorldScriptRef.GetCommonGameWorldOrUIString("STATUS") + ": " + (msnPerformed.IsInProgress ? GameWorldScriptRef.GetCommonGameWorldOrUIString("IN_PROGRESS") : GameWorldScriptRef.GetCommonGameWorldOrUIString("ENDED")) + ".\n";
                }
            }
        }

        return resultText;
    }

    /// <summary>
    /// In multiplayer modes only, it lists the programs the opposing faction opened in the current
    /// year, period and turn, named through the multiplayer programs manager by category and
    /// program ID.
    /// </summary>
    private string GetMPProgramsOpenedOtherFactionNewsItemText() {
        string resultText = string.Empty;

        if (GameModeT.IsMultiplayerGameMode(GameWorldScriptRef.GameMode)) {
            List<ProgramID> pgmsOpenedIDs = GameWorldScriptRef.GetAllProgramsOpenedByOpposingFaction(GameWorldScriptRef.CurrYear, GameWorldScriptRef.CurrPeriod, GameWorldScriptRef.GetMPCurrentTurnNum());
            if (pgmsOpenedIDs.Count > 0) {
				resultText += GameWorldScriptRef.GetCommonGameWorldOrUIString("OPPOSING_FACTION_OPENED_PROGRAMS") + ":\n";
                foreach (ProgramID pgmOpenedID  in pgmsOpenedIDs) {
                    resultText += GameWorldScriptRef.ProgramsManagerMPRef.GetProgramName(pgmOpenedID.PgmCtgID, pgmOpenedID.PgmID) + "\n";
                }
            }
        }

        return resultText;
    }

    /// <summary>
    /// Returns the NO_NEWS_THIS_SEASON text only when no earlier item produced text. Otherwise it
    /// returns the empty string, so no entry is created.
    /// </summary>
    private string GetZNoNewsNewsItemText(bool atLeastOneNewsItemIsNonEmpty) {
        string resultText = string.Empty;

        if (!atLeastOneNewsItemIsNonEmpty) {
            resultText = GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_NEWS_THIS_SEASON");
		}

        return resultText;
    }

    /// <summary>
    /// Expands a single employee type into a list as long as globalIDs, so the mixed-type overload
    /// can be reused. For example, three astronaut IDs become three ASTRONAUTS entries.
    /// </summary>
    private string GetFormattedEmployeeList(PersonnelManager.EmployeeTypeT employeeType, List<int> globalIDs, List<string> extraInfoPerEmployee = null) {
        List<PersonnelManager.EmployeeTypeT> tempList = new List<PersonnelManager.EmployeeTypeT>();
        for (int i = 0; i < globalIDs.Count; ++i) {
            tempList.Add(employeeType);
        }

        return GetFormattedEmployeeList(tempList, globalIDs, extraInfoPerEmployee);
    }

    /// <summary>
    /// Writes each employee as "- Name" and adds " (extra)" when extra text is given. Every line
    /// except the last ends in a newline, so three IDs give three lines with no trailing newline.
    /// globalIDs must not be empty: the last line is written without a check, and index 0 would
    /// throw. Every caller tests the count first. employeeTypes, and extraInfoPerEmployee when
    /// non-null, must be at least as long as globalIDs.
    /// </summary>
    private string GetFormattedEmployeeList(List<PersonnelManager.EmployeeTypeT> employeeTypes, List<int> globalIDs, List<string> extraInfoPerEmployee = null) {
        string resultText = string.Empty;

        int i = 0;
        for (; i < globalIDs.Count - 1; ++i) {
            resultText += "- " + GameWorldScriptRef.PersonnelManagerRef.GetPersonnelCandidate(employeeTypes[i], globalIDs[i]).Name;
            if (extraInfoPerEmployee != null) {
                resultText += " (" + extraInfoPerEmployee[i] + ")";
            }
            resultText += "\n";
        }
        // After the loop, i is globalIDs.Count minus one, so this writes the final name without a
        // trailing newline.
        resultText += "- " + GameWorldScriptRef.PersonnelManagerRef.GetPersonnelCandidate(employeeTypes[i], globalIDs[i]).Name;
        if (extraInfoPerEmployee != null) {
            resultText += " (" + extraInfoPerEmployee[i] + ")";
        }

        return resultText;
    }
}
