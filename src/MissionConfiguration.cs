using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class defines how the mission will be configured (that is, how the missions can be customized). 
/// </summary>
public class MissionConfiguration
{
    //Identification of the mission configuration through which we can retrieve it
    private int _ID;
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }
    //The language string ID for name
    private string _nameStringID;
    public string NameStringID
    {
        get { return _nameStringID; }
        set { _nameStringID = value; }
    }
    //The non localized name
    private string _name;
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    //The language string ID for description
    private string _descriptionStringID;
    public string DescriptionStringID
    {
        get { return _descriptionStringID; }
        set { _descriptionStringID = value; }
    }
    //The non localized description
    private string _description;
    public string Description
    {
        get { return _description; }
        set { _description = value; }
    }
    //Historic facts about the mission
    private string _historicFact;
    public string HistoricFact
    {
        get { return _historicFact; }
        set { _historicFact = value; }
    }
    /// <summary>
    /// The duration in seasons that the mission will last
    /// </summary>
    private int _durationInSeasons;
    public int DurationInSeasons
    {
        get { return _durationInSeasons; }
        set { _durationInSeasons = value; }
    }

    //The mission control layout ID
    private string _missionControlLayoutID;
    public string MissionControlLayoutID
    {
        get { return _missionControlLayoutID; }
        set { _missionControlLayoutID = value; }
    }
    //The flight crew layout ID
    private string _flightCrewLayoutID;
    public string FlightCrewLayoutID
    {
        get { return _flightCrewLayoutID; }
        set { _flightCrewLayoutID = value; }
    }

    //The macro diagram prefix
    private string _macroDiagramPrefix;
    public string MacroDiagramPrefix
    {
        get { return _macroDiagramPrefix; }
        set { _macroDiagramPrefix = value; }
    }

    //Number of launches
    private int _numLaunches;
    public int NumLaunches
    {
        get { return _numLaunches; }
        set { _numLaunches = value; }
    }

    //Launches information
    private List<LaunchInformation> _launchesInformation = new List<LaunchInformation>();
    /// <summary>
    /// Returns the live list, so callers that add to it bypass AddLaunchInformation and change this
    /// configuration directly.
    /// </summary>
    public List<LaunchInformation> LaunchesInformation
    {
        get { return _launchesInformation; }
    }
    public void AddLaunchInformation(LaunchInformation launchInformation)
    {
        _launchesInformation.Add(launchInformation);
    }

    //Mission components used through all launches without concentrating per launch
    private List<string> _allMissionComponentsPayloadsIDs = new List<string>();
    public List<string> AllMissionComponentsPayloadsIDs
    {
        get { return _allMissionComponentsPayloadsIDs; }
    }
    public void AddMissionComponentPayloadID(string missionComponentID)
    {
        _allMissionComponentsPayloadsIDs.Add(missionComponentID);
    }

    /// <summary>
    /// The prestige granted when running mission
    /// </summary>
    private int[] _prestigeGranted = new int[3]; //Array to store every prestige earned element of MissionRunCount enum.
    /// <summary>
    /// Slots never set return 0, since a new int array starts zeroed.
    /// </summary>
    public int GetPrestigeGranted(MissionRunCountT MissionRunCount)
    {
        return _prestigeGranted[(int)MissionRunCount];
    }
    public void SetPrestigeGranted(MissionRunCountT MissionRunCount, int Points)
    {
        _prestigeGranted[(int)MissionRunCount] = Points;
    }
    /// <summary>
    /// How many prestige is deducted when you fail mission
    /// </summary>
    private int _prestigeDeductedOnFailure;
    public int PrestigeDeductedOnFailure
    {
        get { return _prestigeDeductedOnFailure; }
        set { _prestigeDeductedOnFailure = value; }
    }

    /// <summary>
    /// The goals achieved by this mission
    /// </summary>
    private List<string> _goalsAchievedIDs = new List<string>();
    public List<string> GoalsAchievedIDs
    {
        get { return _goalsAchievedIDs; }
    }
    public void AddGoalsAchievedIDs(string goalID)
    {
        _goalsAchievedIDs.Add(goalID);
    }

    /// <summary>
    /// This is a descriptor of the dependencies on goals with a particular number of times the goals are achieved
    /// </summary>
    private List<GoalDependency> _goalDependencies = new List<GoalDependency>();
    public List<GoalDependency> GoalDependencies
    {
        get { return _goalDependencies; }
    }
    public void AddGoalDependency(GoalDependency goalDependency)
    {
        _goalDependencies.Add(goalDependency);
    }

    /// <summary>
    /// This is a descriptor of the dependencies on goals when they are only achieved the first time
    /// </summary>
    private List<string> _strictGoalsDependenciesIDs = new List<string>();
    public List<string> StrictGoalsDependenciesIDs
    {
        get { return _strictGoalsDependenciesIDs; }
    }
    public void AddStrictGoalDependencyID(string goalID)
    {
        _strictGoalsDependenciesIDs.Add(goalID);
    }

    /// <summary>
    /// This is a descriptor of the dependencies on permanent mission components
    /// </summary>
    private List<string> _permanentMsnCmpsDependenciesIDs = new List<string>();
    public List<string> PermanentMsnCmpsDependenciesIDs
    { 
        get { return _permanentMsnCmpsDependenciesIDs; }
    }
    public void AddPermanentMsnCmpDependencyID(string msnCmpID)
    {
        _permanentMsnCmpsDependenciesIDs.Add(msnCmpID);
    }

    /// <summary>
    /// Task dependencies
    /// </summary>
    private List<int> _tasksDependenciesIDs = new List<int>();
    public List<int> TasksDependenciesIDs
    { 
        get { return _tasksDependenciesIDs; }
    }
    public void AddTaskDependencyID(int TaskID)
    {
        _tasksDependenciesIDs.Add(TaskID);
    }

    /// <summary>
    /// Stored as given; nothing here sums it from the payload list, so it can drift from that list
    /// if either is edited alone.
    /// </summary>
    private float _totalCostForPayloads; //the total cost of this mission configuration
    public float TotalCostForPayloads
    {
        get { return _totalCostForPayloads; }
        set { _totalCostForPayloads = value; }
    }

    /// <summary>
    /// Translates into a log format
    /// </summary>
    public override string ToString()
    {
        string returnValue = "ID: " + _ID + "\n"; ;
        returnValue += "Name: " + _name + "\n";
        returnValue += "Description: " + _description + "\n";
        returnValue += "Duration in seasons: " + _durationInSeasons + "\n";
        returnValue += "Mission components payloads: ";
        foreach (string missionComponentPayloadID in _allMissionComponentsPayloadsIDs)
        {
            returnValue += missionComponentPayloadID + " ";
        }
        returnValue += "\n";
        // The bound 3 must match the size of the prestige array; growing MissionRunCountT needs
        // both changed.
        for (int i = 0; i < 3; i++)
        {
            returnValue += "Points earned " + ((MissionRunCountT)i).ToString() + ": " + _prestigeGranted[i] + "\n";
        }
        returnValue += "Points deducted: " + _prestigeDeductedOnFailure + "\n";

        returnValue += "Goals achieved: ";
        foreach (string goalID in _goalsAchievedIDs)
        {
            returnValue += goalID + " ";
        }
        returnValue += "\n";
        returnValue += "Goals dependencies: ";
        if (_goalDependencies.Count == 0)
        {
            returnValue += "NO\n";
        }
        else
        {
            foreach (GoalDependency goalDependency in _goalDependencies)
            {
                // Each GoalDependency supplies its own separators, so no newline is added after it
                // here.
                returnValue += goalDependency.ToString();
            }
        }
        returnValue += "Strict goals dependencies: ";
        if (_strictGoalsDependenciesIDs.Count == 0)
        {
            returnValue += "NO\n";
        }
        else
        {
            foreach (string goalID in _strictGoalsDependenciesIDs)
            {
                returnValue += goalID + " ";
            }
        }
        // An empty list has already written "NO\n", so this adds a blank line in that case.
        returnValue += "\n"; 
        returnValue += "Permanent missions components dependencies: ";
        if (_permanentMsnCmpsDependenciesIDs.Count == 0)
        {
            returnValue += "NO\n";
        }
        else
        {
            foreach (string msnCmpID in _permanentMsnCmpsDependenciesIDs)
            {
                returnValue += msnCmpID + " ";
            }
        }
        returnValue += "\n";
        returnValue += "Task dependencies IDs: ";
        if (_tasksDependenciesIDs.Count == 0)
        {
            returnValue += "NO\n";
        }
        else
        {
            foreach (int TaskID in _tasksDependenciesIDs)
            {
                returnValue += TaskID + " ";
            }
        }
        returnValue += "\n";
        returnValue += "Total cost: " + _totalCostForPayloads + "\n";

        return returnValue;
    }
}
