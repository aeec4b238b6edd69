/*
 * Shows a paged list of goal IDs, ten per page, by rebuilding a grid of MuseumPAOGoalsEntry rows
 * for the selected page. SetValues stores the IDs through the inherited SetAllEntriesIDs and sets
 * the page number. RefreshScreen calls PopulateGoals, which slices the stored IDs with
 * GetIDsSubsetForPage. Initialize forces page 1 and then refreshes, so a page number given through
 * SetValues before Initialize is replaced.
 */
using System.Collections.Generic;
using UnityEngine;

public class MuseumPAOGoalsListOverlay : GenericPaginatorOverlay
{
	public GameObject HQPgmCtgThumbnailEntryPrefab;
	public GameObject PersonnelGrid;
	public UIScrollView VerticalPanel;
	public UIScrollBar VerticalPanelScrollBar;
	public GameObject MuseumPAOGoalsListEntry;
	public GameObject NoGoalsAchievedYetLabelGO;


	protected override void  RefreshInGameBaseScreenNameAndVisibility()
	{
		base.RefreshInGameBaseScreenNameAndVisibility();

		InGameBaseScreen taggedInGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		taggedInGameBaseScreen.SetScreenName("View Personnel");
		taggedInGameBaseScreen.SetLowerRightButtonVisible(true);
	}

	protected override bool CheckForPublicFieldsValidity()
	{
		// Always returns true, so the check in Initialize never stops it.
		return true;
	}

	protected override void RefreshScreen()
	{
		base.RefreshScreen();

		PopulateGoals(SelectedPageNumber, true);
	}

	public override void Initialize()
	{
		base.Initialize();

		if (!CheckForPublicFieldsValidity())
		{
			Debug.LogError("Invalid public fields!");
			return;
		}

		InGameBaseScreen taggedInGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		taggedInGameBaseScreen.RepositionBuildingAndScreenNamesTable();

		InitializeInner();

		SelectedPageNumber = 1;

		RefreshScreen();
	}

	public void SetValues(List<string> allGoalsIDs, int selectedPageNumber)
	{
		SetAllEntriesIDs(allGoalsIDs);

		SelectedPageNumber = selectedPageNumber;
	}

	protected override void Update()
	{
		base.Update();

		// The names table is repositioned on every frame, not only during Initialize.
		InGameBaseScreen taggedInGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		taggedInGameBaseScreen.RepositionBuildingAndScreenNamesTable();

		// On the first frame only, records the time and resets the scroll view position.
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;

			VerticalPanel.ResetPosition();
		}
	}

	private void PopulateGoals(int pageNumber, bool resetScrollbar)
	{
		// The scroll bar value is read before the grid is cleared so that it can be restored at
		// the end when resetScrollbar is false.
		float verticalPanelScrollBarValue = VerticalPanelScrollBar.value;

		ClearTableOrGrid(PersonnelGrid);
		PersonnelGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();

		Player player = GamePlayerScriptRef.Player;

		// Callers use 1-based page numbers and the slicing uses 0-based indexes, so page 1 becomes
		// index 0; the page size passed is 10.
		int pageIndex = pageNumber - 1;

		List<string> subsetForPage = this.GetIDsSubsetForPage(GetEntriesIDsString(), pageIndex, 10);

		for (int i = 0; i < subsetForPage.Count; i++)
		{
			GameObject gridItem = InstantiateAndPositionGridEntry(MuseumPAOGoalsListEntry, PersonnelGrid);
			// Zero-padded to three digits (0 gives "000", 7 gives "007"), so the alphabetical
			// order of the names matches their index.
			gridItem.name = string.Format("{0:000}", i);

			MuseumPAOGoalsEntry theEntry = gridItem.GetComponent<MuseumPAOGoalsEntry>();
			theEntry.SetValues(subsetForPage[i], GameWorldScriptRef, AssetsProviderScriptRef);
			// Each entry receives its values before Initialize is called on it.
			theEntry.Initialize();

			// Lets a drag that starts on an entry scroll the shared vertical panel.
			gridItem.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
		}

		// The empty-list label is shown only when the page has no entries, which includes an empty
		// ID list.
		NoGoalsAchievedYetLabelGO.SetActive(subsetForPage.Count == 0);

		// Repositions and resets a second time, after the new rows exist, so the layout includes
		// them.
		PersonnelGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();

		if (resetScrollbar)
		{
			VerticalPanelScrollBar.value = 0.0f;
		}
		else
		{
			VerticalPanelScrollBar.value = verticalPanelScrollBarValue;
		}
	}
}
