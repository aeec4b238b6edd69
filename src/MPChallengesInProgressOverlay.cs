/*
 * Lists the player's multiplayer games in progress and resumes a chosen one. RefreshChallengeList
 * asks PBEMManager for the game list, and the reply comes back through PBEMNotify as "games_list".
 * That reply stores the list and rebuilds the grid through PopulateAvailableChallenges, filtered
 * by the three turn/finished flags. ResumeSelectedChallenge downloads the selected instance, and
 * the "download_instance" reply decompresses it and hands the game stream to the game world. Then,
 * by turn number, it either loads the player's saved world or starts the game for the first time,
 * asking for a space agency through a popup when none is recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class MPChallengesInProgressOverlay : MPChallengeListOverlay
{
	/// <summary>
	/// Filters applied by PopulateAvailableChallenges: rows whose turn player is the logged-in
	/// player, rows whose turn player is anyone else, and finished games.
	/// </summary>
	private bool _listChallengesForMyTurn;
	private bool _listChallengesForOpponentsTurn;
	private bool _listChallengesFinished;
	/// <summary>
	/// Set after the grid is rebuilt; the next Update repositions the grid once and clears the
	/// flag.
	/// </summary>
	private bool _repositionGrids;
	
	/// <summary>
	/// Pending first-time resume state saved by SelectSpaceAgency and read back by the space agency
	/// popup callbacks, which take no arguments.
	/// </summary>
	private PBEMManager.NextScreenToShowWhenLoadingGame _nextScreenToShowWhenLoadingGame;
	private GameModeT.GameMode _gameMode;
	private XmlNode _playerNode;
	
	/// <summary>
	/// Latest full, unfiltered list from the server; filters apply only when rows are built, so
	/// changing a filter needs no new request.
	/// </summary>
	private List<PBEMManager.GameInProgress> _availableChallengesEntries = new List<PBEMManager.GameInProgress>();
	
	/// <summary>
	/// Each filter setter rebuilds the grid at once from the stored list.
	/// </summary>
	public bool ListChallengesForMyTurn {
		set {
			_listChallengesForMyTurn = value;
			PopulateAvailableChallenges();
		}
	}
	
	public bool ListChallengesForOpponentsTurn {
		set {
			_listChallengesForOpponentsTurn = value;
			PopulateAvailableChallenges();
		}
	}
	
	public bool ListChallengesFinished {
		set {
			_listChallengesFinished = value;
			PopulateAvailableChallenges();
		}
	}

	#region Public Methods

	public override void Initialize()
	{
		base.Initialize();
		
		// Assigned to the fields rather than through the setters, since each setter would rebuild
		// the grid, and with the list still empty that would show the no-games popup before the
		// server has answered.
		_listChallengesForMyTurn = true;
		_listChallengesForOpponentsTurn = true;
		_listChallengesFinished = true;
		
		RefreshChallengeList();
	}
	
	protected override void Update()
	{
		// Call base.Update() first to perform the screen transition animation
		base.Update();
		
		// Records the time of the first Update, once per overlay.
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
	
	/// <summary>
	/// Shows the processing overlay until the server's "games_list" reply reaches PBEMNotify, which
	/// repopulates the grid.
	/// </summary>
	public void RefreshChallengeList()
	{
		ActivateProcessingOverlayAndDeactivateMainOverlay();
		
		PBEMManagerScriptRef.ListGamesInProgress(this, "BaseScreens/MainMenuBaseScreen");
		SelectedMPChallengesInProgressEntry = null;
	}
	
	public override void PopulateAvailableChallenges()
	{
		SelectedMPJoinChallengeEntry = null;
		
		// An empty server list shows a popup offering to create or join a game instead; a
		// non-empty list whose rows are all filtered out still takes this branch and leaves an
		// empty grid.
		if (_availableChallengesEntries.Count > 0)
		{
			ActivateMainOverlayAndDeactivateProcessingOverlay();
			
			ClearTableOrGrid(ChallengesGrid);
	
			// Set scrolling, background, scrollbar, etc.
			RightVerticalPanelScrollBar.scrollValue = 0.0f;
			ChallengesGrid.GetComponent<UIGrid>().Reposition();
			VerticalPanel.ResetPosition();
			
	        int entryNum = 0;	// If the challenges are filtered out, when we enumerate the PBEMManager-provided challenges, generating an XML node will skip some entries. As such, do our own entry numbering
			for (int i = 0; i < _availableChallengesEntries.Count; i++)
			{
				// Turn player and login are compared case-insensitively, so "Bob" and "bob" count
				// as the same player. A row is skipped when its category's flag is off, and a
				// finished game must also pass the finished flag whoever its turn player is.
				if (_availableChallengesEntries[i].TurnPlayer.ToLower().Equals(GameWorldScriptRef.PBEMLoginName.ToLower())
					&& !_listChallengesForMyTurn)
					continue;
				
				if (!_availableChallengesEntries[i].TurnPlayer.ToLower().Equals(GameWorldScriptRef.PBEMLoginName.ToLower())
					&& !_listChallengesForOpponentsTurn)
					continue;
				
				if (_availableChallengesEntries[i].GameOver && !_listChallengesFinished)
					continue;
				
				GameObject newGO = InstantiateAndPositionGridEntry(MPChallengeInProgressEntryPrefab, ChallengesGrid);
				// Zero-padded three-digit name, e.g. shown entry 7 becomes "007".
				newGO.name = string.Format("{0:000}", entryNum);
				MPChallengesInProgressEntry script = newGO.GetComponent<MPChallengesInProgressEntry>();
				script.Initialize();
				// The last argument turns on the guidance underlay for even-numbered shown rows
				// (0, 2, 4 ...), so the stripes still alternate when filtered rows are skipped.
				script.SetValues(_availableChallengesEntries[i].ChallengeID, _availableChallengesEntries[i].InstanceID, _availableChallengesEntries[i].GameName,
					_availableChallengesEntries[i].GameMode, _availableChallengesEntries[i].TurnPlayer, _availableChallengesEntries[i].TurnSide,
					_availableChallengesEntries[i].TurnSpaceAgency, _availableChallengesEntries[i].LastUploadDate, _availableChallengesEntries[i].TurnNum, _availableChallengesEntries[i].MiscData, _availableChallengesEntries[i].MiscDataCRC32,
					_availableChallengesEntries[i].GameOver,
					this, (entryNum % 2 == 0) ? true : false);
				newGO.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
				
				// The first shown row becomes the selection, so ResumeSelectedChallenge has an
				// entry to use whenever any row is shown.
				if (entryNum == 0)
					SelectedMPChallengesInProgressEntry = script;
				
				entryNum++;
			}
			
			_repositionGrids = true;
		}
		else
		{
			DeactivateBothMainOverlayAndProcessingOverlay();
			
			SceneOrchestratorScriptRef.AddMessagePopUpThreeOptionsSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen",
				GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
				GameWorldScriptRef.GetCommonGameWorldOrUIString("MP_NO_AVAILABLE_GAMES_IN_PROGRESS"),
				GameWorldScriptRef.GetCommonGameWorldOrUIString("CREATE_GAME"),
				GameWorldScriptRef.GetCommonGameWorldOrUIString("JOIN_GAME"),
				GameWorldScriptRef.GetCommonGameWorldOrUIString("CANCEL"),
				OnNoAvailableChallengesToJoinPopupCreateGameButtonClicked,
				OnNoAvailableChallengesToJoinPopupJoinGameButtonClicked,
				OnNoAvailableChallengesToJoinPopupCancelGameButtonClicked, false, true);
		}
	}
	
	/// <summary>
	/// The popup is topmost, so it is removed first; the second removal then takes this overlay off
	/// before the create overlay is added.
	/// </summary>
	private void OnNoAvailableChallengesToJoinPopupCreateGameButtonClicked()
	{
		// First remove the popup
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		// Then remove this overlay
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

		SceneOrchestratorScriptRef.AddMPCreateChallengeOverlayToBaseScreen();
	}
	
	private void OnNoAvailableChallengesToJoinPopupJoinGameButtonClicked()
	{
		// First remove the popup
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		// Then remove this overlay
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		SceneOrchestratorScriptRef.AddMPJoinChallengeOverlayToBaseScreen();
	}
	
	/// <summary>
	/// Removes the popup and this overlay without opening another screen.
	/// </summary>
	private void OnNoAvailableChallengesToJoinPopupCancelGameButtonClicked()
	{
		// First remove the popup
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		// Then remove this overlay
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	
	// ----------------------
	// MPChallengeListOverlay
	// ----------------------
	public override void EntryHasBeenSelected()
	{
	}
	
	public override void EntryHasBeenDeselected()
	{
	}
	
	// ------------
	// Button Hooks
	// ------------
	public void ResumeSelectedChallenge()
	{
		// Needs a selected entry; the download result arrives in PBEMNotify as
		// "download_instance".
		PBEMManagerScriptRef.DownloadGameInstance(SelectedMPChallengesInProgressEntry.InstanceID.ToString(), this, this, "BaseScreens/MainMenuBaseScreen");
	}
	
	// -------------
	// PBEMObserver
	// -------------
	public override void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults)
	{
		base.PBEMNotify(issuedCommand, notifyResults);
		
		// "games_list" answers RefreshChallengeList and "download_instance" answers
		// ResumeSelectedChallenge; other commands get only the base handling.
		if (issuedCommand.Equals("games_list"))
		{
			_availableChallengesEntries = PBEMManagerScriptRef.RetrieveWholeListOfGamesInProgress(notifyResults);
			
			PopulateAvailableChallenges();
		}
		else if (issuedCommand.Equals("download_instance"))
		{
			Debug.Log("Downloaded the resumed instance: " + notifyResults.WWWText);
			
			string downloadedInstanceContents;
			// Returns the game data as bytes and the instance XML as text through the out
			// parameter; the bytes go to the game world with the selected entry's misc data, and
			// the XML decides how to resume.
			byte[] decompressedMemoryStreamData = PBEMManagerScriptRef.DecompressDownloadedInstanceContents(notifyResults.WWWTextAsBytesArray, out downloadedInstanceContents);
			MemoryStream decompressedMemoryStream = StringUtils.GenerateMemoryStreamFromString(decompressedMemoryStreamData);
			GameWorldScriptRef.SetMPGameMemorytStreamAndMiscData(decompressedMemoryStream, SelectedMPChallengesInProgressEntry.MiscData);
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(downloadedInstanceContents);
			XmlNode multiplayerGameNode = xmlDoc.SelectSingleNode("MultiplayerGame");
			// TurnNum is read from the root MultiplayerGame element and must hold an integer, or
			// int.Parse throws.
			int turnNum = int.Parse(multiplayerGameNode.Attributes["TurnNum"].InnerText);
			
			GameWorldScriptRef.PBEMPlayerSide = SelectedMPChallengesInProgressEntry.CurrTurnPlayerSide.ToString();
			
			// Turns 1 and 2 take the first-time path, which may still need a space agency; turn 3
			// or later loads the player's saved world directly.
			if (turnNum > 2)
				ResumeChallengeSecondOrLaterTime(multiplayerGameNode, turnNum);
			else
				ResumeChallengeFirstTime(notifyResults, xmlDoc, multiplayerGameNode, turnNum);
		}
	}
	
	private void ResumeChallengeSecondOrLaterTime(XmlNode multiplayerGameNode, int currentTurnNum)
	{
		PBEMManager.NextScreenToShowWhenLoadingGame nextScreenToShowWhenLoadingGame;
		// Picks the current player's Player node and reports whether the next screen is the
		// interseason news or the world map.
		XmlNode playerNode = GameWorldScriptRef.RetrieveXMLNodeAssociatedToCurrentPlayerFromNodeList(multiplayerGameNode.SelectNodes("Players/Player"), out nextScreenToShowWhenLoadingGame, currentTurnNum);
		
		XmlNode worldNode = playerNode.SelectSingleNode("GameWorld");
		
		string worldOpposingPlayerPBEMLoginName;
		SpaceAgencyT worldNonPlayerSpaceAgency;
		GameWorldScriptRef.RetrieveOpposingPlayerPBEMLoginNameAndSpaceAgency(out worldOpposingPlayerPBEMLoginName, out worldNonPlayerSpaceAgency);
		
		if (nextScreenToShowWhenLoadingGame == PBEMManager.NextScreenToShowWhenLoadingGame.Interseason)
		{
			SceneOrchestratorScriptRef.LoadMultiplayerSaveFileAndPushSceneInterseasonNewsScreen(GameWorldScriptRef, worldNode, 1, worldOpposingPlayerPBEMLoginName, worldNonPlayerSpaceAgency);
		}
		else
		{
			SceneOrchestratorScriptRef.LoadMultiplayerSaveFileAndPushSceneWorldMap(GameWorldScriptRef, worldNode, 1, worldOpposingPlayerPBEMLoginName, worldNonPlayerSpaceAgency);
		}
	}
	
	private void ResumeChallengeFirstTime(PBEMManager.NotifyResults notifyResults, XmlDocument xmlDoc, XmlNode multiplayerGameNode, int currentTurnNum)
	{
		// The Mode attribute must name an MPGameModeT member, or Enum.Parse throws.
		MPGameModeT mpGameMode = (MPGameModeT)Enum.Parse(typeof(MPGameModeT), multiplayerGameNode.Attributes["Mode"].InnerText);
		GameModeT.GameMode gameMode = GameModeT.ConvertFromMPGameMode(mpGameMode);
		                 
		PBEMManager.NextScreenToShowWhenLoadingGame nextScreenToShowWhenLoadingGame;
		XmlNode playerNode = GameWorldScriptRef.RetrieveXMLNodeAssociatedToCurrentPlayerFromNodeList(multiplayerGameNode.SelectNodes("Players/Player"), out nextScreenToShowWhenLoadingGame, currentTurnNum);

		string playerSpaceAgencyStr = playerNode.Attributes["SpaceAgency"].InnerText;
		
		// An empty SpaceAgency attribute means none is recorded for this player, so the choice is
		// asked for before resuming.
		if (playerSpaceAgencyStr.Equals(string.Empty))
		{
			SelectSpaceAgency(nextScreenToShowWhenLoadingGame, gameMode, playerNode);
		}
		else
		{
			SpaceAgencyT playerSpaceAgency = (SpaceAgencyT)Enum.Parse(typeof(SpaceAgencyT), playerSpaceAgencyStr);
			ResumeChallengeFirstTimeInner(playerSpaceAgency, nextScreenToShowWhenLoadingGame, gameMode, playerNode);
		}
	}
	
	private void ResumeChallengeFirstTimeInner(SpaceAgencyT playerSpaceAgency, PBEMManager.NextScreenToShowWhenLoadingGame nextScreenToShowWhenLoadingGame, GameModeT.GameMode gameMode, XmlNode playerNode)
	{
		// At the interseason point the game is initialized from the player node's PRNGSeed at
		// Normal difficulty; otherwise the player's GameWorld node is loaded as a save.
		if (nextScreenToShowWhenLoadingGame == PBEMManager.NextScreenToShowWhenLoadingGame.Interseason)
		{
			int randomSeed = int.Parse(playerNode.Attributes["PRNGSeed"].InnerText);
			
			SceneOrchestratorScriptRef.InitializeGamePushSceneWorldMap(AssetsProviderScriptRef,
																		 AmbientMusicManagerScriptRef,
																		 GamePlayerScriptRef.Player,
																		 GameWorldScriptRef,
																		 gameMode,
																		 DifficultyLevelT.Normal,
																		 GameWorldScriptRef.GoalsManagerRef,
																		 GameWorldScriptRef.MissionComponentsManagerRef,
																		 playerSpaceAgency,
																		 GameWorldScriptRef.PersonnelManagerRef,
																		 GameWorldScriptRef.ConstantsManagerRef,
																		 randomSeed,
																		 1);
		}
		else
		{
			string worldOpposingPlayerPBEMLoginName;
			SpaceAgencyT worldNonPlayerSpaceAgency;
			GameWorldScriptRef.RetrieveOpposingPlayerPBEMLoginNameAndSpaceAgency(out worldOpposingPlayerPBEMLoginName, out worldNonPlayerSpaceAgency);
			
			XmlNode worldNode = playerNode.SelectSingleNode("GameWorld");
			
			SceneOrchestratorScriptRef.LoadMultiplayerSaveFileAndPushSceneWorldMap(GameWorldScriptRef, worldNode, 1, worldOpposingPlayerPBEMLoginName, worldNonPlayerSpaceAgency);
		}
	}
	
	private void SelectSpaceAgency(PBEMManager.NextScreenToShowWhenLoadingGame nextScreenToShowWhenLoadingGame, GameModeT.GameMode gameMode, XmlNode playerNode)
	{
		// Stored because the popup callbacks take no arguments; each option callback reads these
		// fields back.
		_nextScreenToShowWhenLoadingGame = nextScreenToShowWhenLoadingGame;
		_gameMode = gameMode;
		_playerNode = playerNode;
		
		SceneOrchestratorScriptRef.AddMessagePopUpThreeOptionsSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen",
			GameWorldScriptRef.GetCommonGameWorldOrUIString("SPACE_AGENCY_SELECTION"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECT_SPACE_AGENCY"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("NASA"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("SOVIET"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("GSA"),
			OnSelectSpaceAgencyPopupOption1Clicked,
			OnSelectSpaceAgencyPopupOption2Clicked,
			OnSelectSpaceAgencyPopupOption3Clicked, true, true);
	}
	
	/// <summary>
	/// Removes the popup, then resumes with NASA; options 2 and 3 do the same with Soviet and GSA.
	/// </summary>
	private void OnSelectSpaceAgencyPopupOption1Clicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

		ResumeChallengeFirstTimeInner(SpaceAgencyT.NASA, _nextScreenToShowWhenLoadingGame, _gameMode, _playerNode);
	}
	
	private void OnSelectSpaceAgencyPopupOption2Clicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

		ResumeChallengeFirstTimeInner(SpaceAgencyT.Soviet, _nextScreenToShowWhenLoadingGame, _gameMode, _playerNode);
	}
	
	private void OnSelectSpaceAgencyPopupOption3Clicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

		ResumeChallengeFirstTimeInner(SpaceAgencyT.GSA, _nextScreenToShowWhenLoadingGame, _gameMode, _playerNode);
	}

	#endregion
}
