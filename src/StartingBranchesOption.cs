using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One option of a starting branches group: the branches that start together when it is chosen.
/// &lt;StartingBranchOption Probability="0.5"&gt;&lt;StartingBranchID&gt;B1&lt;/StartingBranchID&gt;...&lt;/StartingBranchOption&gt;
/// </summary>
public class StartingBranchesOption
{
	public float Probability;
	public List<string> StartingBranchesIDs = new List<string>();

	public StartingBranchesOption()
	{
	}

	public void Load(XmlNode xmlNode)
	{
		Probability = float.Parse(xmlNode.Attributes["Probability"].InnerText);
		foreach (XmlNode startingBranchIDNode in xmlNode.SelectNodes("StartingBranchID"))
		{
			StartingBranchesIDs.Add(startingBranchIDNode.InnerText);
		}
	}
}
