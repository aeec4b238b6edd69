/// <summary>
/// Abstract base for events that offer two choices: it holds each option's text, and subclasses
/// define what choosing option 1 or option 2 does.
/// </summary>
public abstract class DecisionEventBase : RandomAndDecisionEventBase
{
	public string Option1Text;

	public string Option2Text;

	public DecisionEventBase(string option1Text, string option2Text)
	{
		Option1Text = option1Text;
		Option2Text = option2Text;
	}

	public DecisionEventBase()
	{
	}

	public abstract void Option1Selected(GameWorld gameWorld, SPMRandom spmRandom);

	public abstract void Option2Selected(GameWorld gameWorld, SPMRandom spmRandom);
}
