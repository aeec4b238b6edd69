using System.Collections.Generic;

public class REBEmployeeUnavailable : RandomAndDecisionEventBase
{
	private PersonnelManager.EmployeeTypeT _employeeTypeToUseInNextApply;

	public REBEmployeeUnavailable()
	{
	}

	/// <summary>
	/// Same eligibility rule as the dismissal and resignation events.
	/// </summary>
	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		foreach (PersonnelManager.EmployeeTypeT item in shuffledListOfEmployeeTypes)
		{
			_employeeTypeToUseInNextApply = item;
			if (player.GetPersonnelCount(_employeeTypeToUseInNextApply) <= 0)
			{
				continue;
			}
			if (item == PersonnelManager.EmployeeTypeT.SET || item == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
			{
				return true;
			}
			if (item == PersonnelManager.EmployeeTypeT.ASTRONAUTS && player.GetPersonnelAvailableCount(_employeeTypeToUseInNextApply) > 0)
			{
				return true;
			}
		}
		return false;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<Employee> list;
		if (_employeeTypeToUseInNextApply == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
		{
			list = new List<Employee>(player.GetPersonnelAvailable(_employeeTypeToUseInNextApply));
		}
		else
		{
			list = new List<Employee>(player.GetAllActiveEmployeesFromGroup(_employeeTypeToUseInNextApply));
		}
		list.Shuffle(spmRandom);
		Employee employee = list[0];
		string commonGameWorldOrUIString = gameWorld.GetCommonGameWorldOrUIString("EMPLOYEE");
		string commonGameWorldOrUIString2 = gameWorld.GetCommonGameWorldOrUIString("ILL_UNAVAILABLE");
		string employeeGroupTypeAsString = PersonnelManager.GetEmployeeGroupTypeAsString(_employeeTypeToUseInNextApply, gameWorld, player.SpaceAgency);
		newsItemOutputMessage = commonGameWorldOrUIString + " " + employee.Name + " (" + employeeGroupTypeAsString + ") " + commonGameWorldOrUIString2;
		// Marks the chosen employee unavailable for one unit, passed as the last argument.
		player.SetEmployeeUnavailable(_employeeTypeToUseInNextApply, employee.ID, 1);
	}
}
