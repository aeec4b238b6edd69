/*
 * Keeps all-time bests for one employee group: the top competency in each of five skills, and the
 * top average skill, morale, learning potential and salary, each with the holder's global ID, year
 * and quarter. Update scans every active and inactive employee of the group and offers each value
 * to the matching GlobalIDAmountAndDateRecord, which keeps only a strictly larger one. SaveData
 * and LoadData share one element layout, including wrapper names that differ from the field names.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class PersonnelGroupMuseumRecord
{
    public PersonnelManager.EmployeeTypeT EmployeeType;

    /// <summary>
    /// One slot per skill index 0 to 4, matching the indexes Update passes to GetSkillCompetency.
    /// </summary>
    public GlobalIDAmountAndDateRecord[] MostSkilledEmployeesGlobalIDs = new GlobalIDAmountAndDateRecord[5];

    public GlobalIDAmountAndDateRecord EmployeeWithHighestAvgSkillsGlobalID = new GlobalIDAmountAndDateRecord();

    public GlobalIDAmountAndDateRecord EmployeeWithHighestMorale = new GlobalIDAmountAndDateRecord();

    public GlobalIDAmountAndDateRecord EmployeeWithHighestLearningPotential = new GlobalIDAmountAndDateRecord();

    public GlobalIDAmountAndDateRecord EmployeeWithHighestSalary = new GlobalIDAmountAndDateRecord();

    public PersonnelGroupMuseumRecord(PersonnelManager.EmployeeTypeT employeeType)
    {
        this.EmployeeType = employeeType;
        // The single-record fields are created by their initializers, so only the array slots need
        // filling here.
        for (int i = 0; i < this.MostSkilledEmployeesGlobalIDs.Length; i++)
        {
            this.MostSkilledEmployeesGlobalIDs[i] = new GlobalIDAmountAndDateRecord();
        }
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElement = doc.CreateElement("PersonnelGroupMuseumRecord");
        XmlElement xmlElement2 = doc.CreateElement("EmployeeType");
        // The type is written as its enum member name and parsed back by name in LoadData.
        xmlElement2.InnerText = this.EmployeeType.ToString();
        xmlElement.AppendChild(xmlElement2);
        xmlElement2 = doc.CreateElement("MostSkilledEmployeesGlobalIDs");
        for (int i = 0; i < this.MostSkilledEmployeesGlobalIDs.Length; i++)
        {
            // Each skill record sits inside its own Competency element, which gives the path
            // MostSkilledEmployeesGlobalIDs/Competency/GlobalIDAmountAndDateRecord.
            XmlElement xmlElement3 = doc.CreateElement("Competency");
            xmlElement3.AppendChild(this.MostSkilledEmployeesGlobalIDs[i].SaveData(doc));
            xmlElement2.AppendChild(xmlElement3);
        }
        xmlElement.AppendChild(xmlElement2);
        xmlElement2 = doc.CreateElement("EmployeeWithHighestAvgSkillsGlobalID");
        xmlElement2.AppendChild(this.EmployeeWithHighestAvgSkillsGlobalID.SaveData(doc));
        xmlElement.AppendChild(xmlElement2);
        // The element names EmployeeWithHighestMoraleEver and EmployeeWithHighestSalaryEver carry
        // an Ever suffix that the fields lack. LoadData uses the same suffixed names, so renaming
        // one means changing both.
        xmlElement2 = doc.CreateElement("EmployeeWithHighestMoraleEver");
        xmlElement2.AppendChild(this.EmployeeWithHighestMorale.SaveData(doc));
        xmlElement.AppendChild(xmlElement2);
        xmlElement2 = doc.CreateElement("EmployeeWithHighestLearningPotential");
        xmlElement2.AppendChild(this.EmployeeWithHighestLearningPotential.SaveData(doc));
        xmlElement.AppendChild(xmlElement2);
        xmlElement2 = doc.CreateElement("EmployeeWithHighestSalaryEver");
        xmlElement2.AppendChild(this.EmployeeWithHighestSalary.SaveData(doc));
        xmlElement.AppendChild(xmlElement2);
        return xmlElement;
    }

    public void LoadData(XmlNode xmlPersonnelGroupMuseumRecordNode)
    {
        XmlNode xmlNode = xmlPersonnelGroupMuseumRecordNode.SelectSingleNode("EmployeeType");
        this.EmployeeType = (PersonnelManager.EmployeeTypeT)Enum.Parse(typeof(PersonnelManager.EmployeeTypeT), xmlNode.InnerText);
        XmlNodeList xmlNodeList = xmlPersonnelGroupMuseumRecordNode.SelectNodes("MostSkilledEmployeesGlobalIDs/Competency/GlobalIDAmountAndDateRecord");
        // Skill records are filled by document position; with fewer than five nodes, the rest keep
        // their current values.
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            this.MostSkilledEmployeesGlobalIDs[i].LoadData(xmlNodeList[i]);
        }
        // Each of the four single records must be present under its wrapper, because the node
        // found here goes straight to LoadData.
        xmlNode = xmlPersonnelGroupMuseumRecordNode.SelectSingleNode("EmployeeWithHighestAvgSkillsGlobalID/GlobalIDAmountAndDateRecord");
        this.EmployeeWithHighestAvgSkillsGlobalID.LoadData(xmlNode);
        xmlNode = xmlPersonnelGroupMuseumRecordNode.SelectSingleNode("EmployeeWithHighestMoraleEver/GlobalIDAmountAndDateRecord");
        this.EmployeeWithHighestMorale.LoadData(xmlNode);
        xmlNode = xmlPersonnelGroupMuseumRecordNode.SelectSingleNode("EmployeeWithHighestLearningPotential/GlobalIDAmountAndDateRecord");
        this.EmployeeWithHighestLearningPotential.LoadData(xmlNode);
        xmlNode = xmlPersonnelGroupMuseumRecordNode.SelectSingleNode("EmployeeWithHighestSalaryEver/GlobalIDAmountAndDateRecord");
        this.EmployeeWithHighestSalary.LoadData(xmlNode);
    }

    public void Update(Player player, int currYear, int currPeriod)
    {
        // Because inactive employees are included, dismissed, resigning, retiring and fallen staff
        // can still set or keep records.
        List<ActiveOrInactiveEmployee> allActiveAndInactiveEmployeesFromGroup = player.GetAllActiveAndInactiveEmployeesFromGroup(this.EmployeeType);
        foreach (ActiveOrInactiveEmployee current in allActiveAndInactiveEmployeesFromGroup)
        {
            Employee employee = current.Employee;
            for (int i = 0; i < 5; i++)
            {
                // Each employee is tried against every skill slot. For example, if two employees
                // in turn show competency 7 for the same skill, the first one's ID stays, while a
                // later 8 takes the record.
                this.MostSkilledEmployeesGlobalIDs[i].CompareNewValueAndUpdateIfGreater(employee.GetSkillCompetency(i), employee.GlobalID, currYear, currPeriod);
            }
            this.EmployeeWithHighestAvgSkillsGlobalID.CompareNewValueAndUpdateIfGreater(employee.GetAverageSkillCompetency(), employee.GlobalID, currYear, currPeriod);
            this.EmployeeWithHighestMorale.CompareNewValueAndUpdateIfGreater(employee.Morale, employee.GlobalID, currYear, currPeriod);
            this.EmployeeWithHighestLearningPotential.CompareNewValueAndUpdateIfGreater(employee.LearningPotential, employee.GlobalID, currYear, currPeriod);
            this.EmployeeWithHighestSalary.CompareNewValueAndUpdateIfGreater(employee.Salary, employee.GlobalID, currYear, currPeriod);
        }
    }
}
