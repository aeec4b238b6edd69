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
		// Checks for a failed mission in the last one period, which matches the constant above.
		bool flag = player.HasThereBeenAMissionWithXOutcomeInTheLastNPeriods(MissionOutcomeT.MISSION_OUTCOME_FAILURE, 1);
		return flag;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		System.Collections.Generic.List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		// Negated, so the group's morale drops; the message shows the positive amount.
		int mFADelta = -spmRandom.RandomNext(10, 20);
		// Only the first type in the shuffled list is affected.
		player.ApplyMoraleAdjustmentToPersonnelGroup(shuffledListOfEmployeeTypes[0], mFADelta);
		string text = StringsFormatter.GetPercentageFormatterStringNoFractionalPart(-mFADelta);
		string commonGameWorldOrUIString = gameWorld.GetCommonGameWorldOrUIString("DUE_TO_RECENT_FAILURES");
		string commonGameWorldOrUIString2 = gameWorld.GetCommonGameWorldOrUIString("MORALE_DROP_OF");
		newsItemOutputMessage = commonGameWorldOrUIString + " " + PersonnelManager.GetEmployeeGroupTypeAsString(shuffledListOfEmployeeTypes[0], gameWorld, player.SpaceAgency) + " " + commonGameWorldOrUIString2 + " " + text + ".";
	}
}
