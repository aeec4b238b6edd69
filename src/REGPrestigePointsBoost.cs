public class REGPrestigePointsBoost : RandomAndDecisionEventBase
{
	public REGPrestigePointsBoost()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		// Zero points would give a zero boost, so the event is skipped.
		return player.PrestigePoints > 0;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		float num = spmRandom.RandomNext(4f, 7.5f);
		// Truncated: 30 points at 5% gives 1.5, which becomes 1.
		int num2 = (int)((float)player.PrestigePoints * num / 100f);
		player.AddToPrestigePoints(num2);
		string commonGameWorldOrUIString = gameWorld.GetCommonGameWorldOrUIString("INCREASED_PUBLIC_INTEREST");
		string commonGameWorldOrUIString2 = gameWorld.GetCommonGameWorldOrUIString("PRESTIGE_POINTS_LOWERCASE");
		newsItemOutputMessage = commonGameWorldOrUIString + " " + num2 + " " + commonGameWorldOrUIString2 + ".";
	}
}
