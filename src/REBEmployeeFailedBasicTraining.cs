/*
 * Random event that drops one recruit from basic training and reports it.
 * AppliesToCurrentSituation picks the first employee type, in shuffled order, that has anyone in
 * basic training, and stores it in a field. Apply copies that type's basic-training ID list,
 * shuffles it and takes the first ID. It then looks up that employee and dismisses them for
 * failing.
 */
using System.Collections.Generic;

public class REBEmployeeFailedBasicTraining : RandomAndDecisionEventBase
{
	private PersonnelManager.EmployeeTypeT _employeeTypeToUseInNextApply;

	public REBEmployeeFailedBasicTraining()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		foreach (PersonnelManager.EmployeeTypeT employeeType in shuffledListOfEmployeeTypes)
		{
			_employeeTypeToUseInNextApply = employeeType;
			if (player.GetPersonnelInBasicTrainingCount(_employeeTypeToUseInNextApply) > 0)
			{
				return true;
			}
		}
		return false;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		// The IDs are copied into a new list, so the shuffle reorders only this copy and not the
		// list the player returned.
		List<int> employeeIDsInBasicTraining = new List<int>(player.GetPersonnelInBasicTraining(_employeeTypeToUseInNextApply));
		employeeIDsInBasicTraining.Shuffle(spmRandom);
		int activeEmployeeID = employeeIDsInBasicTraining[0];
		Employee activeEmployee = player.GetActiveEmployee(_employeeTypeToUseInNextApply, activeEmployeeID);
		player.DismissEmployeeForFailingBasicTraining(activeEmployee, _employeeTypeToUseInNextApply, gameWorld.CurrYear, gameWorld.CurrPeriod);
		string candidateText = gameWorld.GetCommonGameWorldOrUIString("RECRUIT_CANDIDATE");
		string failedBasicTrainingText = gameWorld.GetCommonGameWorldOrUIString("FAILED_BASIC_TRAINING");
		string employeeGroupTypeAsString = PersonnelManager.GetEmployeeGroupTypeAsString(_employeeTypeToUseInNextApply, gameWorld, player.SpaceAgency);
		// activeEmployee is still held after the dismissal call, so its Name can be read here for
		// the message.
		newsItemOutputMessage = candidateText + " " + activeEmployee.Name + " (" + employeeGroupTypeAsString + ") " + failedBasicTrainingText;
	}
}
