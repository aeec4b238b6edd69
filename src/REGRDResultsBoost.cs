/*
 * A random event that always applies: it raises the player's R&D results by a random multiplier
 * for a random number of seasons and builds a localized news message stating both.
 */
using UnityEngine;

public class REGRDResultsBoost : RandomAndDecisionEventBase {
	public REGRDResultsBoost() {
	}
	
	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom) {
		return true;
	}
	
	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage) {
		Player player = gameWorld.GamePlayerScriptRef.Player;
		
		float resultsMultiplier = spmRandom.RandomNext(1.15f, 1.25f);
		int numberOfSeasons = spmRandom.RandomNext(1, 8);
		player.SetRDResultsMultiplier(resultsMultiplier, numberOfSeasons);
		// A multiplier of 1.2 is reported as a 20.0 percent boost.
		float percentageBoost = (resultsMultiplier - 1.0f) * 100.0f;
		newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("SIGNIFICANT_TECH_BOOST_RD") + " " 
			+ StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(percentageBoost) 
				+ " " + gameWorld.GetCommonGameWorldOrUIString("DURING_THE_NEXT") + " "
				+ numberOfSeasons.ToString() + " " + gameWorld.GetCommonGameWorldOrUIString("SEASON_S") + ".";
	}
}
