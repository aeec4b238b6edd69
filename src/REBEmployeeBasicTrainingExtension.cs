/*
 * Random event that picks one employee who is currently in basic training, lengthens that
 * training, and reports it as a news item. AppliesToCurrentSituation walks the employee types in
 * shuffled order and stops at the first type with anyone in training. It stores that type and a
 * randomly chosen employee ID in fields. Apply reads those fields, so it must run after a check
 * that returned true.
 */
using System.Collections.Generic;

public class REBEmployeeBasicTrainingExtension : RandomAndDecisionEventBase
{
	private PersonnelManager.EmployeeTypeT _employeeTypeToApply;

	private int _employeeIDToApply;

	public REBEmployeeBasicTrainingExtension()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		int numInBasicTraining = 0;
		// Walking the types in shuffled order gives each type with trainees a chance to be picked,
		// instead of always favouring the same one.
		List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		foreach (PersonnelManager.EmployeeTypeT employeeType in shuffledListOfEmployeeTypes)
		{
			numInBasicTraining = player.GetPersonnelInBasicTrainingCount(employeeType);
			if (numInBasicTraining > 0)
			{
				_employeeTypeToApply = employeeType;
				// numInBasicTraining is greater than zero here, so the index falls inside the
				// basic-training list.
				int index = spmRandom.RandomNext(numInBasicTraining);
				// Only the ID is kept, not the Employee object; Apply looks the employee up again
				// with GetActiveEmployee.
				_employeeIDToApply = player.GetPersonnelInBasicTraining(_employeeTypeToApply)[index];
				return true;
			}
		}
		return false;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		Employee activeEmployee = player.GetActiveEmployee(_employeeTypeToApply, _employeeIDToApply);
		activeEmployee.ExtendBasicTraining(1);
		string candidateText = gameWorld.GetCommonGameWorldOrUIString("PERSONNEL_CANDIDATE");
		string failedModulesText = gameWorld.GetCommonGameWorldOrUIString("FAILED_MODULES_BASIC_TRAINING");
		string employeeGroupTypeAsString = PersonnelManager.GetEmployeeGroupTypeAsString(_employeeTypeToApply, gameWorld, player.SpaceAgency);
		newsItemOutputMessage = candidateText + " " + activeEmployee.Name + " (" + employeeGroupTypeAsString + ") " + failedModulesText;
	}
}
