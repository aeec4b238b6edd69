/// <summary>
/// Represents a possible branch of a parallel group, with a probability.
/// </summary>
public class ParallelBranchOption
{
    /// <summary>
    /// Names where this branch starts; null or empty is not rejected here.
    /// </summary>
    public string BranchID;

    // Likelihood this option will be chosen
    public float Probability;
}
