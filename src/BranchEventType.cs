/// <summary>
/// Five event kinds, covering programs opening or closing, missions, and parallel branches.
/// </summary>
public enum BranchEventType
{
    ProgramOpened,
    ProgramClosed,
    MissionLaunched,
    MissionEndedSuccessfully,
    OpenParallelBranch,
}
