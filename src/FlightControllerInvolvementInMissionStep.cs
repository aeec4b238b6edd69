using UnityEngine;

/// <summary>
/// This represents a flight controller involvement in a mission step
/// </summary>
public class FlightControllerInvolvementInMissionStep : EmployeeInvolvementInMissionStepBase
{
    public FlightControllerInvolvementInMissionStep() : base()
    {
    }
    /// <summary>
    /// Adds no fields; the copy comes entirely from the base constructors.
    /// </summary>
    public FlightControllerInvolvementInMissionStep(FlightControllerInvolvementInMissionStep flightControllerInvolvementInMissionStep) : base(flightControllerInvolvementInMissionStep)
    {
    }
}
