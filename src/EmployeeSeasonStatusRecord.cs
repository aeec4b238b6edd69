/*
 * Keeps one employee's status for one season as a year, a period and a status value, along with a
 * skill index and an assignment name that only some statuses use. ToString builds a localized line
 * through GameWorld string lookups. SaveData and LoadData write and read the same five attributes
 * of one XML element, so a record saved by SaveData loads back with equal values.
 */
using System;
using System.Xml;

/// <summary>
/// What an employee did during one season, listed by the museum's employee details.
/// </summary>
public class EmployeeSeasonStatusRecord
{
	public enum StatusT
	{
		Available,
		Assigned,
		RestSeason,
		BasicTraining,
		AdvancedTraining,
		PermanentAdvancedTraining,
		Unavailable
	}

	public int Year;
	public int Period;
	public StatusT Status;
	/// <summary>
	/// The skill trained, for the advanced training statuses.
	/// </summary>
	public int SpecialtyIndex;
	/// <summary>
	/// The assignment's name, for Assigned.
	/// </summary>
	public string Assignment = string.Empty;

	/// <summary>
	/// The parameterless constructor leaves Year, Period and SpecialtyIndex at 0 and Status at
	/// Available, its first value; LoadData then sets every field.
	/// </summary>
	public EmployeeSeasonStatusRecord()
	{
	}

	public EmployeeSeasonStatusRecord(int year, int period, StatusT status, int specialtyIndex, string assignment)
	{
		Year = year;
		Period = period;
		Status = status;
		SpecialtyIndex = specialtyIndex;
		Assignment = assignment;
	}

	/// <summary>
	/// For example "1958Q2: advanced training (Booster)", the date written as the museum records do.
	/// </summary>
	public string ToString(PersonnelManager.EmployeeTypeT employeeType, GameWorld gameWorld)
	{
		// Every status shares this prefix, and Period is written as stored, with no range check.
		string s = Year + "Q" + Period + ": ";
		switch (Status)
		{
		case StatusT.Available:		return s + gameWorld.GetCommonGameWorldOrUIString("AVAILABLE");
		case StatusT.Assigned:		return s + gameWorld.GetCommonGameWorldOrUIString("ASSIGNED") + " (" + Assignment + ")";
		case StatusT.RestSeason:	return s + gameWorld.GetCommonGameWorldOrUIString("IN_REST_SEASON");
		case StatusT.BasicTraining:	return s + gameWorld.GetCommonGameWorldOrUIString("BASIC_LOWERCASE") + " " + gameWorld.GetCommonGameWorldOrUIString("TRAINING_LOWERCASE");
		case StatusT.Unavailable:	return s + gameWorld.GetCommonGameWorldOrUIString("CURRENTLY_UNAVAILABLE");
		}
		// Only AdvancedTraining and PermanentAdvancedTraining reach this point, because the switch
		// returns for every other status. Both name the trained skill, looked up for the given
		// employee type, and only the permanent one gets the extra word.
		s += gameWorld.GetCommonGameWorldOrUIString("ADVANCED_LOWERCASE") + " " + gameWorld.GetCommonGameWorldOrUIString("TRAINING_LOWERCASE") +
		     " (" + Employee.GetSkillCompetencyName(gameWorld, employeeType, SpecialtyIndex) + ")";
		return Status == StatusT.PermanentAdvancedTraining ? s + " " + gameWorld.GetCommonGameWorldOrUIString("PERMANENT") : s;
	}

	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement xmlNode = doc.CreateElement("EmployeeSeasonStatusRecord");
		xmlNode.SetAttribute("Year", Year.ToString());
		xmlNode.SetAttribute("Period", Period.ToString());
		xmlNode.SetAttribute("Status", Status.ToString());
		xmlNode.SetAttribute("SpecialtyIndex", SpecialtyIndex.ToString());
		xmlNode.SetAttribute("Assignment", Assignment);
		return xmlNode;
	}

	public void LoadData(XmlNode xmlNode)
	{
		Year = int.Parse(xmlNode.Attributes["Year"].InnerText);
		Period = int.Parse(xmlNode.Attributes["Period"].InnerText);
		// Enum.Parse takes the name that SaveData wrote with Status.ToString(). An unknown name or
		// a missing attribute throws, and fields read before it keep their new values.
		Status = (StatusT)Enum.Parse(typeof(StatusT), xmlNode.Attributes["Status"].InnerText);
		SpecialtyIndex = int.Parse(xmlNode.Attributes["SpecialtyIndex"].InnerText);
		// An empty Assignment is saved as an empty attribute and comes back as an empty string.
		Assignment = xmlNode.Attributes["Assignment"].InnerText;
	}
}
