/*
 * Groups the headquarters records with one personnel record per employee type, and passes saving,
 * loading and updating on to each of them. Each group is stored at the index equal to its
 * EmployeeTypeT value, which GetPersonnelGroupMuseumRecord relies on.
 */
using System.Collections.Generic;
using System.Xml;

public class MuseumRecords
{
    private MuseumRecordHQ _museumRecordHQ = new MuseumRecordHQ();

    private List<PersonnelGroupMuseumRecord> _personnelGroupMuseumRecords = new List<PersonnelGroupMuseumRecord>();

    public MuseumRecords()
    {
        // Creates groups for employee types 0, 1 and 2; a type value of 3 or more makes
        // GetPersonnelGroupMuseumRecord throw ArgumentOutOfRangeException.
        for (int i = 0; i < 3; i++)
        {
            this._personnelGroupMuseumRecords.Add(new PersonnelGroupMuseumRecord((PersonnelManager.EmployeeTypeT)i));
        }
    }

    public MuseumRecordHQ MuseumRecordHQ
    {
        get
        {
            return this._museumRecordHQ;
        }
    }

    public PersonnelGroupMuseumRecord GetPersonnelGroupMuseumRecord(PersonnelManager.EmployeeTypeT employeeType)
    {
        return this._personnelGroupMuseumRecords[(int)employeeType];
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElement = doc.CreateElement("MuseumRecords");
        xmlElement.AppendChild(this._museumRecordHQ.SaveData(doc));
        XmlElement xmlElement2 = doc.CreateElement("PersonnelGroupsMuseumRecords");
        for (int i = 0; i < this._personnelGroupMuseumRecords.Count; i++)
        {
            xmlElement2.AppendChild(this._personnelGroupMuseumRecords[i].SaveData(doc));
        }
        xmlElement.AppendChild(xmlElement2);
        return xmlElement;
    }

    public void LoadData(XmlNode xmlMuseumRecordsNode)
    {
        XmlNode xmlNode = xmlMuseumRecordsNode.SelectSingleNode("MuseumRecordHQ");
        // A missing MuseumRecordHQ or PersonnelGroupsMuseumRecords node leaves the constructor's
        // defaults in place.
        if (xmlNode != null)
        {
            this._museumRecordHQ.LoadData(xmlNode);
        }
        xmlNode = xmlMuseumRecordsNode.SelectSingleNode("PersonnelGroupsMuseumRecords");
        if (xmlNode != null)
        {
            XmlNodeList xmlNodeList = xmlNode.SelectNodes("PersonnelGroupMuseumRecord");
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                // Loaded groups replace the three built by the constructor, at the same indexes.
                PersonnelGroupMuseumRecord personnelGroupMuseumRecord = new PersonnelGroupMuseumRecord((PersonnelManager.EmployeeTypeT)i);
                // LoadData overwrites the type passed to the constructor with the EmployeeType
                // element read from the node.
                personnelGroupMuseumRecord.LoadData(xmlNodeList[i]);
                // Assigning through the indexer needs i to be below the list's count of three, so
                // at most three saved groups can be read.
                this._personnelGroupMuseumRecords[i] = personnelGroupMuseumRecord;
            }
        }
    }

    public void Update(Player player, ProgramsManager programsManager, int currYear, int currPeriod)
    {
        // The same year and period go to every record, so all marks set in one call share a date.
        this._museumRecordHQ.Update(player, programsManager, currYear, currPeriod);
        for (int i = 0; i < this._personnelGroupMuseumRecords.Count; i++)
        {
            this._personnelGroupMuseumRecords[i].Update(player, currYear, currPeriod);
        }
    }
}
