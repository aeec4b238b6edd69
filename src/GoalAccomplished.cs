/*
 * Stores one goal ID with the year and season it was reached, and converts it to and from the
 * attributes of a GoalAccomplished XML element. SaveData writes the attributes that LoadData
 * reads.
 */
using System.Xml;

/// <summary>
/// A goal reached by a campaign RTTM participant and the season it was reached in.
/// </summary>
public class GoalAccomplished
{
	public string GoalID;
	public int Year;
	public int Season;

	public GoalAccomplished()
	{
	}

	public GoalAccomplished(string goalID, int year, int season)
	{
		GoalID = goalID;
		Year = year;
		Season = season;
	}

	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement goalAccomplishedElement = doc.CreateElement("GoalAccomplished");
		goalAccomplishedElement.SetAttribute("GoalID", GoalID);
		goalAccomplishedElement.SetAttribute("Year", Year.ToString());
		goalAccomplishedElement.SetAttribute("Season", Season.ToString());
		return goalAccomplishedElement;
	}

	/// <summary>
	/// A missing attribute makes the InnerText read throw. A Year or Season that is not an integer
	/// makes int.Parse throw.
	/// </summary>
	public void LoadData(XmlNode xmlNode)
	{
		GoalID = xmlNode.Attributes["GoalID"].InnerText;
		Year = int.Parse(xmlNode.Attributes["Year"].InnerText);
		Season = int.Parse(xmlNode.Attributes["Season"].InnerText);
	}
}
