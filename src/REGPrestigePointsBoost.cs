/// <summary>
/// Random event that adds a percentage, drawn between 4 and 7.5, of the player's current prestige
/// points and reports the gain; it applies only while prestige is above zero.
/// </summary>
public class REGPrestigePointsBoost : RandomAndDecisionEventBase
{
	public REGPrestigePointsBoost()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		return player.PrestigePoints > 0;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		float percentageGained = spmRandom.RandomNext(4f, 7.5f);
		// This truncates like the prestige drop: 800 points at 5 percent gain 40, while 10 points
		// at 5 percent gain 0.
		int prestigePointsGained = (int)(player.PrestigePoints * percentageGained / 100f);
		player.AddToPrestigePoints(prestigePointsGained);
		string publicInterestText = gameWorld.GetCommonGameWorldOrUIString("INCREASED_PUBLIC_INTEREST");
		string prestigePointsText = gameWorld.GetCommonGameWorldOrUIString("PRESTIGE_POINTS_LOWERCASE");
		newsItemOutputMessage = publicInterestText + " " + prestigePointsGained + " " + prestigePointsText + ".";
	}
}
