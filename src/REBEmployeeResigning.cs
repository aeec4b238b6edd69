/*
 * Random event in which one employee of a randomly chosen group resigns, with a news line
 * announcing it. AppliesToCurrentSituation uses the same eligibility rules as the dismissal event:
 * SET and MISSIONCONTROL need any staff, astronauts need someone available, and other types are
 * never picked. Apply reads the stored type, shuffles the eligible employees and takes the first.
 * It builds the message and then calls ResignEmployee.
 */
using System.Collections.Generic;

public class REBEmployeeResigning : RandomAndDecisionEventBase
{
	private PersonnelManager.EmployeeTypeT _employeeTypeToUseInNextApply;

	public REBEmployeeResigning()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<PersonnelManager.EmployeeTypeT> shuffledListOfEmployeeTypes = PersonnelManager.GetShuffledListOfEmployeeTypes(spmRandom);
		foreach (PersonnelManager.EmployeeTypeT employeeType in shuffledListOfEmployeeTypes)
		{
			// The field is set before the count test, so it always names the last type examined.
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
		string employeeGroupTypeAsString = PersonnelManager.GetEmployeeGroupTypeAsString(_employeeTypeToUseInNextApply, gameWorld, player.SpaceAgency);
		// The message ends with a space, so the agency-specific reason appended below follows the
		// group name directly.
		newsItemOutputMessage = employeeText + " " + employee.Name + " (" + employeeGroupTypeAsString + ") ";
		// GSA and NASA players get the private-sector wording; every other agency gets
		// LEFT_PURSUE_INTERESTS.
		if (player.SpaceAgency == SpaceAgencyT.GSA || player.SpaceAgency == SpaceAgencyT.NASA)
		{
			newsItemOutputMessage += gameWorld.GetCommonGameWorldOrUIString("LEFT_PRIVATE_SECTOR");
		}
		else
		{
			newsItemOutputMessage += gameWorld.GetCommonGameWorldOrUIString("LEFT_PURSUE_INTERESTS");
		}
		player.ResignEmployee(employee, _employeeTypeToUseInNextApply, gameWorld.CurrYear, gameWorld.CurrPeriod);
	}
}
