/*
 * Runs the vehicle assembly building screen, which lists mission rows under two tabs: scheduled
 * missions that are not cancelled, and missions in progress. Setting SelectedTabType rebuilds the
 * list at once. Other refreshes either reset the scroll bar to the top or, after a camera move,
 * may keep its earlier position. Each rebuild clears the grid, creates one row per mission from
 * the prefab and calls SetValues before Initialize on each row. Every frame, Update also rewrites
 * the building name on the shared in-game base screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class VABMainOverlay : UIScreenOrOverlay
{
	/////////////////////////
	/// Enums
	/////////////////////////
	public enum TabTypeT
	{
		ScheduledMissions,
		MissionsInProgress
	}
	
	public GameObject HQPgmCtgThumbnailEntryPrefab;
	public GameObject PersonnelGrid;
	public UIScrollView VerticalPanel;
	public UIScrollBar VerticalPanelScrollBar;
	public GameObject VABMainMissionEntryPrefab;
	
	/// <summary>
	/// Starts as ScheduledMissions, the first enum value, until a tab button sets it.
	/// </summary>
	private TabTypeT _selectedTabType;
	
	/////////////////////////
	/// Properties
	/////////////////////////
	public TabTypeT SelectedTabType
	{
		set
		{
			_selectedTabType = value;
			// Changing the tab always does a full refresh, which also resets the scroll bar to the
			// top.
			RefreshScreen();
		}
	}
	
	/////////////////////////
	/// Overrides
	/////////////////////////
	public override void OnReactivatePostCameraMove(bool refreshScreenDoNotResetScrollbars)
	{
		base.OnReactivatePostCameraMove(refreshScreenDoNotResetScrollbars);
		
		// The caller decides whether the scroll position survives the refresh.
		if (refreshScreenDoNotResetScrollbars)
		{
			RefreshScreenDoNotResetScrollbars();
		}
		else
		{
			RefreshScreen();
		}
	}

	protected override void RefreshScreen()
	{
		base.RefreshScreen();
		
		RefreshScreenCommon(true);
	}
	
	protected override void RefreshScreenDoNotResetScrollbars()
	{
		base.RefreshScreenDoNotResetScrollbars();
		
		RefreshScreenCommon(false);
	}

	private void RefreshScreenCommon(bool resetScrollbar)
	{
		PopulateScheduledOrInProgressMissions(resetScrollbar);
	}
	
	protected override void RefreshInGameBaseScreenNameAndVisibility()
	{
		base.RefreshInGameBaseScreenNameAndVisibility();
		
		// Index 0 is used to fetch the base screen, which must carry an InGameBaseScreen
		// component.
		var inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		inGameBaseScreen.SetScreenName(GameWorldScriptRef.GetCommonGameWorldOrUIString("VEHICLE_ASSEMBLY_BUILDING"));
		inGameBaseScreen.SetLowerRightButtonVisible(true);
	}
	
	//////////////////////////
	// UIScreenBase Overrides
	//////////////////////////
	protected override bool CheckForPublicFieldsValidity()
	{
		return true;
	}
	
	public override void Initialize()
	{
		base.Initialize();
		
		if (!CheckForPublicFieldsValidity())
		{
			Debug.LogError("Invalid public fields!");
			return;
		}

		var inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		inGameBaseScreen.RepositionBuildingAndScreenNamesTable();
		
		RefreshScreen();
	}
	
	public void SetValues()
	{
	}
	
	/////////////////////////
	/// Event Handlers
	/////////////////////////
	protected override void Update()
	{
		base.Update();
		
		var inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
		
		inGameBaseScreen.RepositionBuildingAndScreenNamesTable();
		// The title, an empty second string and three true flags are reapplied every frame.
		inGameBaseScreen.SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("VEHICLE_ASSEMBLY_BUILDING"), string.Empty, true, true, true);
		
		// Check for first update.
		if(!_firstUpdateHasRan)
		{
			// Runs only on the first frame, which also resets the scroll view position.
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
			
			// Make sure scroll position is always reset.
			VerticalPanel.ResetPosition();
		}
		
		DisplayInformationMessages();
	}
	
	/////////////////////////////////////////////////////
	/// Scheduled or in Progress missions show / tagging
	/////////////////////////////////////////////////////
	private void PopulateScheduledOrInProgressMissions(bool resetScrollbar)
	{
		var player = GamePlayerScriptRef.Player;
		
		List<ScheduledMissionBase> missions = null;
		
		if (_selectedTabType == TabTypeT.ScheduledMissions)
		{
			missions = player.ScheduledNonCancelledMissions;
		}
		else if (_selectedTabType == TabTypeT.MissionsInProgress)
		{
			missions = player.MissionsInProgress;
		}

		// The scroll bar value is read before clearing, because clearing the grid and resetting
		// the panel change it.
		var verticalPanelScrollBarPositionBeforeClear = VerticalPanelScrollBar.value;
		
		ClearTableOrGrid(PersonnelGrid);
		PersonnelGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();
		
		var i = 0;
		
		foreach (var msn in missions)
		{
			var msnEntryGO = InstantiateAndPositionGridEntry(VABMainMissionEntryPrefab, PersonnelGrid);

			// Rows are named with a zero-padded three-digit index, so rows 0, 1 and 2 become 000,
			// 001 and 002. This makes their names sort in list order.
			msnEntryGO.name = string.Format("{0:000}", i);
			i++;
			
			var msnEntryGOScript = msnEntryGO.GetComponent<VABMainMissionEntry>();
			
			// SetValues must come before Initialize, because Initialize reads the mission that
			// SetValues stores.
			msnEntryGOScript.SetValues(msn, player);
			msnEntryGOScript.Initialize();
			
			// Lets a drag that starts on a row scroll the shared vertical panel.
			msnEntryGO.GetComponent<UIDragScrollView>().scrollView = VerticalPanel;
		}
		
		// The grid is laid out again once every row exists.
		PersonnelGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();

		if (resetScrollbar)
		{
			// A full refresh always puts the scroll bar back at the top. The other path restores
			// the value saved before clearing.
			VerticalPanelScrollBar.value = 0f;
		}
		else
		{
			VerticalPanelScrollBar.value = verticalPanelScrollBarPositionBeforeClear;			
		}
	}
	
	private void DisplayInformationMessages()
	{
		if (SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed())
		{
			return;
		}
	}
}
