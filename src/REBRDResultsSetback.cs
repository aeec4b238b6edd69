public class REBRDResultsSetback : RandomAndDecisionEventBase
{
	public REBRDResultsSetback()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		return true;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		float num = spmRandom.RandomNext(0.8f, 0.95f);
		int num2 = spmRandom.RandomNext(1, 5);
		player.SetRDResultsMultiplier(num, num2);
		// Shows the loss rather than the multiplier: 0.85 is shown as 15.0%.
		float num3 = (1f - num) * 100f;
		string text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(num3);
		string commonGameWorldOrUIString = gameWorld.GetCommonGameWorldOrUIString("RD_PROCESS_SETBACK");
		string commonGameWorldOrUIString2 = gameWorld.GetCommonGameWorldOrUIString("DURING_THE_NEXT");
		newsItemOutputMessage = commonGameWorldOrUIString + " " + text + " " + commonGameWorldOrUIString2 + " " + num2 + " " + gameWorld.GetCommonGameWorldOrUIString("SEASON_S") + ".";
	}
}
