/*
 * One weighted option of a starting group: its probability and the IDs of the branches it starts,
 * read from a script node.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class StartingBranchOption
{
	public float Probability;
	public List<string> StartingBranchesIDs = new List<string>();
	
	public StartingBranchOption()
	{
	}
	
	/// <summary>
	/// Appends IDs in document order without clearing, so loading twice into one object duplicates
	/// them.
	/// </summary>
	public void Load(XmlNode startingBranchesOption)
	{
		Probability = float.Parse (startingBranchesOption.Attributes["Probability"].InnerText);
		
		XmlNodeList xmlNodes = startingBranchesOption.SelectNodes("StartingBranchID");
		
		foreach(XmlNode xmlNode in xmlNodes)
		{
			StartingBranchesIDs.Add (xmlNode.InnerText);
		}
	}
}
