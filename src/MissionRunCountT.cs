/// <summary>
/// Run counts: INVALID is -1 and FIRST_TIME 0 through LATER_TIME 2, so TOTAL equals 3.
/// </summary>
public enum MissionRunCountT
{
    MSN_RUN_COUNT_INVALID = -1,
    MSN_RUN_COUNT_FIRST_TIME,
    MSN_RUN_COUNT_SECOND_TIME,
    MSN_RUN_COUNT_LATER_TIME,
    MSN_RUN_COUNT_TOTAL
};
