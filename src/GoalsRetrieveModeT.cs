/// <summary>
/// Three goal retrieval modes that differ in which cancelled goals are included.
/// </summary>
public enum GoalsRetrieveModeT
{
    DoNotGetCancelledGoals = 0,
    GetGoalsAndAllCancelledGoals,
    GetGoalsAndAllUnachievedCancelledGoals
};
