/*
 * Random event that raises morale in one randomly chosen staff group after a mission success
 * within the last 4 periods. Apply takes the first type from a shuffled list and adds a boost
 * drawn between 9 and 21 to that group. The news line names the group and the boost.
 */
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
		return player.HasThereBeenAMissionWithXOutcomeInTheLastNPeriods(MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL, MaxNumberOfSeasonsWhereLastMissionSuccessOccurred);
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		System.Collections.Generic.List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		int moraleBoost = spmRandom.RandomNext(9, 21);
		player.ApplyMoraleAdjustmentToPersonnelGroup(shuffledListOfEmployeeTypes[0], moraleBoost);
		// The boost is an int, but it uses the one-decimal percentage formatter, unlike the
		// morale-drop event's no-fraction formatter.
		string moraleBoostText = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(moraleBoost);
		string recentSuccessesText = gameWorld.GetCommonGameWorldOrUIString("RECENT_SUCCESSED_MEMBERS_OF");
		string increasedMoraleText = gameWorld.GetCommonGameWorldOrUIString("HAVE_INCREASED_THEIR_MORALE");
		newsItemOutputMessage = recentSuccessesText + " " + PersonnelManager.GetEmployeeGroupTypeAsString(shuffledListOfEmployeeTypes[0], gameWorld, player.SpaceAgency) + " " + increasedMoraleText + " " + moraleBoostText + ".";
	}
}
