/*
 * A random event that lowers the player's fixed costs by a random multiplier for a random number
 * of seasons and reports the cut in a localized news message.
 */
using UnityEngine;

public class REGReducedExpenditures : RandomAndDecisionEventBase {
	public REGReducedExpenditures() {
	}
	
	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom) {
		// Applies only when at least 6 seasons remain before the next budget review.
		return gameWorld.ComputeNumberOfSeasonsUntilNextBudgetReview(gameWorld.GamePlayerScriptRef.Player) >= 6;
	}
	
	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage) {
		Player player = gameWorld.GamePlayerScriptRef.Player;
		
		float fixedCostsMultiplier = spmRandom.RandomNext(0.75f, 0.95f);
		int numberOfSeasons = spmRandom.RandomNext(3, 12);
		player.SetFixedCostsMultiplier(fixedCostsMultiplier, numberOfSeasons);
		// A multiplier of 0.8 is reported as a 20.0 percent reduction.
		float percentageReduction = (1.0f - fixedCostsMultiplier) * 100.0f;
		newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("SERIES_OPTIMIZATIONS") + " " 
			+ StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(percentageReduction) 
				+ " " + gameWorld.GetCommonGameWorldOrUIString("REDUCTION_FIXED_COSTS") + " "
				+ numberOfSeasons + " " + gameWorld.GetCommonGameWorldOrUIString("SEASONS_LOWERCASE") + ".";
	}
}
