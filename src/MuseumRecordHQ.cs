/*
 * Keeps headquarters high-water marks: the most programs opened in one season and the most open at
 * once, for each program type, and the most mission components held, for each skill. Each call to
 * Update asks the player for the current counts, and each AmountAndDateRecord keeps the larger
 * value along with the year and quarter it occurred. SaveData and LoadData write and read the
 * three arrays in slot order, each under a wrapper element of the same name.
 */
using System.Xml;

public class MuseumRecordHQ
{
    /// <summary>
    /// Values 0 to 3 double as indexes into the two program arrays; NumProgramsTypes equals 4,
    /// matching the literal length of those arrays.
    /// </summary>
    public enum ProgramType
    {
        Invalid = -1,
        Robotic,
        Crewed,
        RocketProgram,
        RoboticCrewedAndRocketProgram,
        NumProgramsTypes
    }

    public AmountAndDateRecord[] MaximumNumberOfProgramsOpenedDuringASeason = new AmountAndDateRecord[4];

    public AmountAndDateRecord[] MaximumNumberOfSimultaneouslyActivePrograms = new AmountAndDateRecord[4];

    /// <summary>
    /// Five slots, indexed in Update by SETEmployee.SETEmployeeSkillT values 0 to 4.
    /// </summary>
    public AmountAndDateRecord[] MaximumNumberOfSimultaneouslyActiveMissionComponents = new AmountAndDateRecord[5];

    public MuseumRecordHQ()
    {
        // Fills every slot because Update and LoadData call methods on each element directly.
        for (int i = 0; i < 4; i++)
        {
            this.MaximumNumberOfProgramsOpenedDuringASeason[i] = new AmountAndDateRecord();
            this.MaximumNumberOfSimultaneouslyActivePrograms[i] = new AmountAndDateRecord();
        }
        for (int j = 0; j < this.MaximumNumberOfSimultaneouslyActiveMissionComponents.Length; j++)
        {
            this.MaximumNumberOfSimultaneouslyActiveMissionComponents[j] = new AmountAndDateRecord();
        }
    }

    /// <summary>
    /// Maps the local program type to the ProgramCategoryGroupIDT that the player's counting
    /// methods take; Invalid and NumProgramsTypes map to ProgramCategoryGroupIDT.Invalid.
    /// </summary>
    private ProgramCategoryGroupIDT ProgramTypeToProgramCategoryGroupIDType(MuseumRecordHQ.ProgramType programType)
    {
        switch (programType)
        {
        case MuseumRecordHQ.ProgramType.Robotic:
            return ProgramCategoryGroupIDT.Robotic;
        case MuseumRecordHQ.ProgramType.Crewed:
            return ProgramCategoryGroupIDT.Crewed;
        case MuseumRecordHQ.ProgramType.RocketProgram:
            return ProgramCategoryGroupIDT.RocketProgram;
        case MuseumRecordHQ.ProgramType.RoboticCrewedAndRocketProgram:
            return ProgramCategoryGroupIDT.RoboticCrewedAndRocketProgram;
        default:
            return ProgramCategoryGroupIDT.Invalid;
        }
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElement = doc.CreateElement("MuseumRecordHQ");
        // Each record is nested twice, as
        // MaximumNumberOfProgramsOpenedDuringASeason/MaximumNumberOfProgramsOpenedDuringASeason/AmountAndDateRecord,
        // which is the path LoadData selects.
        XmlElement xmlElement2 = doc.CreateElement("MaximumNumberOfProgramsOpenedDuringASeason");
        for (int i = 0; i < this.MaximumNumberOfProgramsOpenedDuringASeason.Length; i++)
        {
            XmlElement xmlElement3 = doc.CreateElement("MaximumNumberOfProgramsOpenedDuringASeason");
            xmlElement3.AppendChild(this.MaximumNumberOfProgramsOpenedDuringASeason[i].SaveData(doc));
            xmlElement2.AppendChild(xmlElement3);
        }
        xmlElement.AppendChild(xmlElement2);
        xmlElement2 = doc.CreateElement("MaximumNumberOfSimultaneouslyActivePrograms");
        for (int j = 0; j < this.MaximumNumberOfSimultaneouslyActivePrograms.Length; j++)
        {
            XmlElement xmlElement3 = doc.CreateElement("MaximumNumberOfSimultaneouslyActivePrograms");
            xmlElement3.AppendChild(this.MaximumNumberOfSimultaneouslyActivePrograms[j].SaveData(doc));
            xmlElement2.AppendChild(xmlElement3);
        }
        xmlElement.AppendChild(xmlElement2);
        xmlElement2 = doc.CreateElement("MaximumNumberOfSimultaneouslyActiveMissionComponents");
        for (int k = 0; k < this.MaximumNumberOfSimultaneouslyActiveMissionComponents.Length; k++)
        {
            XmlElement xmlElement3 = doc.CreateElement("MaximumNumberOfSimultaneouslyActiveMissionComponents");
            xmlElement3.AppendChild(this.MaximumNumberOfSimultaneouslyActiveMissionComponents[k].SaveData(doc));
            xmlElement2.AppendChild(xmlElement3);
        }
        xmlElement.AppendChild(xmlElement2);
        return xmlElement;
    }

