using System.Xml;

/// <summary>
/// A GSA campaign objective: a condition (its CampaignObjectiveField) to meet by the end of
/// DeadlinePeriod of DeadlineYear. Short-term objectives grant or deduct prestige points when
/// processed; long-term ones carry int.MinValue there. GSACampaignObjectives.xml defines them as
/// &lt;CampaignObjective Name="Funds" DeadlineYear="1958" DeadlinePeriod="4" CanBeCheckedBeforeDeadlineDate="true"
///     PrestigePointsGrantedOnCompletion="10" PrestigePointsDeductedOnFailure="5"&gt;
///   &lt;CampaignObjectiveField Type="CampaignOFAgencyFunds" MinTargetFunds="100"/&gt;
/// &lt;/CampaignObjective&gt;
/// and a save adds HasBeenAccomplished and HasBeenProcessed.
/// </summary>
public class CampaignObjective
{
	public string Name;
	public int DeadlineYear;
	public int DeadlinePeriod;
	public bool CanBeCheckedBeforeDeadlineDate;
	public int PrestigePointsGrantedOnCompletion;
	public int PrestigePointsDeductedOnFailure;
	public CampaignObjectiveField CampaignObjectiveField;
	public bool HasBeenAccomplished;
	public bool HasBeenProcessed;

	public CampaignObjective()
	{
	}

	public CampaignObjective(string name, int deadlineYear, int deadlinePeriod, bool canBeCheckedBeforeDeadlineDate,
	                         int prestigePointsGrantedOnCompletion, int prestigePointsDeductedOnFailure, CampaignObjectiveField campaignObjectiveField)
	{
		Name = name;
		DeadlineYear = deadlineYear;
		DeadlinePeriod = deadlinePeriod;
		CanBeCheckedBeforeDeadlineDate = canBeCheckedBeforeDeadlineDate;
		PrestigePointsGrantedOnCompletion = prestigePointsGrantedOnCompletion;
		PrestigePointsDeductedOnFailure = prestigePointsDeductedOnFailure;
		CampaignObjectiveField = campaignObjectiveField;
	}

	public void LoadDefinition(XmlNode xmlNode)
	{
		LoadData(xmlNode, true);
	}

	/// <summary>
	/// A definition has no HasBeenAccomplished and HasBeenProcessed; they start false.
	/// </summary>
	public void LoadData(XmlNode xmlNode, bool isDefinition)
	{
		Name = xmlNode.Attributes["Name"].InnerText;
		DeadlineYear = int.Parse(xmlNode.Attributes["DeadlineYear"].InnerText);
		DeadlinePeriod = int.Parse(xmlNode.Attributes["DeadlinePeriod"].InnerText);
		CanBeCheckedBeforeDeadlineDate = bool.Parse(xmlNode.Attributes["CanBeCheckedBeforeDeadlineDate"].InnerText);
		PrestigePointsGrantedOnCompletion = int.Parse(xmlNode.Attributes["PrestigePointsGrantedOnCompletion"].InnerText);
		PrestigePointsDeductedOnFailure = int.Parse(xmlNode.Attributes["PrestigePointsDeductedOnFailure"].InnerText);
		if (!isDefinition)
		{
			HasBeenAccomplished = bool.Parse(xmlNode.Attributes["HasBeenAccomplished"].InnerText);
			HasBeenProcessed = bool.Parse(xmlNode.Attributes["HasBeenProcessed"].InnerText);
		}
		CampaignObjectiveField = CampaignObjectiveField.CreateAndLoadData(xmlNode.SelectSingleNode("CampaignObjectiveField"));
	}

	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement campaignObjectiveElement = doc.CreateElement("CampaignObjective");
		campaignObjectiveElement.SetAttribute("Name", Name);
		campaignObjectiveElement.SetAttribute("DeadlineYear", DeadlineYear.ToString());
		campaignObjectiveElement.SetAttribute("DeadlinePeriod", DeadlinePeriod.ToString());
		campaignObjectiveElement.SetAttribute("CanBeCheckedBeforeDeadlineDate", CanBeCheckedBeforeDeadlineDate.ToString());
		campaignObjectiveElement.SetAttribute("PrestigePointsGrantedOnCompletion", PrestigePointsGrantedOnCompletion.ToString());
		campaignObjectiveElement.SetAttribute("PrestigePointsDeductedOnFailure", PrestigePointsDeductedOnFailure.ToString());
		campaignObjectiveElement.SetAttribute("HasBeenAccomplished", HasBeenAccomplished.ToString());
		campaignObjectiveElement.SetAttribute("HasBeenProcessed", HasBeenProcessed.ToString());
		campaignObjectiveElement.AppendChild(CampaignObjectiveField.SaveData(doc));
		return campaignObjectiveElement;
	}

	/// <summary>
	/// The condition, its deadline and, for short-term objectives, the prestige at stake.
	/// </summary>
	public string ToString(GameWorld gameWorld)
	{
		string description = CampaignObjectiveField.ToString(gameWorld) + " Deadline: season " + DeadlinePeriod + " of " + DeadlineYear + ".";
		if (PrestigePointsGrantedOnCompletion != int.MinValue)
		{
			description += " Prestige points: +" + PrestigePointsGrantedOnCompletion + " / -" + PrestigePointsDeductedOnFailure + ".";
		}

		return description;
	}
}
