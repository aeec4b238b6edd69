/// <summary>
/// Component RD levels: UNDEFINED is -2, NONE -1, and MINIMUM 0 through HIGH 3, so TOTAL_LEVELS
/// equals 4.
/// </summary>
public enum MissionComponentRDLevelT {
    MSN_CMP_RD_LEVEL_UNDEFINED = -2,
    MSN_CMP_RD_LEVEL_NONE = -1,
    MSN_CMP_RD_LEVEL_MINIMUM = 0,
    MSN_CMP_RD_LEVEL_LOW,
    MSN_CMP_RD_LEVEL_MEDIUM,
    MSN_CMP_RD_LEVEL_HIGH,
    MSN_CMP_RD_LEVEL_TOTAL_LEVELS
};
