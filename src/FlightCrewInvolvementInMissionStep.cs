using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This represents a flight crew involvement in a mission step
/// </summary>
public class FlightCrewInvolvementInMissionStep : EmployeeInvolvementInMissionStepBase
{
    /// <summary>
    /// Skills used when executing such action (might be more than one)
    /// </summary>
    public List<int> SkillsUsedIndices = new List<int>();

    /// <summary>
    /// Skills involvements, not just the involvement in the mission step
    /// </summary>
    public List<float> SkillsInvolvements = new List<float>();

    public FlightCrewInvolvementInMissionStep() : base()
    {
    }
    public FlightCrewInvolvementInMissionStep(FlightCrewInvolvementInMissionStep flightCrewInvolvementInMissionStep) : base(flightCrewInvolvementInMissionStep)
    {
        // New lists are made so a copy can be edited without changing the original.
        SkillsUsedIndices = new List<int>(flightCrewInvolvementInMissionStep.SkillsUsedIndices);
        SkillsInvolvements = new List<float>(flightCrewInvolvementInMissionStep.SkillsInvolvements);
    }
}
