/*
 * Holds a hiring candidate's details as public fields, plus a private skill array sized by
 * PersonnelManager.NumSkillsCompetencies. It writes all of them to one XML element and reads them
 * back. AttributesHaveBeenSet is saved with the rest, so a loaded candidate keeps its flag along
 * with its values.
 */
using System;
using System.Xml;

/// <summary>
/// A person who can be hired. Name, sex and portrait come from the candidates file; the other
/// values are rolled by the PersonnelManager the first time the candidate is offered, then kept
/// (and saved) so the same person is offered again unchanged.
/// </summary>
public class PersonnelCandidate
{
	public int GlobalID;
	public string Name;
	public int Age;
	public int Salary;
	public int Morale;
	public int LearningPotential;
	public Employee.SexT Sex;
	public bool HasOwnPortrait;
	public int GenericPortraitID;
	public bool AttributesHaveBeenSet;
	/// <summary>
	/// Outside this class the skills are reached only through the get and set methods and the
	/// copied array. LoadData replaces the array rather than filling it.
	/// </summary>
	private float[] _skillsCompetencies = new float[PersonnelManager.NumSkillsCompetencies];

	public float GetSkillCompetency(int skillIndex)
	{
		return _skillsCompetencies[skillIndex];
	}

	public void SetSkillCompetency(int skillIndex, float value)
	{
		_skillsCompetencies[skillIndex] = value;
	}

	public float[] GetAllSkillCompetencies()
	{
		// Returns a copy, so a caller that changes the returned array leaves the candidate's
		// skills unchanged.
		return (float[])_skillsCompetencies.Clone();
	}

	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement xmlNode = doc.CreateElement("PersonnelCandidate");
		xmlNode.SetAttribute("GlobalID", GlobalID.ToString());
		xmlNode.SetAttribute("Name", Name);
		xmlNode.SetAttribute("Age", Age.ToString());
		xmlNode.SetAttribute("Salary", Salary.ToString());
		xmlNode.SetAttribute("Morale", Morale.ToString());
		xmlNode.SetAttribute("LearningPotential", LearningPotential.ToString());
		xmlNode.SetAttribute("Sex", Sex.ToString());
		xmlNode.SetAttribute("HasOwnPortrait", HasOwnPortrait.ToString());
		xmlNode.SetAttribute("GenericPortraitID", GenericPortraitID.ToString());
		xmlNode.SetAttribute("AttributesHaveBeenSet", AttributesHaveBeenSet.ToString());
		// All skills go into one attribute, written by Employee.SkillsToString and read back by
		// Employee.SkillsFromString in LoadData.
		xmlNode.SetAttribute("SkillsCompetencies", Employee.SkillsToString(_skillsCompetencies));
		return xmlNode;
	}

	public void LoadData(XmlNode xmlNode)
	{
		GlobalID = int.Parse(xmlNode.Attributes["GlobalID"].InnerText);
		Name = xmlNode.Attributes["Name"].InnerText;
		Age = int.Parse(xmlNode.Attributes["Age"].InnerText);
		Salary = int.Parse(xmlNode.Attributes["Salary"].InnerText);
		Morale = int.Parse(xmlNode.Attributes["Morale"].InnerText);
		LearningPotential = int.Parse(xmlNode.Attributes["LearningPotential"].InnerText);
		Sex = (Employee.SexT)Enum.Parse(typeof(Employee.SexT), xmlNode.Attributes["Sex"].InnerText);
		// bool.Parse accepts the "True" or "False" text that bool.ToString wrote.
		HasOwnPortrait = bool.Parse(xmlNode.Attributes["HasOwnPortrait"].InnerText);
		GenericPortraitID = int.Parse(xmlNode.Attributes["GenericPortraitID"].InnerText);
		AttributesHaveBeenSet = bool.Parse(xmlNode.Attributes["AttributesHaveBeenSet"].InnerText);
		// The array from the save replaces the one made by the field initializer.
		_skillsCompetencies = Employee.SkillsFromString(xmlNode.Attributes["SkillsCompetencies"].InnerText);
	}
}
