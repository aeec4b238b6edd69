/*
 * Fills one list row for a single goal ID with the goal's name, the year and quarter it was
 * achieved, and the prestige it granted. When the goal's conditions string names a mission
 * configuration, the row also shows that configuration's name and texture. Both textures are
 * assigned inside callbacks passed to AssetsProvider rather than taken from a return value.
 */
using UnityEngine;

public class MuseumPAOGoalsEntry : UIScreenOrOverlay
{
	public UILabel NameValueLabel;
	public UILabel AchievedDateValueLabel;
	public UILabel PrestigeGrantedValueLabel;
	public UILabel MissionConfigurationNameValueLabel;
	public UITexture MissionTexture;
	public UITexture GoalTexture;

	public void SetValues(string goalID, GameWorld gameWorld, AssetsProvider assetsProvider)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;

		NameValueLabel.text = gameWorld.GoalsManagerRef.GetGoalName(goalID);

		int yearAchieved;
		int seasonAchieved;
		int prestigeGranted;
		string conditionsString;
		player.GetGoalAchievedOrCancelledInformation(goalID, out yearAchieved, out seasonAchieved, out prestigeGranted, out conditionsString);

		// Joins year, a dot, the letter Q and the season, so year 7 with season 3 becomes "7.Q3".
		AchievedDateValueLabel.text = yearAchieved.ToString() + "." + "Q" + seasonAchieved.ToString();
		PrestigeGrantedValueLabel.text = prestigeGranted.ToString();

		// The conditions string is read as dash-separated parts. The first two identify the
		// program, and the third is parsed as an int for the texture lookup, so a non-numeric
		// third part makes int.Parse throw.
		string[] splittedName = conditionsString.Split('-');
		if (splittedName.Length >= 3)
		{
			string programName = gameWorld.ProgramsManagerRef.GetProgramName(splittedName[0], splittedName[1]);
			string missionConfigurationName = gameWorld.MissionsConfigurationsManagerRef.GetMissionConfigurationName(conditionsString);
			MissionConfigurationNameValueLabel.text = programName + "-" + missionConfigurationName;

			assetsProvider.GetMissionConfigurationTexture(splittedName[0], splittedName[1], int.Parse(splittedName[2]), delegate(Object obj)
			{
				MissionTexture.mainTexture = (Texture)obj;
			});
		}
		else
		{
			// With fewer than three parts, only the label is cleared and the mission texture is
			// left as it was.
			MissionConfigurationNameValueLabel.text = string.Empty;
		}

		assetsProvider.GetGoalTexture(goalID, delegate(Object obj)
		{
			GoalTexture.mainTexture = (Texture)obj;
		});
	}
}
