using System.Collections.Generic;

/// <summary>
/// Represents a mission, which is a scheduled mission launched
/// </summary>
public class Mission
{
	/// <summary>
	/// How many prestige is deducted when you cancel a mission
    /// </summary>
    private int _prestigeDeductedOnCancellation;
    /// <summary>
    /// Funds and prestige on cancellation are kept separately from the failure deduction in
    /// MissionConfiguration.
    /// </summary>
    public int PrestigeDeductedOnCancellation
    {
        get { return _prestigeDeductedOnCancellation; }
        set { _prestigeDeductedOnCancellation = value; }
    }

    /// <summary>
    /// How much funds is restored when the mission is canceled
    /// </summary>
    private float _fundsRestoredOnCancellation;
    public float FundsRestoredOnCancellation
    {
        get { return _fundsRestoredOnCancellation; }
        set { _fundsRestoredOnCancellation = value; }
    }

    /// <summary>
    /// Mission components assigned
    /// </summary>
    private List<MissionComponentUsed> _missionComponentsUsed = new List<MissionComponentUsed>();
    public List<MissionComponentUsed> MissionComponentsUsed
    {
        get { return _missionComponentsUsed; }
    }
    public void AddMissionComponentUsed(MissionComponentUsed MsnCmpUsed)
    {
        _missionComponentsUsed.Add(MsnCmpUsed);
    }

    //Goals achived
    private List<string> _goalsAchieved = new List<string>();
    public List<string> GoalsAchieved
    {
        get { return _goalsAchieved; }
    }
    public void AddGoalAchieved(string goalID)
    {
        _goalsAchieved.Add(goalID);
    }

    //The mission steps
    private List<MissionStep> _steps = new List<MissionStep>();
    public List<MissionStep> Steps
    {
        get { return _steps; }
    }
    public void AddMissionStep(MissionStep MsnStep)
    {
        _steps.Add(MsnStep);
    }
}
