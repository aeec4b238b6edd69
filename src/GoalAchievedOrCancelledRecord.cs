/*
 * Records a goal that was achieved or cancelled, together with its date, the program category,
 * program and mission configuration involved and the prestige granted, and round-trips it through
 * the attributes of one XML element.
 */
using System.Xml;

public class GoalAchievedOrCancelledRecord
{
	private string _ID;
	private int _yearAchieved;
	private int _periodAchieved;
	private string _pgmCtgID;
	private string _pgmID;
	private int _msnCnfgID;
	private int _prestigePointsGranted;

    public GoalAchievedOrCancelledRecord()
    {
    }

	public GoalAchievedOrCancelledRecord(string goalAchievedOrCancelledID, int yearAchieved, int periodAchieved, string pgmCtgID, string pgmID, int msnCnfgID, int prestigePointsGranted)
	{
		ID = goalAchievedOrCancelledID;
		YearAchieved = yearAchieved;
		PeriodAchieved = periodAchieved;
		PgmCtgID = pgmCtgID;
		PgmID = pgmID;
		MsnCnfgID = msnCnfgID;
		PrestigePointsGranted = prestigePointsGranted;
	}

	public string ID
	{
		get
		{
			return _ID;
		}
		set
		{
			_ID = value;
		}
	}

	public int YearAchieved
	{
		get
		{ 
			return _yearAchieved; 
		}
		set
		{
			_yearAchieved = value;
		}
	}

	public int PeriodAchieved
	{
		get
		{ 
			return _periodAchieved; 
		}
		set
		{
			_periodAchieved = value;
		}
	}
		
	public string PgmCtgID
	{
		get
		{
			return _pgmCtgID;
		}
		set
		{
			_pgmCtgID = value;
		}
	}
		
	public string PgmID
	{
		get
		{
			return _pgmID;
		}
		set
		{
			_pgmID = value;
		}
	}
		
	public int MsnCnfgID
	{
		get
		{
			return _msnCnfgID;
		}
		set
		{
			_msnCnfgID = value;
		}
	}

	public int PrestigePointsGranted
	{
		get
		{
			return _prestigePointsGranted;
		}
		set
		{
			_prestigePointsGranted = value;
		}
	}

	/// <summary>
	/// Joins the three mission identifiers with hyphens: category X, program Y and configuration 4
	/// give X-Y-4.
	/// </summary>
	public string MsnCnfgCode
	{ 
		get
		{ 
			return this.PgmCtgID + "-" + this.PgmID + "-" + this.MsnCnfgID; 
		} 
	}

    #region Save / Load

    /// <summary>
    /// The element is named GoalAchievedRecord for every record, and LoadData reads it back by
    /// attribute names only.
    /// </summary>
    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElementGoalAchievementRecord = doc.CreateElement("GoalAchievedRecord");
        xmlElementGoalAchievementRecord.SetAttribute("ID", this._ID);
        xmlElementGoalAchievementRecord.SetAttribute("YearAchieved", this._yearAchieved.ToString());
        xmlElementGoalAchievementRecord.SetAttribute("PeriodAchieved", this._periodAchieved.ToString());
        xmlElementGoalAchievementRecord.SetAttribute("PgmCtgID", this._pgmCtgID);
        xmlElementGoalAchievementRecord.SetAttribute("PgmID", this._pgmID);
        xmlElementGoalAchievementRecord.SetAttribute("MsnCnfgID", this._msnCnfgID.ToString());
        xmlElementGoalAchievementRecord.SetAttribute("PrestigePointsGranted", this._prestigePointsGranted.ToString());

        return xmlElementGoalAchievementRecord;
    }

    /// <summary>
    /// Every attribute except PrestigePointsGranted is required; a missing one makes the attribute
    /// indexer return null and the InnerText access throw.
    /// </summary>
    public void LoadData(XmlNode xmlNode)
    {
        this._ID = xmlNode.Attributes["ID"].InnerText;
        this._yearAchieved = int.Parse(xmlNode.Attributes["YearAchieved"].InnerText);
        this._periodAchieved = int.Parse(xmlNode.Attributes["PeriodAchieved"].InnerText);
        this._pgmCtgID = xmlNode.Attributes["PgmCtgID"].InnerText;
        this._pgmID = xmlNode.Attributes["PgmID"].InnerText;
        this._msnCnfgID = int.Parse(xmlNode.Attributes["MsnCnfgID"].InnerText);

        // Prestige points granted is new (appeared in multiplayer cold war).
        if ((xmlNode as XmlElement).HasAttribute("PrestigePointsGranted"))
        {
            this._prestigePointsGranted = int.Parse(xmlNode.Attributes["PrestigePointsGranted"].InnerText);
        }
    }

    #endregion

}
