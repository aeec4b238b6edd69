using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A group of starting options of a campaign; one option of each group is chosen at the start, and
/// the probabilities of a group's options sum to 1.
/// </summary>
public class StartingBranchesOptionsGroup
{
	public List<StartingBranchOption> StartingBranchesOptions = new List<StartingBranchOption>();

	public StartingBranchesOptionsGroup()
	{
	}

	public void Load(XmlNode xmlNode)
	{
		foreach (XmlNode startingBranchOptionNode in xmlNode.SelectNodes("StartingBranchOption"))
		{
			StartingBranchOption startingBranchOption = new StartingBranchOption();
			startingBranchOption.Load(startingBranchOptionNode);
			StartingBranchesOptions.Add(startingBranchOption);
		}
	}
}
