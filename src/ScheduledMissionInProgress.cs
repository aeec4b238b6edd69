using UnityEngine;

/// <summary>
/// Represents a mission in progress
/// </summary>
public class ScheduledMissionInProgress : ScheduledMissionBase
{
    /// <summary>
    /// Adds nothing to the base; kept as its own type so missions in flight and missions waiting to
    /// launch stay apart.
    /// </summary>
    public ScheduledMissionInProgress() : base()
    {
    }
}
