using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Defines a mission as it was scheduled, that is, as the player decided before launching it.
/// </summary>
public class ScheduledMissionBase
{
    //The simulation ID - Database reference
    private int _ID;
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    //program category group ID - Configuration reference
    private ProgramCategoryGroupIDT _programCategoryGroupID;
    public ProgramCategoryGroupIDT ProgramCategoryGroupID
	{
		get { return _programCategoryGroupID; }
 		set { _programCategoryGroupID = value; }
	}
    //Program category ID - Configuration reference
    private string _pgmCtgID;
    public string PgmCtgID
    {
        get { return _pgmCtgID; }
        set { _pgmCtgID = value; }
    }
    //Program ID - Configuration reference
    private string _pgmID;
    public string PgmID
    {
        get { return _pgmID; }
        set { _pgmID = value; }
    }
    //Mission configuration ID - Configuration reference
    private int _msnCnfgID;
    public int MsnCnfgID
    {
        get { return _msnCnfgID; }
        set { _msnCnfgID = value; }
    }
    /// <summary>
    /// The current season of the mission
    /// </summary>
    private int _currSeason;
    public int CurrSeason
    {
        get { return _currSeason; }
        set { _currSeason = value; }
    }

    //Returns the unique id for this scheduled mission
    public string MsnCodeID
    {
        get { return PgmCtgID + "-" + PgmID + "-" + MsnCnfgID.ToString() + "-" + CurrSeason.ToString(); }
    }

    /// <summary>
    /// The total seasons that this mission requires
    /// </summary>
    private int _totalSeasons;
    public int TotalSeasons
    {
        get { return _totalSeasons; }
        set { _totalSeasons = value; }
    }

    /// <summary>
    /// Flag that indicates if the mission has run the current season
    /// </summary>
    private bool _currentSeasonHasBeenExecuted;
    public bool CurrentSeasonHasBeenExecuted
    {
        get { return _currentSeasonHasBeenExecuted; }
        set { _currentSeasonHasBeenExecuted = value; }
    }

    /// <summary>
    /// The rockets that the player has selected to execute the mission
    /// </summary>
    private List<string> _assignedRocketsIDs = new List<string>();
    public List<string> AssignedRocketsIDs
    {
        get { return _assignedRocketsIDs; }
    }

    /// <summary>
    /// The flight controllers that were assigned to the mission.
    /// An entry might be null, if the slot has not been filled in
    /// </summary>
    private List<MissionPersonnelAssignmentSlot> _assignedFlightControllers = new List<MissionPersonnelAssignmentSlot>();
    public List<MissionPersonnelAssignmentSlot> AssignedFlightControllers
    {
        get { return _assignedFlightControllers; }
    }
    /// <summary>
    /// Fills every slot with null, discarding any existing assignment; the slot count becomes the
    /// list count used by the save and by AreAllFlightControllersAssigned.
    /// </summary>
    public void SetNumFlightControllers(int num)
    {
        _assignedFlightControllers.Clear();
        for (int f = 0; f < num; f++)
        {
            _assignedFlightControllers.Add(null);
        }
    }

    /// <summary>
    /// The flight crew that were assigned to the mission.
    /// An entry might be null, if the slot has not been filled in
    /// </summary>
    private List<MissionPersonnelAssignmentSlot> _assignedFlightCrew = new List<MissionPersonnelAssignmentSlot>();
    public List<MissionPersonnelAssignmentSlot> AssignedFlightCrew
    {
        get { return _assignedFlightCrew; }
    }
    public void SetNumFlightCrew(int num)
    {
        _assignedFlightCrew.Clear();
        for (int f = 0; f < num; f++)
        {
            _assignedFlightCrew.Add(null);
        }
    }

    /// <summary>
    /// Constructor. Copy
    /// </summary>
    /// <param name="scheduledMissionBase"></param>
    public ScheduledMissionBase(ScheduledMissionBase scheduledMissionBase)
    {
        _ID = scheduledMissionBase._ID;
        _programCategoryGroupID = scheduledMissionBase._programCategoryGroupID;
        _pgmCtgID = scheduledMissionBase._pgmCtgID;
        _pgmID = scheduledMissionBase._pgmID;
        _msnCnfgID = scheduledMissionBase._msnCnfgID;
        _currSeason = scheduledMissionBase._currSeason;
        _totalSeasons = scheduledMissionBase._totalSeasons;
        _currentSeasonHasBeenExecuted = scheduledMissionBase._currentSeasonHasBeenExecuted;

        _assignedRocketsIDs.AddRange(scheduledMissionBase._assignedRocketsIDs);
        _assignedFlightControllers.AddRange(scheduledMissionBase._assignedFlightControllers);
        _assignedFlightCrew.AddRange(scheduledMissionBase._assignedFlightCrew);
    }

