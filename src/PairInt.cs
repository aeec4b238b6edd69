using System.Xml;

/// <summary>
/// A range of two ints read from a constants file element such as
/// &lt;AgeRange Value1="25" Value2="40"/&gt;.
/// </summary>
public class PairInt
{
	public int Value1;
	public int Value2;

	public PairInt()
	{
	}

	public void FillBasedOnXmlNode(XmlNode xmlNode)
	{
		Value1 = int.Parse(xmlNode.Attributes["Value1"].InnerText);
		Value2 = int.Parse(xmlNode.Attributes["Value2"].InnerText);
	}

	/// <summary>
	/// Element k of the array is filled from node k; the array must hold at least as many entries
	/// as the list has nodes.
	/// </summary>
	public static void FillPairIntArray(XmlNodeList xmlNodeList, PairInt[] pairIntArray)
	{
		for (int i = 0; i < xmlNodeList.Count; i++)
		{
			pairIntArray[i] = new PairInt();
			pairIntArray[i].FillBasedOnXmlNode(xmlNodeList[i]);
		}
	}
}
