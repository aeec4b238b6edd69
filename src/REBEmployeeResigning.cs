using System.Collections.Generic;

public class REBEmployeeResigning : RandomAndDecisionEventBase
{
	private PersonnelManager.EmployeeTypeT _employeeTypeToUseInNextApply;

	public REBEmployeeResigning()
	{
	}

	/// <summary>
	/// Same rule as the dismissal event: any SET or mission control staff, or astronauts only when
	/// some are available.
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
		// Astronauts are drawn from the available ones only, matching the check above.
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
		string employeeGroupTypeAsString = PersonnelManager.GetEmployeeGroupTypeAsString(_employeeTypeToUseInNextApply, gameWorld, player.SpaceAgency);
		newsItemOutputMessage = commonGameWorldOrUIString + " " + employee.Name + " (" + employeeGroupTypeAsString + ") ";
		// GSA and NASA get the private-sector text and every other agency gets the other one.
		if (player.SpaceAgency == SpaceAgencyT.GSA || player.SpaceAgency == SpaceAgencyT.NASA)
		{
			newsItemOutputMessage += gameWorld.GetCommonGameWorldOrUIString("LEFT_PRIVATE_SECTOR");
		}
		else
		{
			newsItemOutputMessage += gameWorld.GetCommonGameWorldOrUIString("LEFT_PURSUE_INTERESTS");
		}
		// Resigns the employee last, after the name has been used in the message.
		player.ResignEmployee(employee, _employeeTypeToUseInNextApply, gameWorld.CurrYear, gameWorld.CurrPeriod);
	}
}
