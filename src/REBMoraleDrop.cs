/*
 * Random event that lowers morale in one randomly chosen staff group after a recent mission
 * failure. It applies only if a failed mission happened within the last
 * MaxNumberOfSeasonsWhereLastMissionFailureOccurred periods.
 */
using MissionOutcomeT = MissionOutcome.MissionOutcomeT;

public class REBMoraleDrop : RandomAndDecisionEventBase
{
	private const int MaxNumberOfSeasonsWhereLastMissionFailureOccurred = 1;

	public REBMoraleDrop()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		return player.HasThereBeenAMissionWithXOutcomeInTheLastNPeriods(MissionOutcomeT.MISSION_OUTCOME_FAILURE, MaxNumberOfSeasonsWhereLastMissionFailureOccurred);
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		System.Collections.Generic.List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		// The value is drawn positive and negated, so a draw of 12 applies -12, and the message
		// below negates it back to show 12.
		int mFADelta = -spmRandom.RandomNext(10, 20);
		// Index 0 of the shuffled list is the randomly chosen group; it is reused for the group
		// name in the message.
		player.ApplyMoraleAdjustmentToPersonnelGroup(shuffledListOfEmployeeTypes[0], mFADelta);
		string moraleDropText = StringsFormatter.GetPercentageFormatterStringNoFractionalPart(-mFADelta);
		string recentFailuresText = gameWorld.GetCommonGameWorldOrUIString("DUE_TO_RECENT_FAILURES");
		string moraleDropOfText = gameWorld.GetCommonGameWorldOrUIString("MORALE_DROP_OF");
		newsItemOutputMessage = recentFailuresText + " " + PersonnelManager.GetEmployeeGroupTypeAsString(shuffledListOfEmployeeTypes[0], gameWorld, player.SpaceAgency) + " " + moraleDropOfText + " " + moraleDropText + ".";
	}
}
