using System;
using System.Xml;

/// <summary>
/// Base of the campaign objective conditions (the CampaignOF* classes). A field is saved as
/// &lt;CampaignObjectiveField Type="CampaignOFAgencyFunds" MinTargetFunds="100"/&gt;: Type names the
/// class and the other attributes are the class's own.
/// </summary>
public abstract class CampaignObjectiveField
{
	public abstract bool HasBeenAccomplished(Player player, GameWorld gameWorld);

	public abstract string ToString(GameWorld gameWorld);

	public virtual XmlElement SaveData(XmlDocument doc)
	{
		XmlElement campaignObjectiveFieldElement = doc.CreateElement("CampaignObjectiveField");
		campaignObjectiveFieldElement.SetAttribute("Type", GetType().Name);
		return campaignObjectiveFieldElement;
	}

	public abstract void LoadData(XmlNode xmlNode);

	/// <summary>
	/// Creates the field of the class named by the node's Type attribute and loads it.
	/// </summary>
	public static CampaignObjectiveField CreateAndLoadData(XmlNode xmlNode)
	{
		CampaignObjectiveField campaignObjectiveField = (CampaignObjectiveField)Activator.CreateInstance(Type.GetType(xmlNode.Attributes["Type"].InnerText));
		campaignObjectiveField.LoadData(xmlNode);
		return campaignObjectiveField;
	}
}
