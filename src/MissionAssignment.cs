/*
 * Describes a mission's staffing: an array of slots, each holding a speciality index, employee
 * type and name, plus a set of slot indices for flight directors.
 */
using System.Collections.Generic;

//Obfuscator: Name Change Ready
#pragma warning disable 414, 219

public class MissionAssignment 
{
	public MissionAssignmentSlot[] AssignmentsSlots;
	/// <summary>
	/// A HashSet, so adding an index twice keeps one entry.
	/// </summary>
	public HashSet<int> FlightDirectorsSlotsIndices = new HashSet<int>();
}

public class MissionAssignmentSlot
{
	public int SpecialityIndex;
	public PersonnelManager.EmployeeTypeT EmployeeType;
	public string Name;
	public MissionAssignmentSlot(int skillIndex, PersonnelManager.EmployeeTypeT employeeType, string name)
	{
		this.SpecialityIndex = skillIndex;
		this.EmployeeType = employeeType;
		this.Name = name;		
	}
}
#pragma warning restore 414, 219	
