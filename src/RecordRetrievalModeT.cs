/// <summary>
/// Records are retrieved at season start (0), season end (1), or both (2).
/// </summary>
public enum RecordRetrievalModeT
{
    RECORD_RETRIEVAL_MODE_SEASON_START = 0,
    RECORD_RETRIEVAL_MODE_SEASON_END,
    RECORD_RETRIEVAL_MODE_SEASON_START_AND_END
};