    //Constructor to use on SaveLoadManager
    public ScheduledMissionBase()
    {

    }

    /// <summary>
    /// Saves this object
    /// </summary>
    /// <param name="doc">XML document used to create the element</param>
    public virtual XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElement = doc.CreateElement("ScheduledMission");

        xmlElement.SetAttribute("ID", _ID.ToString());
        xmlElement.SetAttribute("ProgramCategoryGroupID", _programCategoryGroupID.ToString());
        xmlElement.SetAttribute("PgmCtgID", _pgmCtgID);
        xmlElement.SetAttribute("PgmID", _pgmID);
        xmlElement.SetAttribute("MsnCnfgID", _msnCnfgID.ToString());
        xmlElement.SetAttribute("CurrSeason", _currSeason.ToString());
        xmlElement.SetAttribute("TotalSeasons", _totalSeasons.ToString());
        xmlElement.SetAttribute("CurrentSeasonHasBeenExecuted", _currentSeasonHasBeenExecuted.ToString());

        // Rockets go in as numbered attributes starting at 1 (AssignedRocket1, AssignedRocket2,
        // ...) with the count stored beside them; LoadData reads them back by that count.
        XmlNode nodeAssignedRocketsIDs = xmlElement.AppendChild(doc.CreateElement("AssignedRocketsIDs"));
        XmlElement xmlElementAssignedRocketsIDs = nodeAssignedRocketsIDs as XmlElement;
        xmlElementAssignedRocketsIDs.SetAttribute("NumAssignedRockets", _assignedRocketsIDs.Count.ToString());
        for (int i = 1; i <= _assignedRocketsIDs.Count; i++)
        {
            xmlElementAssignedRocketsIDs.SetAttribute("AssignedRocket" + i.ToString(), _assignedRocketsIDs[i - 1]);
        }

        // Counts are saved separately because null slots write no element; LoadData uses them to
        // restore the empty slots.
        xmlElement.SetAttribute("NumFlightControllers", _assignedFlightControllers.Count.ToString());
        xmlElement.SetAttribute("NumFlightCrew", _assignedFlightCrew.Count.ToString());

