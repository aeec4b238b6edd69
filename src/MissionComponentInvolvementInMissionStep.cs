/// <summary>
/// Defines how a mission component is involved in a mission step operation
/// </summary>
public class MissionComponentInvolvementInMissionStep : InvolvementInMissionStepBase
{
    /// <summary>
    /// Might be generic; resolve it with MissionComponentIDTranslator before looking up the real
    /// component.
    /// </summary>
    private string _ID; //The mission component ID (might be a generic one like ROCKET_1)

    /// <summary>
    /// Does not chain to the base copy, so involvement starts at 0.
    /// </summary>
    public MissionComponentInvolvementInMissionStep()
    {
    }

    public MissionComponentInvolvementInMissionStep(MissionComponentInvolvementInMissionStep missionComponentInvolvementInMissionStep) : base(missionComponentInvolvementInMissionStep)
    {
        _ID = missionComponentInvolvementInMissionStep._ID;
        _isPermanent = missionComponentInvolvementInMissionStep._isPermanent;
    }

    /// <summary>
    /// The id of the involved mission component.
    /// </summary>
    public string ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    //Flag that tells if the mission component is a permanent mission component or not
    public bool IsPermanent
    {
        get { return _isPermanent; }
        set { _isPermanent = value; }
    }

    //Flag that tells if the mission component is a permanent mission component or not
    private bool _isPermanent;
}
