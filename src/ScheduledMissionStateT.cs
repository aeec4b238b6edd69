/// <summary>
/// Scheduled mission states: CANCELLED is 0, ASSEMBLED 1 and MSN_CMPS_UNASSIGNED 2.
/// </summary>
public enum ScheduledMissionStateT
{
    SCHED_MSN_STATE_CANCELLED = 0,
    SCHED_MSN_STATE_ASSEMBLED,
    SCHED_MSN_STATE_MSN_CMPS_UNASSIGNED
};
