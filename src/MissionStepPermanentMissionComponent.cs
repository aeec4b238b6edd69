/*
 * Holds a mission component's string ID and an integer service life, can copy both from another
 * instance, and saves or loads them as attributes of one XML element.
 */
using System.Xml;

public class MissionStepPermanentMissionComponent
{
    private string _missionComponentID;
    private int _serviceLife;

    public MissionStepPermanentMissionComponent()
    {
    }

    /// <summary>
    /// Copies field by field. The ID string reference is shared, and because strings are immutable,
    /// a later change to the copy's ID never reaches the source.
    /// </summary>
    public MissionStepPermanentMissionComponent(MissionStepPermanentMissionComponent kMissionStepPermanentMissionComponent)
    {
        this._missionComponentID = kMissionStepPermanentMissionComponent._missionComponentID;
        this._serviceLife = kMissionStepPermanentMissionComponent._serviceLife;
    }

    public string MissionComponentID
    {
        get
        {
            return this._missionComponentID;
        }
        set
        {
            this._missionComponentID = value;
        }
    }

    public int ServiceLife
    {
        get
        {
            return this._serviceLife;
        }
        set
        {
            this._serviceLife = value;
        }
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElement = doc.CreateElement("MissionStepPermanentMissionComponent");
        xmlElement.SetAttribute("ID", this._missionComponentID.ToString());
        xmlElement.SetAttribute("ServiceLife", this._serviceLife.ToString());
        return xmlElement;
    }

    public void LoadData(XmlNode xmlNode)
    {
        // The XML attribute is named ID, not MissionComponentID, and it is read back as text
        // without parsing.
        this._missionComponentID = xmlNode.Attributes["ID"].InnerText;
        this._serviceLife = int.Parse(xmlNode.Attributes["ServiceLife"].InnerText);
    }
}
