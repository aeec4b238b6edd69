/// <summary>
/// Agencies are numbered from 1, SpaceAgencyUndefined is -1, and no value is 0.
/// </summary>
public enum SpaceAgencyT {
    SpaceAgencyUndefined = -1, 
    GSA = 1,
    NASA = 2,
    Soviet = 3,
    Common = 4
};
