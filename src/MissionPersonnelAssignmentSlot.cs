/*
 * Records which employee, by type and ID, fills a position and which skill index it uses. The
 * setters are private, so the values come only from the three-argument constructor or from
 * LoadData reading the attributes that SaveData wrote.
 */
using System;
using System.Xml;

/// <summary>
/// One filled flight controller or flight crew position of a scheduled mission: who fills it and
/// with which skill.
/// </summary>
public class MissionPersonnelAssignmentSlot
{
	public PersonnelManager.EmployeeTypeT EmployeeType { get; private set; }
	public int EmployeeID { get; private set; }
	public int SkillUsedIndex { get; private set; }

	/// <summary>
	/// Leaves the type at its default and both ints at 0 until LoadData runs.
	/// </summary>
	public MissionPersonnelAssignmentSlot()
	{
	}

	public MissionPersonnelAssignmentSlot(PersonnelManager.EmployeeTypeT employeeType, int employeeID, int skillUsedIndex)
	{
		EmployeeType = employeeType;
		EmployeeID = employeeID;
		SkillUsedIndex = skillUsedIndex;
	}

	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement xmlNode = doc.CreateElement("MissionPersonnelAssignmentSlot");
		xmlNode.SetAttribute("EmployeeType", EmployeeType.ToString());
		xmlNode.SetAttribute("EmployeeID", EmployeeID.ToString());
		xmlNode.SetAttribute("SkillUsedIndex", SkillUsedIndex.ToString());
		return xmlNode;
	}

	public void LoadData(XmlNode xmlNode)
	{
		EmployeeType = (PersonnelManager.EmployeeTypeT)Enum.Parse(typeof(PersonnelManager.EmployeeTypeT), xmlNode.Attributes["EmployeeType"].InnerText);
		EmployeeID = int.Parse(xmlNode.Attributes["EmployeeID"].InnerText);
		SkillUsedIndex = int.Parse(xmlNode.Attributes["SkillUsedIndex"].InnerText);
	}
}
