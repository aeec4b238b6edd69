/*
 * Lists open multiplayer challenges the player can join, then accepts one and loads its first
 * turn. Initialize turns on the listing filters and asks the PBEM manager for challenges. The
 * "list_challenges" reply to PBEMNotify rebuilds the grid through PopulateAvailableChallenges, and
 * the grid is repositioned again on the next Update. Joining goes from
 * SelectSpaceAgencyAndAcceptChallenge to AcceptChallenge; the "accept_challenge" reply shows a
 * popup whose OK button requests "download_instance", and that reply loads the game and pushes the
 * world map scene. _selectedSpaceAgency and _challengePassword carry the player's choice across
 * these asynchronous steps.
 */
using System.Collections.Generic;
using UnityEngine;



public class MPJoinChallengeOverlay : MPChallengeListOverlay
{
	public UILabel GameCommentsLabel;

	/// <summary>
	/// Instance ID from the accept reply, kept until the OK button asks for that game to be
	/// downloaded.
	/// </summary>
	private int _acceptedChallengeInstanceID;

	private string _challengePassword;

	private SpaceAgencyT _selectedSpaceAgency;

	private List<PBEMManager.AvailableChallengeEntry> _availableChallengesEntries = new List<PBEMManager.AvailableChallengeEntry>();

	/// <summary>
	/// Set once the grid is filled, so Update repositions it on the following frame.
	/// </summary>
	private bool _repositionGrids;

	public override void Initialize()
	{
		base.Initialize();
		// Both private and public challenges are shown, for the two modes and three agencies added
		// here; these sets feed the ChallengeNeedsToBeListed checks in
		// PopulateAvailableChallenges.
		_listPrivateChallenges = true;
		_listPublicChallenges = true;
		_mpGameModesToList.Add(MPGameModeT.ColdWar);
		_mpGameModesToList.Add(MPGameModeT.Freeform);
		_mpSpaceAgenciesToList.Add(SpaceAgencyT.GSA);
		_mpSpaceAgenciesToList.Add(SpaceAgencyT.NASA);
		_mpSpaceAgenciesToList.Add(SpaceAgencyT.Soviet);
		// The reply arrives later through PBEMNotify as "list_challenges".
		RefreshChallengeList();
	}

