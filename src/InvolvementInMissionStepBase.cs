using UnityEngine;

/// <summary>
/// This class represents how an object is involved in a mission step
/// </summary>
public class InvolvementInMissionStepBase
{
    private float _involvement;

    public InvolvementInMissionStepBase()
    {
    }
    /// <summary>
    /// Copy constructors of every subclass chain here so the involvement value is carried across.
    /// </summary>
    public InvolvementInMissionStepBase(InvolvementInMissionStepBase involvementInMissionStepBase)
    {
        _involvement = involvementInMissionStepBase._involvement;
    }

    /// <summary>
    /// The involvement of the object with the considered action during the mission step
    /// </summary>
    public float Involvement
    {
        get { return _involvement; }
        set { _involvement = value; }
    }
}
