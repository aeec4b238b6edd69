/*
 * Records which space agency achieved a goal and when, and saves it to and loads it from the
 * attributes of a GoalAchievementInfo element.
 */
using System.Xml;

public class GoalAchievementInfo
{
	public string GoalID;
	public int YearAchieved;
	public int PeriodAchieved;
	/// <summary>
	/// Stays SpaceAgencyUndefined until a constructor or LoadData sets it.
	/// </summary>
	public SpaceAgencyT SpaceAgencyThatAchievedGoal = SpaceAgencyT.SpaceAgencyUndefined;

    public GoalAchievementInfo()
    {
    }

	/// <summary>
	/// The seasonAchieved argument is stored as PeriodAchieved.
	/// </summary>
	public GoalAchievementInfo(string goalID, int yearAchieved, int seasonAchieved, SpaceAgencyT spaceAgencyThatAchievedGoal)
	{
		GoalID = goalID;
		YearAchieved = yearAchieved;
		PeriodAchieved = seasonAchieved;
		SpaceAgencyThatAchievedGoal = spaceAgencyThatAchievedGoal;
    }

    #region Save / Load

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElementGoalAchievementInfo = doc.CreateElement("GoalAchievementInfo");
        xmlElementGoalAchievementInfo.SetAttribute("GoalID", GoalID.ToString());
		xmlElementGoalAchievementInfo.SetAttribute("YearAchieved", YearAchieved.ToString());
		xmlElementGoalAchievementInfo.SetAttribute("PeriodAchieved", PeriodAchieved.ToString());
        // Written as the enum name, which Enum.Parse in LoadData turns back into the value.
        xmlElementGoalAchievementInfo.SetAttribute("SpaceAgencyThatAchievedGoal", SpaceAgencyThatAchievedGoal.ToString());

        return xmlElementGoalAchievementInfo;
    }

    public void LoadData(XmlNode xmlNodeGoalAchievementInfo)
    {
        GoalID = xmlNodeGoalAchievementInfo.Attributes["GoalID"].InnerText;
		YearAchieved = int.Parse(xmlNodeGoalAchievementInfo.Attributes["YearAchieved"].InnerText);
		// A SeasonAchieved attribute wins over PeriodAchieved when both are present; SaveData
		// writes only PeriodAchieved, so saving again moves old data to the current name.
		if ((xmlNodeGoalAchievementInfo as XmlElement).HasAttribute("SeasonAchieved")) // retro-compatibility
		{
			PeriodAchieved = int.Parse(xmlNodeGoalAchievementInfo.Attributes["SeasonAchieved"].InnerText);
		}
		else
		{
			PeriodAchieved = int.Parse(xmlNodeGoalAchievementInfo.Attributes["PeriodAchieved"].InnerText);
		}

        SpaceAgencyThatAchievedGoal = (SpaceAgencyT)System.Enum.Parse(typeof(SpaceAgencyT), xmlNodeGoalAchievementInfo.Attributes["SpaceAgencyThatAchievedGoal"].InnerText);
    }

    #endregion
}