	protected override void Update()
	{
		base.Update();
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
		}
		if (_repositionGrids)
		{
			_repositionGrids = false;
			ChallengesGrid.GetComponent<UIGrid>().Reposition();
		}
	}

	public void RefreshChallengeList()
	{
		ActivateProcessingOverlayAndDeactivateMainOverlay();
		PBEMManagerScriptRef.ListChallenges(string.Empty, this, "BaseScreens/MainMenuBaseScreen");
		// Cleared while the new list is pending, so no entry from the old list stays selected.
		SelectedMPJoinChallengeEntry = null;
	}

	public override void PopulateAvailableChallenges()
	{
		// Selection is reset here, and the first row that passes the filters becomes selected
		// again below.
		SelectedMPJoinChallengeEntry = null;
		// Rows are built only when the server returned entries; the filters can still leave zero
		// rows.
		if (_availableChallengesEntries.Count > 0)
		{
			ActivateMainOverlayAndDeactivateProcessingOverlay();
			ClearTableOrGrid(ChallengesGrid);
			RightVerticalPanelScrollBar.scrollValue = 0f;
			ChallengesGrid.GetComponent<UIGrid>().Reposition();
			VerticalPanel.ResetPosition();
			int numListedChallenges = 0;
			for (int i = 0; i < _availableChallengesEntries.Count; i++)
			{
				PBEMManager.AvailableChallengeEntry availableChallengeEntry = _availableChallengesEntries[i];
				// Enum.Parse throws if the GameMode text is not an MPGameModeT name.
				MPGameModeT gameModeEnum = (MPGameModeT)System.Enum.Parse(typeof(MPGameModeT), availableChallengeEntry.GameMode);
				bool isPublicChallenge = !availableChallengeEntry.PrivateChallenge;
				// A row is created only if visibility, game mode and opposing agency all pass,
				// checked in that order.
				if (!ChallengeNeedsToBeListed(isPublicChallenge))
				{
					continue;
				}
				if (!ChallengeNeedsToBeListed(gameModeEnum))
				{
					continue;
				}
				SpaceAgencyT spaceAgency = availableChallengeEntry.OpposingFaction;
				if (ChallengeNeedsToBeListed(spaceAgency))
				{
					GameObject gameObject = InstantiateAndPositionGridEntry(MPJoinChallengeEntryPrefab, ChallengesGrid);
					// Rows are named by their zero-padded listed index; for example, the eighth
					// listed row is named "007".
					gameObject.name = string.Format("{0:000}", numListedChallenges);
					MPJoinChallengeEntry component = gameObject.GetComponent<MPJoinChallengeEntry>();
					component.Initialize();
					// The last argument alternates by listed index: rows 0, 2 and 4 get the
					// guidance underlay and rows 1 and 3 don't. Because skipped entries are not
					// counted, the alternation holds.
					component.SetValues(availableChallengeEntry.ChallengeID, availableChallengeEntry.PrivateChallenge, availableChallengeEntry.ChallengerName, availableChallengeEntry.GameName, availableChallengeEntry.GameMode, spaceAgency.ToString(), availableChallengeEntry.Timestamp, availableChallengeEntry.Comments, availableChallengeEntry.MiscData, availableChallengeEntry.MiscDataCRC32, this, numListedChallenges % 2 == 0);
					gameObject.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
					if (numListedChallenges == 0)
					{
						// The first row that passes the filters becomes the default selection.
						SelectedMPJoinChallengeEntry = component;
					}
					numListedChallenges++;
				}
			}
			_repositionGrids = true;
			return;
		}
		// Reached only when the server returned no challenges; the Yes/No popup offers to create a
		// game instead.
		DeactivateBothMainOverlayAndProcessingOverlay();
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("MP_NO_AVAILABLE_GAMES_TO_JOIN"), GameWorldScriptRef, OnNoAvailableChallengesToJoinPopupYesButtonClicked, OnNoAvailableChallengesToJoinPopupNoButtonClicked, true, false);
	}

	private void OnNoAvailableChallengesToJoinPopupYesButtonClicked()
	{
		// Two topmost overlays are removed, the popup first, before the create-challenge overlay
		// opens.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.AddMPCreateChallengeOverlayToBaseScreen();
	}

	private void OnNoAvailableChallengesToJoinPopupNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
	}

	public override void EntryHasBeenSelected()
	{
		// Reads the selected row, so SelectedMPJoinChallengeEntry must be set when this is called.
		GameCommentsLabel.text = SelectedMPJoinChallengeEntry.Comments;
	}

	public override void EntryHasBeenDeselected()
	{
		GameCommentsLabel.text = string.Empty;
	}

	public void PromptForChallengePassword()
	{
		SceneOrchestratorScriptRef.AddMPEnterChallengePasswordOverlay(this, SelectedMPJoinChallengeEntry.ChallengeID);
	}

	public void SelectSpaceAgencyAndAcceptChallenge(string challengePassword)
	{
		_challengePassword = challengePassword;
		// In Freeform the player picks any of the three agencies from a popup; other modes assign
		// a side automatically.
		if (SelectedMPJoinChallengeEntry.MPGameMode == MPGameModeT.Freeform)
		{
			SceneOrchestratorScriptRef.AddMessagePopUpThreeOptionsSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("SPACE_AGENCY_SELECTION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECT_SPACE_AGENCY"), GameWorldScriptRef.GetCommonGameWorldOrUIString("NASA"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SOVIET"), GameWorldScriptRef.GetCommonGameWorldOrUIString("GSA"), OnSelectSpaceAgencyPopupOption1Clicked, OnSelectSpaceAgencyPopupOption2Clicked, OnSelectSpaceAgencyPopupOption3Clicked, true, true);
		}
		else
		{
			// Against NASA the joiner plays Soviet; against Soviet or GSA the joiner plays NASA.
			_selectedSpaceAgency = ((SelectedMPJoinChallengeEntry.OpposingSpaceAgency == SpaceAgencyT.NASA) ? SpaceAgencyT.Soviet : SpaceAgencyT.NASA);
			AcceptChallenge();
		}
	}

	/// <summary>
	/// Option 1 is NASA, option 2 Soviet and option 3 GSA, in the same order as the popup's button
	/// labels.
	/// </summary>
	private void OnSelectSpaceAgencyPopupOption1Clicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		_selectedSpaceAgency = SpaceAgencyT.NASA;
		AcceptChallenge();
	}

	private void OnSelectSpaceAgencyPopupOption2Clicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		_selectedSpaceAgency = SpaceAgencyT.Soviet;
		AcceptChallenge();
	}

	private void OnSelectSpaceAgencyPopupOption3Clicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		_selectedSpaceAgency = SpaceAgencyT.GSA;
		AcceptChallenge();
	}

	/// <summary>
	/// Used once the agency is known; it switches to the processing view before the request is
	/// sent.
	/// </summary>
	private void AcceptChallenge()
	{
		Debug.Log("Accepting challenge with space agency " + _selectedSpaceAgency);
		ActionButtonHasBeenClicked();
		AcceptChallenge(_selectedSpaceAgency, _challengePassword);
	}

	public override void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults)
	{
		base.PBEMNotify(issuedCommand, notifyResults);
		// Each command name matches a request this overlay sent earlier.
		if (issuedCommand.Equals("list_challenges"))
		{
			_availableChallengesEntries = PBEMManagerScriptRef.RetrieveWholeListOfAvailableChallengeEntries(notifyResults);
			PopulateAvailableChallenges();
		}
		else if (issuedCommand.Equals("accept_challenge"))
		{
			// Kept for the OK button handler, which triggers the download.
			_acceptedChallengeInstanceID = PBEMManagerScriptRef.GetAcceptedChallengeInstanceID(notifyResults);
			// This popup goes to the in-game base screen, while the other popups here use the main
			// menu screen.
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SUCCESSFULLY_JOINED_MP_GAME") + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("PLAY_FIRST_TURN_AS") + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString(_selectedSpaceAgency.ToString()) + ".", OnChallengeAcceptedOKButtonClicked, true);
		}
		else if (issuedCommand.Equals("download_instance"))
		{
			// Reads the entry that is still selected, so the selection must not change between
			// accepting and downloading.
			GameModeT.GameMode gameMode_ = GameModeT.ConvertFromMPGameMode(SelectedMPJoinChallengeEntry.MPGameMode);
			string miscData;
			byte[] decompressedMemoryStreamData = PBEMManagerScriptRef.DecompressDownloadedInstanceContents(notifyResults.WWWTextAsBytesArray, out miscData);
			GameWorldScriptRef.MPGameMemoryStream = StringUtils.GenerateMemoryStreamFromString(decompressedMemoryStreamData);
			// A joined game always starts at turn 1. The seed for that turn is read after
			// MPGameMemoryStream has been set from the downloaded data.
			int currentTurnNum = 1;
			int currentPlayerInMPGamePRNGSeed = GameWorldScriptRef.RetrieveCurrentPlayerInMPGamePRNGSeed(currentTurnNum);
			// The joining player is side "2".
			GameWorldScriptRef.PBEMPlayerSide = "2";
			SceneOrchestratorScriptRef.InitializeGamePushSceneWorldMap(AssetsProviderScriptRef, AmbientMusicManagerScriptRef, GamePlayerScriptRef.Player, GameWorldScriptRef, gameMode_, DifficultyLevelT.Normal, GameWorldScriptRef.GoalsManagerRef, GameWorldScriptRef.MissionComponentsManagerRef, _selectedSpaceAgency, GameWorldScriptRef.PersonnelManagerRef, GameWorldScriptRef.ConstantsManagerRef, currentPlayerInMPGamePRNGSeed, 1);
		}
	}

	private void OnChallengeAcceptedOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		ActivateProcessingOverlayAndDeactivateMainOverlay();
		// The download reply comes back to PBEMNotify as "download_instance".
		PBEMManagerScriptRef.DownloadGameInstance(_acceptedChallengeInstanceID.ToString(), this, this, "BaseScreens/MainMenuBaseScreen");
	}

	/// <summary>
	/// Records the agency so the later popup text and the scene setup use the same side.
	/// </summary>
	public void AcceptChallenge(SpaceAgencyT selectedSpaceAgency, string challengePassword)
	{
		_selectedSpaceAgency = selectedSpaceAgency;
		// Sends the selected entry's ID, mode, opposing agency and CRC together with the login
		// name; the reply comes back as "accept_challenge".
		PBEMManagerScriptRef.AcceptChallenge(SelectedMPJoinChallengeEntry.ChallengeID.ToString(), challengePassword, SelectedMPJoinChallengeEntry.MPGameMode, SelectedMPJoinChallengeEntry.OpposingSpaceAgency, selectedSpaceAgency, GameWorldScriptRef.PBEMLoginName, SelectedMPJoinChallengeEntry.MiscDataCRC32, GameWorldScriptRef, this, "BaseScreens/MainMenuBaseScreen");
	}
}
