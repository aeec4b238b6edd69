/*
 * Reads, from one script node, the goal ID that triggers a speed-up and the lowest and highest
 * speed-up factors.
 */
using UnityEngine;
using System.Xml;

public class SpeedUpTrigger 
{
	public string GoalAcomplishedID;
	public float SpeedUpMinFactor;
	public float SpeedUpMaxFactor;

	public SpeedUpTrigger()
	{
	}

	public void Load(XmlNode xmlNode)
	{
		GoalAcomplishedID = xmlNode.Attributes ["GoalAccomplishedID"].InnerText;
		SpeedUpMinFactor = float.Parse (xmlNode.Attributes ["SpeedUpMinFactor"].InnerText);
		// When SpeedUpMaxFactor is absent the maximum falls back to the minimum, so both factors
		// are equal.
		XmlAttribute speedUpMaxFactorAttribute = xmlNode.Attributes ["SpeedUpMaxFactor"];
		SpeedUpMaxFactor = float.Parse ((speedUpMaxFactorAttribute ?? xmlNode.Attributes ["SpeedUpMinFactor"]).InnerText);
	}
}
