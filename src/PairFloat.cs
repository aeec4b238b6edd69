using System.Xml;

/// <summary>
/// A range of two floats read from a constants file element: &lt;X Value1="0.1" Value2="0.2"/&gt;.
/// With a suffix (the difficulty as an int) one element holds a range per difficulty:
/// &lt;X Value1_1="0.1" Value2_1="0.2" Value1_2=".." Value2_2=".." Value1_3=".." Value2_3=".."/&gt;.
/// </summary>
public class PairFloat
{
	public float Value1;
	public float Value2;

	public PairFloat()
	{
	}

	public void FillBasedOnXmlNode(XmlNode xmlNode)
	{
		Value1 = float.Parse(xmlNode.Attributes["Value1"].InnerText);
		Value2 = float.Parse(xmlNode.Attributes["Value2"].InnerText);
	}

	public void FillBasedOnXmlNode(XmlNode xmlNode, string attributeSuffix)
	{
		Value1 = float.Parse(xmlNode.Attributes["Value1_" + attributeSuffix].InnerText);
		Value2 = float.Parse(xmlNode.Attributes["Value2_" + attributeSuffix].InnerText);
	}
}
