/*
 * Wraps one mission step outcome and saves or loads it as an attribute of one XML element.
 */
using System;
using System.Xml;

public class MissionStepRecord
{
    private MissionStepOutcome.MissionStepOutcomeT _missionStepOutcome;

    /// <summary>
    /// Leaves the outcome at the enum's zero value, MSN_STEP_OUTCOME_NOT_PERFORMED.
    /// </summary>
    public MissionStepRecord()
    {
    }

    public MissionStepRecord(MissionStepOutcome.MissionStepOutcomeT missionStepOutcome)
    {
        this._missionStepOutcome = missionStepOutcome;
    }

    public MissionStepOutcome.MissionStepOutcomeT MissionStepOutcome
    {
        get
        {
            return this._missionStepOutcome;
        }
        set
        {
            this._missionStepOutcome = value;
        }
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElement = doc.CreateElement("MissionStepRecord");
        // Writes the member name, not the number. LoadData parses that name back, so a file
        // holding a name the enum no longer has fails to load.
        xmlElement.SetAttribute("MissionStepOutcome", this._missionStepOutcome.ToString());
        return xmlElement;
    }

    public void LoadData(XmlNode xmlNode)
    {
        this._missionStepOutcome = (MissionStepOutcome.MissionStepOutcomeT)Enum.Parse(typeof(MissionStepOutcome.MissionStepOutcomeT), xmlNode.Attributes["MissionStepOutcome"].InnerText);
    }
}