    public void LoadData(XmlNode xmlPersonnelGroupMuseumRecordNode)
    {
        // Nodes are matched to slots by position, so document order must follow array order. When
        // there are fewer nodes than slots, the remaining slots keep their current values.
        XmlNodeList xmlNodeList = xmlPersonnelGroupMuseumRecordNode.SelectNodes("MaximumNumberOfProgramsOpenedDuringASeason/MaximumNumberOfProgramsOpenedDuringASeason/AmountAndDateRecord");
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            this.MaximumNumberOfProgramsOpenedDuringASeason[i].LoadData(xmlNodeList[i]);
        }
        xmlNodeList = xmlPersonnelGroupMuseumRecordNode.SelectNodes("MaximumNumberOfSimultaneouslyActivePrograms/MaximumNumberOfSimultaneouslyActivePrograms/AmountAndDateRecord");
        for (int j = 0; j < xmlNodeList.Count; j++)
        {
            this.MaximumNumberOfSimultaneouslyActivePrograms[j].LoadData(xmlNodeList[j]);
        }
        xmlNodeList = xmlPersonnelGroupMuseumRecordNode.SelectNodes("MaximumNumberOfSimultaneouslyActiveMissionComponents/MaximumNumberOfSimultaneouslyActiveMissionComponents/AmountAndDateRecord");
        for (int k = 0; k < xmlNodeList.Count; k++)
        {
            this.MaximumNumberOfSimultaneouslyActiveMissionComponents[k].LoadData(xmlNodeList[k]);
        }
    }

    public void Update(Player player, ProgramsManager programsManager, int currYear, int currPeriod)
    {
        for (int i = 0; i < this.MaximumNumberOfProgramsOpenedDuringASeason.Length; i++)
        {
            // The loop index is the ProgramType, so slot 0 tracks Robotic and slot 3 tracks the
            // combined RoboticCrewedAndRocketProgram group.
            MuseumRecordHQ.ProgramType programType = (MuseumRecordHQ.ProgramType)i;
            // Counts arrive as integers and are widened to float to fit AmountAndDateRecord. For
            // example, 3 programs opened last season replaces a stored 2, while another 3 keeps
            // the old date.
            float newAmount = (float)player.GetNumberOfProgramsOpenedLastSeason(this.ProgramTypeToProgramCategoryGroupIDType(programType), programsManager);
            this.MaximumNumberOfProgramsOpenedDuringASeason[i].CompareNewValueAndUpdateIfGreater(newAmount, currYear, currPeriod);
            newAmount = (float)player.GetNumberOfOpenedRoboticAndCrewedPrograms(this.ProgramTypeToProgramCategoryGroupIDType(programType), programsManager);
            this.MaximumNumberOfSimultaneouslyActivePrograms[i].CompareNewValueAndUpdateIfGreater(newAmount, currYear, currPeriod);
        }
        for (int j = 0; j < 5; j++)
        {
            // The index is cast to a skill type, so slot j counts the player's mission components
            // for skill j.
            float newAmount = (float)player.GetNumberOfMissionComponents((SETEmployee.SETEmployeeSkillT)j);
            this.MaximumNumberOfSimultaneouslyActiveMissionComponents[j].CompareNewValueAndUpdateIfGreater(newAmount, currYear, currPeriod);
        }
    }
}