        XmlNode xmlNodeFlightControllers = xmlElement.AppendChild(doc.CreateElement("FlightControllers"));
        // Only filled slots are written: filled slots load first and the nulls are appended after
        // them, and Player.LoadData then puts each back in the slot its employee records.
        for (int i = 0; i < _assignedFlightControllers.Count; i++)
        {
            if (_assignedFlightControllers[i] != null)
            {
                xmlNodeFlightControllers.AppendChild(_assignedFlightControllers[i].SaveData(doc));
            }
        }
        XmlNode xmlNodeFlightCrew = xmlElement.AppendChild(doc.CreateElement("FlightCrew"));
        for (int i = 0; i < _assignedFlightCrew.Count; i++)
        {
            if (_assignedFlightCrew[i] != null)
            {
                xmlNodeFlightCrew.AppendChild(_assignedFlightCrew[i].SaveData(doc));
            }
        }
        return xmlElement;
    }

    /// <summary>
    /// Loads the data for this object
    /// </summary>
    /// <param name="xmlNode">XML node with data stored for this object</param>
    public virtual void LoadData(XmlNode xmlNode)
    {
        _ID = int.Parse(xmlNode.Attributes["ID"].InnerText);
        _programCategoryGroupID = (ProgramCategoryGroupIDT)(int)System.Enum.Parse(typeof(ProgramCategoryGroupIDT), xmlNode.Attributes["ProgramCategoryGroupID"].InnerText);
        _pgmCtgID = xmlNode.Attributes["PgmCtgID"].InnerText;
        _pgmID = xmlNode.Attributes["PgmID"].InnerText;
        _msnCnfgID = int.Parse(xmlNode.Attributes["MsnCnfgID"].InnerText);

        //For backward compatibility
        if ((xmlNode as XmlElement).HasAttribute("CurrSeason"))
        {
            _currSeason = int.Parse(xmlNode.Attributes["CurrSeason"].InnerText);
        }
        else
        {
            // Saves without a season count as the first season.
            _currSeason = 1;
        }
        _totalSeasons = int.Parse(xmlNode.Attributes["TotalSeasons"].InnerText);

        //For backward compatibility
        if ((xmlNode as XmlElement).HasAttribute("CurrentSeasonHasBeenExecuted"))
        {
            _currentSeasonHasBeenExecuted = bool.Parse(xmlNode.Attributes["CurrentSeasonHasBeenExecuted"].InnerText);
        }
        else
        {
            _currentSeasonHasBeenExecuted = false;
        }

        _assignedRocketsIDs.Clear();
        XmlNode nodeAssignedRocketsIDs = xmlNode.SelectSingleNode("AssignedRocketsIDs");
        // When the rocket node is absent, the mission loads with no assigned rockets.
        if (nodeAssignedRocketsIDs != null)
        {
            int numAssignedRockets = int.Parse(nodeAssignedRocketsIDs.Attributes["NumAssignedRockets"].InnerText);
            //Read the assigned rockets
            for (int i = 1; i <= numAssignedRockets; i++)
            {
                string assignedRocket = nodeAssignedRocketsIDs.Attributes["AssignedRocket" + i.ToString()].InnerText;
                _assignedRocketsIDs.Add(assignedRocket);
            }
        }

        _assignedFlightControllers.Clear();
        _assignedFlightCrew.Clear();
        int numFlightControllers = int.Parse(xmlNode.Attributes["NumFlightControllers"].InnerText);
        int numFlightCrew = int.Parse(xmlNode.Attributes["NumFlightCrew"].InnerText);

        XmlNodeList xmlNodeListFlightControllers = xmlNode.SelectNodes("FlightControllers/MissionPersonnelAssignmentSlot");
        foreach (XmlNode childXmlNode in xmlNodeListFlightControllers)
        {
            MissionPersonnelAssignmentSlot candidateFlightController = new MissionPersonnelAssignmentSlot();
            candidateFlightController.LoadData(childXmlNode);
            _assignedFlightControllers.Add(candidateFlightController);
        }
        // Pads with null up to the saved count. If there are more saved slots than the count, all
        // of them are kept and no padding is added.
        for (int i = xmlNodeListFlightControllers.Count; i < numFlightControllers; i++)
        {
            _assignedFlightControllers.Add(null);
        }
        XmlNodeList xmlNodeListFlightCrew = xmlNode.SelectNodes("FlightCrew/MissionPersonnelAssignmentSlot");
        foreach (XmlNode childXmlNode in xmlNodeListFlightCrew)
        {
            MissionPersonnelAssignmentSlot candidateFlightCrew = new MissionPersonnelAssignmentSlot();
            candidateFlightCrew.LoadData(childXmlNode);
            _assignedFlightCrew.Add(candidateFlightCrew);
        }
        for (int i = xmlNodeListFlightCrew.Count; i < numFlightCrew; i++)
        {
            _assignedFlightCrew.Add(null);
        }
    }

    /// <summary>
    /// This tells if all flight controllers necessary for this mission have been assigned
    /// </summary>
    public bool AreAllFlightControllersAssigned(Player player, GameWorld gameWorld)
    {
        HashSet<int> enabledSlots;
        HashSet<int> requiredSlots;
        // enabledSlots and requiredSlots are filled by the manager; only enabledSlots is used
        // below.
        gameWorld.MissionsSimulationsManagerRef.RetrieveSlotsIDsInUse(_pgmCtgID, _pgmID, _msnCnfgID, _currSeason, gameWorld.MissionsConfigurationsManagerRef, null,
            gameWorld.GoalsManagerRef, gameWorld.MissionAssignmentsManagerRef, player, out enabledSlots, out requiredSlots);

        for (int i = 0; i < _assignedFlightControllers.Count; i++)
        {
            // Slots that are not enabled this season are ignored, so leaving them empty does not
            // block the mission.
            if (!enabledSlots.Contains(i))
            {
                continue;
            }

            if (_assignedFlightControllers[i] == null)
            {
                return false;
            }
            else if (player.GetActiveEmployee(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, _assignedFlightControllers[i].EmployeeID) == null)
            {
                return false;
            }
        }
        return true;
    }
}
