/*
 * Pairs a goal ID with the year and period it was achieved; the constructor sets all three fields.
 */
using UnityEngine;

public class GoalAchievedInfo
{
	public string GoalID;
	public int YearAchieved;
	public int PeriodAchieved;
	
	public GoalAchievedInfo(string goalID, int yearAchieved, int periodAchieved)
	{
		GoalID = goalID;
		YearAchieved = yearAchieved;
		PeriodAchieved = periodAchieved;
	}
}
