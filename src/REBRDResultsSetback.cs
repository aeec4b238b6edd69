/// <summary>
/// Random event that always applies and scales the player's research results by a multiplier drawn
/// between 0.8 and 0.95 for a random number of seasons, reporting the loss as a percentage.
/// </summary>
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
		float resultsMultiplier = spmRandom.RandomNext(0.8f, 0.95f);
		int numberOfSeasons = spmRandom.RandomNext(1, 5);
		player.SetRDResultsMultiplier(resultsMultiplier, numberOfSeasons);
		// The setback shown is the part the multiplier removes: a multiplier of 0.85 gives 15
		// percent.
		float percentageSetback = (1f - resultsMultiplier) * 100f;
		string percentageSetbackText = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(percentageSetback);
		string setbackText = gameWorld.GetCommonGameWorldOrUIString("RD_PROCESS_SETBACK");
		string duringTheNextText = gameWorld.GetCommonGameWorldOrUIString("DURING_THE_NEXT");
		newsItemOutputMessage = setbackText + " " + percentageSetbackText + " " + duringTheNextText + " " + numberOfSeasons + " " + gameWorld.GetCommonGameWorldOrUIString("SEASON_S") + ".";
	}
}
