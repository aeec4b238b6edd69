/*
 * Lists the challenges the logged-in player has issued and lets them cancel the selected one. The
 * first Update requests the list. The "list_challenges" reply is narrowed to the player's own
 * challenges and shown by PopulateAvailableChallenges, and the grid is repositioned on the next
 * frame. DeleteSelectedGame sends a cancel request, and the "cancel_challenge" reply asks for the
 * list again, so the grid is rebuilt after each cancel. When the list is empty, a popup offers to
 * create or join a game instead.
 */
using System.Collections.Generic;
using UnityEngine;




public class MPMyIssuedChallengesOverlay : MPChallengeListOverlay
{
	private List<PBEMManager.AvailableChallengeEntry> _availableChallengesEntries = new List<PBEMManager.AvailableChallengeEntry>();

	private bool _repositionGrids;

	public override void Initialize()
	{
		base.Initialize();
		// The processing view stays up until the list reply arrives.
		ActivateProcessingOverlayAndDeactivateMainOverlay();
		RefreshScreen();
	}

	protected override void Update()
	{
		base.Update();
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
			// The list is requested on the first frame, not in Initialize.
			PBEMManagerScriptRef.ListChallenges(string.Empty, this, "BaseScreens/MainMenuBaseScreen");
		}
		if (_repositionGrids)
		{
			_repositionGrids = false;
			ChallengesGrid.GetComponent<UIGrid>().Reposition();
		}
	}

	protected override void RefreshScreen()
	{
		base.RefreshScreen();
	}

	public override void PopulateAvailableChallenges()
	{
		SelectedMPMyIssuedChallengesEntry = null;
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
				MPGameModeT gameModeEnum = (MPGameModeT)System.Enum.Parse(typeof(MPGameModeT), availableChallengeEntry.GameMode);
				bool isPublicChallenge = !availableChallengeEntry.PrivateChallenge;
				// Only the visibility and game mode filters apply here; the opposing agency is
				// shown but not filtered.
				if (!ChallengeNeedsToBeListed(isPublicChallenge))
				{
					continue;
				}
				if (!ChallengeNeedsToBeListed(gameModeEnum))
				{
					continue;
				}
				GameObject gameObject = InstantiateAndPositionGridEntry(MPMyIssuedChallengesEntryPrefab, ChallengesGrid);
				gameObject.name = string.Format("{0:000}", numListedChallenges);
				SpaceAgencyT spaceAgency = availableChallengeEntry.OpposingFaction;
				MPMyIssuedChallengesEntry component = gameObject.GetComponent<MPMyIssuedChallengesEntry>();
				component.Initialize();
				// Comments are passed as empty, and rows 0, 2 and 4 get the guidance underlay.
				component.SetValues(availableChallengeEntry.ChallengeID, availableChallengeEntry.PrivateChallenge, availableChallengeEntry.ChallengerName, availableChallengeEntry.GameName, availableChallengeEntry.GameMode, spaceAgency.ToString(), availableChallengeEntry.Timestamp, string.Empty, availableChallengeEntry.MiscData, availableChallengeEntry.MiscDataCRC32, this, numListedChallenges % 2 == 0);
				gameObject.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
				if (numListedChallenges == 0)
				{
					// The first listed row is preselected, so the delete action has a target
					// straight away.
					SelectedMPMyIssuedChallengesEntry = component;
				}
				numListedChallenges++;
			}
			_repositionGrids = true;
			return;
		}
		DeactivateBothMainOverlayAndProcessingOverlay();
		// The popup offers create, join or cancel; each handler closes the two topmost overlays
		// first.
		SceneOrchestratorScriptRef.AddMessagePopUpThreeOptionsSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("MP_NO_PENDING_GAMES_NOT_STARTED"), GameWorldScriptRef.GetCommonGameWorldOrUIString("CREATE_GAME"), GameWorldScriptRef.GetCommonGameWorldOrUIString("JOIN_GAME"), GameWorldScriptRef.GetCommonGameWorldOrUIString("CANCEL"), OnNoPendingIssuedChallengesPopupCreateGameButtonClicked, OnNoPendingIssuedChallengesPopupJoinGameButtonClicked, OnNoPendingIssuedChallengesPopupCancelGameButtonClicked, false, true);
	}

	private void OnNoPendingIssuedChallengesPopupCreateGameButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.AddMPCreateChallengeOverlayToBaseScreen();
	}

	private void OnNoPendingIssuedChallengesPopupJoinGameButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.AddMPJoinChallengeOverlayToBaseScreen();
	}

	private void OnNoPendingIssuedChallengesPopupCancelGameButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
	}

	public override void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults)
	{
		base.PBEMNotify(issuedCommand, notifyResults);
		if (issuedCommand.Equals("list_challenges"))
		{
			// Only challenges hosted by the current login name are kept.
			_availableChallengesEntries = PBEMManagerScriptRef.RetrieveListOfAvailableChallengeEntriesHostedByPlayer(notifyResults, GameWorldScriptRef.PBEMLoginName);
			PopulateAvailableChallenges();
		}
		else if (issuedCommand.Equals("cancel_challenge"))
		{
			// Clears the selection and requests the list again, which rebuilds the grid.
			SelectedMPJoinChallengeEntry = null;
			PBEMManagerScriptRef.ListChallenges(string.Empty, this, "BaseScreens/MainMenuBaseScreen");
		}
	}

	public override void EntryHasBeenSelected()
	{
	}

	public override void EntryHasBeenDeselected()
	{
	}

	public void DeleteSelectedGame()
	{
		// With no row selected, no cancel request is sent.
		if (SelectedMPMyIssuedChallengesEntry != null)
		{
			PBEMManagerScriptRef.CancelChallenge(SelectedMPMyIssuedChallengesEntry.ChallengeID.ToString(), this, "BaseScreens/MainMenuBaseScreen");
		}
	}
}
