/*
 * Describes one point in a campaign branch: the relative time it fires, an optional goal it
 * requires and weighted branching options, read from a script node and sampled to choose a branch
 * to open.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class Checkpoint
{
	public float RelativeTime;
	public string GoalIDRequirement;
	public List<BranchingOption> BranchingOptions = new List<BranchingOption>();
	
	public Checkpoint()
	{

	}

	public void Load(XmlNode xmlNode)
	{
		XmlElement xmlElement = xmlNode as XmlElement;
		// float.Parse uses the invariant culture, so the script must use a dot as the decimal
		// separator.
		this.RelativeTime = float.Parse (xmlNode.Attributes ["RelativeTime"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
		// An absent attribute becomes an empty string, not null.
		this.GoalIDRequirement = xmlElement.HasAttribute ("GoalIDRequirement") ? xmlNode.Attributes ["GoalIDRequirement"].InnerText : string.Empty;

		XmlNodeList xmlNodeListBranchingOptions = xmlNode.SelectNodes("BranchingOptions/BranchingOption");
		LoadCheckpointBranchingOptions (xmlNodeListBranchingOptions, BranchingOptions);
	}

	void LoadCheckpointBranchingOptions(XmlNodeList xmlNodes, List<BranchingOption> branchingOptions)
	{
		foreach (XmlNode xmlNode in xmlNodes)
		{
			BranchingOption branchingOption = new BranchingOption();
			branchingOption.Load(xmlNode);
			branchingOptions.Add(branchingOption);
		}
	}

	/// <summary>
	/// Picks the first option whose running probability sum is strictly greater than the draw: with
	/// 0.25 and 0.75 and r = 0.25, the first sum of 0.25 is not enough, so the second option is
	/// chosen. Returns an empty string when no sum exceeds the draw, including when there are no
	/// options.
	/// </summary>
	public string RetrieveBranchIDToOpen(SPMRandom random)
	{
		string branchIDToOpen = string.Empty;
		float r = random.RandomNext();
		double probSum = 0.0;
		for (int i = 0; i < BranchingOptions.Count; ++i)
		{
			probSum+= BranchingOptions[i].Probability; 
			if (r < probSum)
			{
				branchIDToOpen = BranchingOptions[i].BranchID;
				break;
			}
		}

		return branchIDToOpen;
	}
}
