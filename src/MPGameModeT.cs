/// <summary>
/// Multiplayer modes: Undefined is -1, so ColdWar is 0 and Freeform 1.
/// </summary>
public enum MPGameModeT {
    Undefined = -1,
    ColdWar,
    Freeform
}
