using System.Collections.Generic;

/// <summary>
/// Represents the failures that must be checked for a mission step. It is used to design failures
/// </summary>
public class AllMissionFailuresForMissionStep
{
    /// <summary>
    /// The dictionary for the failures
    /// </summary>
    public Dictionary<MissionStepOutcome.MissionStepOutcomeT, List<MissionFailure>> MissionFailuresForMissionStep = new Dictionary<MissionStepOutcome.MissionStepOutcomeT, List<MissionFailure>>();

    /// <summary>
    /// Default constructor
    /// </summary>
    public AllMissionFailuresForMissionStep()
    {
    }

    /// <summary>
    /// Translates into a log format
    /// </summary>
    public override string ToString()
    {
        string returnValue = string.Empty;
        foreach (KeyValuePair<MissionStepOutcome.MissionStepOutcomeT, List<MissionFailure>> entry in MissionFailuresForMissionStep)
        {
            if (entry.Value.Count > 0)
            {
                returnValue += "    " + entry.Key.ToString() + ":\n";
                foreach (MissionFailure missionFailure in entry.Value)
                {
                    returnValue += "        " + missionFailure.ToString() + "\n";
                }
            }
        }
        return returnValue;
    }
}
