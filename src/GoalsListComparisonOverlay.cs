/*
 * Shows every generic goal in a scrolling grid, with one row per goal comparing the player's
 * achievement with the opponent's. Initialize localises the button, names columns 1 and 2 after
 * both sides according to the game mode, and then builds the rows. The scroll view is reset once
 * after the grid is built and again on the first Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoalsListComparisonOverlay : UIScreenOrOverlay
{
	public UILabel TitleLabel;
	public UILabel[] ColumnNamesLabels;
	public UILabel DoneButtonLabel;
	public GameObject GoalsListGrid;
	public UIScrollView VerticalPanel;
	public GameObject GoalsListComparisonOverlayEntryPrefab;

	/// <summary>
	/// Overrides the base check so that Initialize always goes on to build the rows.
	/// </summary>
	protected override bool CheckForPublicFieldsValidity()
	{
		return true;
	}

	public void SetValues(string title)
	{
		TitleLabel.text = title;
	}

	public override void Initialize()
	{
		base.Initialize();

		if (!CheckForPublicFieldsValidity())
		{
			Debug.LogError("Invalid public fields!");
			return;
		}

		DoneButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("DONE");

		Player player = GamePlayerScriptRef.Player;

		if (GameModeT.IsMultiplayerGameMode(GameWorldScriptRef.GameMode))
		{
			// Multiplayer columns use the login names of both players. Campaign columns use
			// localised PLAYER and CPU labels with the opposing agency. In other modes the column
			// labels are not changed.
			ColumnNamesLabels[1].text = GameWorldScriptRef.PBEMLoginName + " (" + player.SpaceAgency + ")";
			ColumnNamesLabels[2].text = GameWorldScriptRef.OpposingPlayerPBEMLoginName + " (" + GameWorldScriptRef.OpposingPlayerSpaceAgency + ")";
		}
		else if (GameModeT.IsCampaignRTTMGameMode(GameWorldScriptRef.GameMode))
		{
			ColumnNamesLabels[1].text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PLAYER") + " (" + player.SpaceAgency + ")";
			ColumnNamesLabels[2].text = GameWorldScriptRef.GetCommonGameWorldOrUIString("CPU") + " (" + SpaceAgency.GetOpposingSpaceAgency(player.SpaceAgency) + ")";
		}

		// Fetched once and shared by all rows, rather than queried per goal.
		List<GoalAchievedInfo> allGenericGoalsAchievedInfo = GameWorldScriptRef.GetAllGenericGoalsAchievedInfoByOpposingFaction();
		
		GoalsListGrid.GetComponent<UIGrid>().Reposition();

		List<string> genericGoalsIDs = GameWorldScriptRef.GoalsManagerRef.GetAllGenericGoalsIDs();
		for (int goalNdx = 0; goalNdx < genericGoalsIDs.Count; ++goalNdx)
		{
			GameObject entry = InstantiateAndPositionGridEntry(GoalsListComparisonOverlayEntryPrefab, GoalsListGrid);
			GoalsListComparisonOverlayEntry goalsListComparisonOverlayEntry = entry.GetComponent<GoalsListComparisonOverlayEntry>();
			goalsListComparisonOverlayEntry.Initialize();
			goalsListComparisonOverlayEntry.SetValues(genericGoalsIDs[goalNdx], GameWorldScriptRef.GoalsManagerRef.GetGoalName(genericGoalsIDs[goalNdx]),
			                                          player, player.GetAllGenericGoalsAchievedOrCancelledIDs(), allGenericGoalsAchievedInfo, VerticalPanel);
		}
				
		// Repositioned after all rows are added so the grid lays them out, then the scroll view is
		// snapped back to its start.
		GoalsListGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();
	}

	protected override void Update()
	{
		base.Update();
		
		// Repeats the scroll reset on the first frame after Initialize, once the new rows exist in
		// the scene.
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
			VerticalPanel.ResetPosition();
		}
	}
}
