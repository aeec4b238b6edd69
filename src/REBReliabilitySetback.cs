using System.Collections.Generic;

public class REBReliabilitySetback : RandomAndDecisionEventBase
{
	public float MinReliabilitySetback = 7f;

	public float MaxReliabilitySetback = 15f;

	public REBReliabilitySetback()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		return gameWorld.GamePlayerScriptRef.Player.GetMissionComponentsToRDCount() > 0;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<string> list = new List<string>(player.GetMissionComponentsToRDIDs());
		list.Shuffle(spmRandom);
		// Number of components hit, drawn from the count of components in research.
		int num = spmRandom.RandomNext(1, list.Count);
		float[] array = new float[num];
		for (int i = 0; i < num; i++)
		{
			// Negative deltas; the array is then overwritten with whatever ModifyCurrReliability
			// returns, and the message shows that value.
			array[i] = 0f - spmRandom.RandomNext(MinReliabilitySetback, MaxReliabilitySetback);
		}
		for (int j = 0; j < num; j++)
		{
			string mCID = list[j];
			array[j] = player.GetMissionComponent(mCID).ModifyCurrReliability(array[j]);
		}
		string commonGameWorldOrUIString = gameWorld.GetCommonGameWorldOrUIString("REL_TEST_DESIGN_FLAW");
		newsItemOutputMessage = commonGameWorldOrUIString + ":\n";
		for (int k = 0; k < num; k++)
		{
			string mCID2 = list[k];
			string text = newsItemOutputMessage;
			newsItemOutputMessage = text + player.GetMissionComponent(mCID2).Name + " - " + gameWorld.GetCommonGameWorldOrUIString("SETBACK") + ": " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(array[k]) + " - " + gameWorld.GetCommonGameWorldOrUIString("CURR_REL_ABREV") + ": " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(player.GetMissionComponent(mCID2).CurrReliability) + ".\n";
		}
	}
}
