/// <summary>
/// Two kinds of points record: earned is 0 and lost is 1.
/// </summary>
public enum PointsRecordKindT {
    POINTS_RECORD_POINTS_EARNED = 0,
    POINTS_RECORD_POINTS_LOST
};
