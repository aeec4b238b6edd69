using UnityEngine;

/// <summary>
/// This represents an employee involvement in a mission step. It is the base, before specialization
/// </summary>
public class EmployeeInvolvementInMissionStepBase : InvolvementInMissionStepBase
{
    /// <summary>
    /// Copied when the involvement is made, so it keeps its value even if the mission's slot
    /// assignments change later.
    /// </summary>
    public int SlotID; //Stores a copy of the slot id

    public EmployeeInvolvementInMissionStepBase() : base()
    {
    }
    public EmployeeInvolvementInMissionStepBase(EmployeeInvolvementInMissionStepBase employeeInvolvementInMissionStepBase) : base(employeeInvolvementInMissionStepBase)
    {
        SlotID = employeeInvolvementInMissionStepBase.SlotID;
    }
}
