/// <summary>
/// Two name sets share values: Invalid and PGM_CTG_GROUP_INVALID are both -1, and RoboticAndCrewed
/// equals PGM_CTG_GROUP_ALL at 2.
/// </summary>
public enum ProgramCategoryGroupIDT {
    Invalid = -1,
    Robotic = 0,
    Crewed,
    RoboticAndCrewed,
    RocketProgram,
    RoboticCrewedAndRocketProgram,
    PGM_CTG_GROUP_INVALID = -1,
    PGM_CTG_GROUP_UNCREWED = 0,
    PGM_CTG_GROUP_CREWED = 1,
    PGM_CTG_GROUP_ALL = 2
};
