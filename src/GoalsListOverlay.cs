/*
 * Lists a given set of goals in a scrolling grid, dimming those named in a second list. SetValues
 * must run before Initialize, because Initialize builds one row per stored goal ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoalsListOverlay : UIScreenOrOverlay
{
	public UILabel TitleLabel;
	public GameObject GoalsListGrid;
	public UIScrollView VerticalPanel;
	public GameObject MissingReqEntryGoalPrefab;

	private List<string> _allGoalsIDs;
	private List<string> _dehighLightedGoalsIDs;

	protected override bool CheckForPublicFieldsValidity()
	{
		// Overrides the base check so that Initialize always builds the list.
		return true;
	}

	public void SetValues(string title, List<string> allGoalsIDs, List<string> dehighLightedGoalsIDs)
	{
		TitleLabel.text = title;
		_allGoalsIDs = allGoalsIDs;
		_dehighLightedGoalsIDs = dehighLightedGoalsIDs;
	}

	public override void Initialize()
	{
		base.Initialize();

		if (!CheckForPublicFieldsValidity())
		{
			Debug.LogError("Invalid public fields!");
			return;
		}

		GoalsListGrid.GetComponent<UIGrid>().Reposition();

		for (int i = 0; i < _allGoalsIDs.Count; ++i)
		{
			GameObject entry = InstantiateAndPositionGridEntry(MissingReqEntryGoalPrefab, GoalsListGrid);
			// A null dim list means that no goal is dimmed.
			bool dehighLighted = _dehighLightedGoalsIDs != null && _dehighLightedGoalsIDs.Contains(_allGoalsIDs[i]);
			HQMissingReqsEntryGoal hqMissingReqsEntryGoal = entry.GetComponent<HQMissingReqsEntryGoal>();
			hqMissingReqsEntryGoal.Initialize();
			hqMissingReqsEntryGoal.SetValues(_allGoalsIDs[i], GameWorldScriptRef.GoalsManagerRef.GetGoalName(_allGoalsIDs[i]), VerticalPanel, dehighLighted);
		}

		GoalsListGrid.GetComponent<UIGrid>().Reposition();
		VerticalPanel.ResetPosition();
	}

	protected override void Update()
	{
		base.Update();
		
		// Resets the scroll position again on the first frame after the rows are created.
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
			VerticalPanel.ResetPosition();
		}
	}
}
