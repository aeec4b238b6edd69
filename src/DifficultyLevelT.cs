/// <summary>
/// Undefined is -1 and Normal starts at 1, so Hard is 2, BuzzHard 3 and NumDifficultyLevels 4.
/// </summary>
public enum DifficultyLevelT {
    Undefined = -1,
    Normal = 1,
    Hard,
    BuzzHard,
    NumDifficultyLevels
}
