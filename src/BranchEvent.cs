using System;
using System.Xml;

/// <summary>
/// Something a campaign branch does once it has run for RelativeTime of its duration (0 = start,
/// 1 = end). For example:
/// &lt;BranchEvent Type="MissionEndedSuccessfully" Value="00-00-0" RelativeTime="0.5"/&gt; (Value is a
/// mission configuration code "ctg-pgm-cfg"), or
/// &lt;BranchEvent Type="OpenParallelBranch" Value="B3/B4" RelativeTime="1" Probability="0.25"/&gt;
/// (Value is a branch ID, or several separated by "/" of which one is picked).
/// Probability is optional (default 1) and only used for OpenParallelBranch.
/// </summary>
public class BranchEvent
{
	public BranchEventType Type;
	public string Value;
	public float RelativeTime;
	public float Probability = 1.0f;
	public string BranchIDItBelongsTo;

	public BranchEvent()
	{
	}

	public void Load(XmlNode xmlNode, string branchIDItBelongsTo)
	{
		XmlElement xmlElement = xmlNode as XmlElement;
		Type = (BranchEventType)Enum.Parse(typeof(BranchEventType), xmlNode.Attributes["Type"].InnerText);
		Value = xmlNode.Attributes["Value"].InnerText;
		RelativeTime = float.Parse(xmlNode.Attributes["RelativeTime"].InnerText);
		if (xmlElement.HasAttribute("Probability"))
		{
			Probability = float.Parse(xmlNode.Attributes["Probability"].InnerText);
		}
		BranchIDItBelongsTo = branchIDItBelongsTo;
	}

	/// <summary>
	/// Picks one of the "/"-separated branch IDs, each with the same chance.
	/// </summary>
	public static string ComputeChosenParallelBranchOption(SPMRandom random, string parallelBranchesIDs)
	{
		string[] branchesIDs = parallelBranchesIDs.Split('/');
		return branchesIDs[random.RandomNext(0, branchesIDs.Length)];
	}
}
