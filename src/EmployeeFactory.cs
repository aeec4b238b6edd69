using System.Xml;

/// <summary>
/// Makes the employee class that goes with an employee type. INVALID gives null (inactive-employee
/// records made before their type is loaded).
/// </summary>
public static class EmployeeFactory
{
	public static Employee CreateEmployee(PersonnelManager.EmployeeTypeT employeeType)
	{
		switch (employeeType)
		{
		case PersonnelManager.EmployeeTypeT.ASTRONAUTS: return new AstronautEmployee();
		case PersonnelManager.EmployeeTypeT.MISSIONCONTROL: return new MissionControlEmployee();
		case PersonnelManager.EmployeeTypeT.SET: return new SETEmployee();
		default: return null;
		}
	}

	/// <summary>
	/// A copy of the employee as it is now, for the records of staff who left.
	/// </summary>
	public static Employee CreateEmployee(PersonnelManager.EmployeeTypeT employeeType, Employee employee)
	{
		Employee copy = CreateEmployee(employeeType);
		copy.LoadData(employee.SaveData(new XmlDocument()));
		return copy;
	}

	public static Employee CreateEmployee(PersonnelManager.EmployeeTypeT employeeType, int globalID, int employeeID, string name, int age,
	                                      float salary, int morale, int learningPotential, int periodJoined, int yearJoined,
	                                      float[] skillsCompetencies, Employee.SexT sex, bool hasOwnPortrait, int genericPortraitID)
	{
		switch (employeeType)
		{
		case PersonnelManager.EmployeeTypeT.ASTRONAUTS:
			return new AstronautEmployee(globalID, employeeID, name, age, salary, morale, learningPotential, periodJoined, yearJoined, skillsCompetencies, sex, hasOwnPortrait, genericPortraitID);
		case PersonnelManager.EmployeeTypeT.MISSIONCONTROL:
			return new MissionControlEmployee(globalID, employeeID, name, age, salary, morale, learningPotential, periodJoined, yearJoined, skillsCompetencies, sex, hasOwnPortrait, genericPortraitID);
		case PersonnelManager.EmployeeTypeT.SET:
			return new SETEmployee(globalID, employeeID, name, age, salary, morale, learningPotential, periodJoined, yearJoined, skillsCompetencies, sex, hasOwnPortrait, genericPortraitID);
		default:
			return null;
		}
	}
}
