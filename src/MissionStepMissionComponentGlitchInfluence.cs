/*
 * Pairs an integer ID with a float influence factor and serializes the pair as two attributes of
 * one XML element. The factor goes through the invariant culture in both directions, so a value
 * like 0.5 round-trips on any locale.
 */
using System.Globalization;
using System.Xml;

public class MissionStepMissionComponentGlitchInfluence
{
    private int _ID;
    private float _influenceFactor;

    /// <summary>
    /// Leaves the ID and the factor at zero until LoadData or the setters assign them.
    /// </summary>
    public MissionStepMissionComponentGlitchInfluence()
    {
    }

    public MissionStepMissionComponentGlitchInfluence(int ID, float InfluenceFactor)
    {
        this._ID = ID;
        this._influenceFactor = InfluenceFactor;
    }

    public int ID
    {
        get
        {
            return this._ID;
        }
        set
        {
            this._ID = value;
        }
    }

    public float InfluenceFactor
    {
        get
        {
            return this._influenceFactor;
        }
        set
        {
            this._influenceFactor = value;
        }
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElement = doc.CreateElement("MissionStepMissionComponentGlitchInfluence");
        xmlElement.SetAttribute("ID", this._ID.ToString());
        xmlElement.SetAttribute("InfluenceFactor", this._influenceFactor.ToString(CultureInfo.InvariantCulture));
        return xmlElement;
    }

    public void LoadData(XmlNode xmlNode)
    {
        // Both attributes must be present on the node; LoadData overwrites whatever the
        // constructor set.
        this._ID = int.Parse(xmlNode.Attributes["ID"].InnerText);
        this._influenceFactor = float.Parse(xmlNode.Attributes["InfluenceFactor"].InnerText, CultureInfo.InvariantCulture);
    }
}
