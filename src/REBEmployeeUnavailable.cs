/*
 * Random event that marks one employee of a randomly chosen group as unavailable and reports it in
 * the news as illness. AppliesToCurrentSituation stores the chosen type in a field under the same
 * rules as the dismissal and resignation events, and Apply depends on that stored type. Apply
 * draws a random eligible employee and passes the type and that employee's ID to
 * SetEmployeeUnavailable with a value of 1.
 */
using System.Collections.Generic;

public class REBEmployeeUnavailable : RandomAndDecisionEventBase
{
	private PersonnelManager.EmployeeTypeT _employeeTypeToUseInNextApply;

	public REBEmployeeUnavailable()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		foreach (PersonnelManager.EmployeeTypeT employeeType in shuffledListOfEmployeeTypes)
		{
			_employeeTypeToUseInNextApply = employeeType;
			if (player.GetPersonnelCount(_employeeTypeToUseInNextApply) <= 0)
			{
				continue;
			}
			if (employeeType == PersonnelManager.EmployeeTypeT.SET || employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
			{
				return true;
			}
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
		// Astronauts are drawn only from those who are available, matching the check; other groups
		// draw from all active employees.
		if (_employeeTypeToUseInNextApply == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
		{
			eligibleEmployees = new List<Employee>(player.GetPersonnelAvailable(_employeeTypeToUseInNextApply));
		}
		else
		{
			eligibleEmployees = new List<Employee>(player.GetAllActiveEmployeesFromGroup(_employeeTypeToUseInNextApply));
		}
		eligibleEmployees.Shuffle(spmRandom);
		Employee employee = eligibleEmployees[0];
		string employeeText = gameWorld.GetCommonGameWorldOrUIString("EMPLOYEE");
		string illUnavailableText = gameWorld.GetCommonGameWorldOrUIString("ILL_UNAVAILABLE");
		string employeeGroupTypeAsString = PersonnelManager.GetEmployeeGroupTypeAsString(_employeeTypeToUseInNextApply, gameWorld, player.SpaceAgency);
		newsItemOutputMessage = employeeText + " " + employee.Name + " (" + employeeGroupTypeAsString + ") " + illUnavailableText;
		// Unlike the dismissal event, the employee is addressed here by type and ID rather than
		// passed as an object.
		player.SetEmployeeUnavailable(_employeeTypeToUseInNextApply, employee.ID, 1);
	}
}
