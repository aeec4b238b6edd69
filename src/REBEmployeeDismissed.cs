/*
 * Random event that removes one employee from a randomly chosen staff group and writes a news line
 * about it. AppliesToCurrentSituation scans the employee types in shuffled order and keeps the
 * chosen type in a field that Apply then reads, so Apply must run after a check that returned
 * true. Only SET or MISSIONCONTROL staff, or astronauts who are currently available, can be
 * chosen. Apply shuffles the eligible employees and takes the first. It builds a message whose
 * wording depends on whether an astronaut was hit, and then calls DismissEmployee.
 */
using System.Collections.Generic;

public class REBEmployeeDismissed : RandomAndDecisionEventBase
{
	private PersonnelManager.EmployeeTypeT _employeeTypeToUseInNextApply;

	public REBEmployeeDismissed()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		foreach (PersonnelManager.EmployeeTypeT employeeType in shuffledListOfEmployeeTypes)
		{
			// The field is assigned before the tests, so after a false return it holds the last
			// type tried.
			_employeeTypeToUseInNextApply = employeeType;
			if (player.GetPersonnelCount(_employeeTypeToUseInNextApply) <= 0)
			{
				continue;
			}
			if (employeeType == PersonnelManager.EmployeeTypeT.SET || employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
			{
				return true;
			}
			// Astronauts need an available member, not just a nonzero headcount; any other type
			// with staff is skipped and the loop moves on.
			if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS && player.GetPersonnelAvailableCount(_employeeTypeToUseInNextApply) > 0)
			{
				return true;
			}
		}
		return false;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<Employee> eligibleEmployees;
		if (_employeeTypeToUseInNextApply == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
		{
			// The list is built from the same set the check counted, so eligibleEmployees[0] exists
			// whenever the check passed.
			eligibleEmployees = new List<Employee>(player.GetPersonnelAvailable(_employeeTypeToUseInNextApply));
		}
		else
		{
			eligibleEmployees = new List<Employee>(player.GetAllActiveEmployeesFromGroup(_employeeTypeToUseInNextApply));
		}
		eligibleEmployees.Shuffle(spmRandom);
		Employee employee = eligibleEmployees[0];
		if (_employeeTypeToUseInNextApply == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
		{
			string medicalExamText = gameWorld.GetCommonGameWorldOrUIString("MEDICAL_EXAM_TEAM");
			// The agency enum value is appended to the key, so each agency looks up its own crew
			// term.
			string flightCrewTypeText = gameWorld.GetCommonGameWorldOrUIString("FLIGHT_CREW_TYPE_SINGULAR_LOWERCASE-" + player.SpaceAgency);
			string heartConditionText = gameWorld.GetCommonGameWorldOrUIString("DEVELOPED_HEART_CONDITION");
			newsItemOutputMessage = medicalExamText + " " + flightCrewTypeText + employee.Name + " " + heartConditionText;
		}
		else
		{
			string employeeText = gameWorld.GetCommonGameWorldOrUIString("EMPLOYEE");
			string dismissedText = gameWorld.GetCommonGameWorldOrUIString("DISMISSED_DUE_TO_INABILITY");
			string employeeGroupTypeAsString = PersonnelManager.GetEmployeeGroupTypeAsString(_employeeTypeToUseInNextApply, gameWorld, player.SpaceAgency);
			newsItemOutputMessage = employeeText + " " + employee.Name + " (" + employeeGroupTypeAsString + ") " + dismissedText;
		}
		player.DismissEmployee(employee, _employeeTypeToUseInNextApply, gameWorld.CurrYear, gameWorld.CurrPeriod);
	}
}
