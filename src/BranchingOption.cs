using System.Xml;

/// <summary>
/// One branch a checkpoint may open: &lt;BranchingOption BranchID="B2" Probability="0.5"/&gt;.
/// </summary>
public class BranchingOption
{
	public string BranchID;
	public float Probability;

	public BranchingOption()
	{
	}

	public void Load(XmlNode xmlNode)
	{
		BranchID = xmlNode.Attributes["BranchID"].InnerText;
		Probability = float.Parse(xmlNode.Attributes["Probability"].InnerText);
	}
}
