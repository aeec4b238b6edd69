/// <summary>
/// Two kinds of component record: RELIABILITY is 0 and PURCHASE_HISTORY is 1.
/// </summary>
public enum MissionComponentsRecordKindT {
    MSN_CMPS_RECORD_RELIABILITY = 0,
    MSN_CMPS_RECORD_PURCHASE_HISTORY
};
