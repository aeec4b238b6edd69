/// <summary>
/// Abstract event type whose subclasses test whether they apply to a game world and apply
/// themselves, returning a message.
/// </summary>
public abstract class RandomAndDecisionEventBase {
	public abstract bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom);
	public abstract void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string outputMessage);
}
