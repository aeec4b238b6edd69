/// <summary>
/// Three kinds of mission to run, numbered 0 to 2 from FIRST_SEASON.
/// </summary>
public enum MissionToBeRunKindT
{
    MISSION_KIND_FIRST_SEASON = 0,
    MISSION_KIND_LATER_SEASON,
    MISSION_KIND_ALREADY_POSTPONED_FOR_X_DAYS
};
