/*
 * Fills one row of the goal comparison grid: the goal name, the goal's icon in every texture slot,
 * and achievement state for the player (slot 1) and the opponent (slot 2). An achieved goal shows
 * a fully opaque icon and a label with the year and period. A goal not achieved shows a
 * half-transparent grey icon. The GoalsTextures and GoalsLabels arrays need at least three
 * entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoalsListComparisonOverlayEntry : WidgetEventReceiver
{
	public UITexture[] GoalsTextures;
	public UILabel[] GoalsLabels;

	public void SetValues(string goalID, string goalName, Player player,
		List<string> genericGoalsIDsAchievedByPlayer, List<GoalAchievedInfo> genericGoalsAchievedByTheOtherPlayer,
		UIScrollView requirementsGridPanel)
	{
		GoalsLabels[0].text = goalName;

		for (int i = 0; i < GoalsTextures.Length; ++i)
		{
			// The index is copied to a local so that each asynchronous callback writes its own
			// slot, not the final value of the loop counter.
			int textureIndex = i;
			AssetsProviderScriptRef.GetGoalTexture(goalID,
			                                          delegate(UnityEngine.Object value)
			                                          {
			                                          	GoalsTextures[textureIndex].mainTexture = (Texture)value;
			                                          });
		}
		
		if (genericGoalsIDsAchievedByPlayer.Contains(goalID))
		{
			GoalsTextures[1].color = new Color(1f, 1f, 1f, 1f);

			int year, period, opposingSpaceAgency;
			string opposingPlayerName;
			// The opposing agency and player name are read here but not shown in the row.
			player.GetGoalAchievedOrCancelledInformation(goalID, 
			     	out year, out period, out opposingSpaceAgency, out opposingPlayerName);

			// The label reads as the year, then ".Q", then the period number.
			GoalsLabels[1].text = GameWorldScriptRef.GetCommonGameWorldOrUIString("ACHIEVED_ON") + " " +
				year + ".Q" + period;
		}
		else
		{
			GoalsTextures[1].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			GoalsLabels[1].text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NOT_ACHIEVED");
		}

		GoalAchievedInfo goalFound = genericGoalsAchievedByTheOtherPlayer.Find(o => o.GoalID.Equals(goalID));
		if (goalFound != null)
		{
			GoalsTextures[2].color = new Color(1f, 1f, 1f, 1f);
			GoalsLabels[2].text = GameWorldScriptRef.GetCommonGameWorldOrUIString("ACHIEVED_ON") + " " +
				goalFound.YearAchieved + ".Q" + goalFound.PeriodAchieved;
		}
		else
		{
			GoalsTextures[2].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			GoalsLabels[2].text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NOT_ACHIEVED");
		}
		
		// Lets a drag that starts on this row scroll the overlay's panel.
		GetComponent<UIDragScrollView>().scrollView = requirementsGridPanel;
	}
}
