/*
 * Random event that raises the per-season budget by a percentage drawn between 7 and 16 after
 * recent mission success. It applies only when a successful mission happened within the last 4
 * periods and at least 6 seasons remain before the next budget review.
 */
using MissionOutcomeT = MissionOutcome.MissionOutcomeT;

public class REGExtraFunding : RandomAndDecisionEventBase
{
	private const int MaxNumberOfSeasonsWhereLastMissionSuccessOccurred = 4;

	private const int MinNumberOfSeasonsUntilNextBudgetReview = 6;

	public REGExtraFunding()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		bool hadRecentSuccess = player.HasThereBeenAMissionWithXOutcomeInTheLastNPeriods(MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL, MaxNumberOfSeasonsWhereLastMissionSuccessOccurred);
		int numberOfSeasonsUntilNextBudgetReview = gameWorld.ComputeNumberOfSeasonsUntilNextBudgetReview(player);
		return hadRecentSuccess && numberOfSeasonsUntilNextBudgetReview >= MinNumberOfSeasonsUntilNextBudgetReview;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		float budgetIncreasePercentage = spmRandom.RandomNext(7f, 16f);
		// The change goes through gameWorld rather than the player; the raw percentage is passed
		// here and also shown in the message.
		gameWorld.ModifyCurrentBudgetPerSeason(budgetIncreasePercentage);
		newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("RECENT_SUCCESSES_EXTRA_FUNDING") + " " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(budgetIncreasePercentage) + ".";
	}
}
