using MissionOutcomeT = MissionOutcome.MissionOutcomeT;

public class REGMoraleBoost : RandomAndDecisionEventBase
{
	private const int MaxNumberOfSeasonsWhereLastMissionSuccessOccurred = 4;

	public REGMoraleBoost()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		bool flag = player.HasThereBeenAMissionWithXOutcomeInTheLastNPeriods(MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL, 4);
		return flag;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		System.Collections.Generic.List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		// The boost goes to the first type in the shuffled list.
		int num = spmRandom.RandomNext(9, 21);
		player.ApplyMoraleAdjustmentToPersonnelGroup(shuffledListOfEmployeeTypes[0], num);
		string text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(num);
		string commonGameWorldOrUIString = gameWorld.GetCommonGameWorldOrUIString("RECENT_SUCCESSED_MEMBERS_OF");
		string commonGameWorldOrUIString2 = gameWorld.GetCommonGameWorldOrUIString("HAVE_INCREASED_THEIR_MORALE");
		newsItemOutputMessage = commonGameWorldOrUIString + " " + PersonnelManager.GetEmployeeGroupTypeAsString(shuffledListOfEmployeeTypes[0], gameWorld, player.SpaceAgency) + " " + commonGameWorldOrUIString2 + " " + text + ".";
	}
}
