/*
 * Pairs a SET employee ID with a mission component ID and round-trips both through XML attributes,
 * accepting the employee ID as element text when the attribute is absent.
 */
using System.Xml;

public class SETEmployeeAvailableBackAgain
{
    private int _employeeID;
    private string _missionComponentID = string.Empty;
    public int EmployeeID { get { return _employeeID; } set { _employeeID = value; } }
    public string MissionComponentID { get { return _missionComponentID; } set { _missionComponentID = value; } }
    public SETEmployeeAvailableBackAgain(int employeeID, string missionComponentID)
    {
        _employeeID = employeeID;
        _missionComponentID = missionComponentID;
    }
    public SETEmployeeAvailableBackAgain() { }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlNode = (XmlElement)doc.CreateElement("SETEmployeeAvailableBackAgain");

        xmlNode.SetAttribute("EmployeeID", _employeeID.ToString());
        // _missionComponentID must be non-null here, since ToString is called on it; the argument
        // constructor stores whatever it is given.
        xmlNode.SetAttribute("MissionComponentID", _missionComponentID.ToString());

        return xmlNode;
    } /* SaveData() */

    public void LoadData(XmlNode xmlNode)
    {
        XmlElement xmlElement = (XmlElement)xmlNode;
        if (xmlElement.HasAttribute("EmployeeID"))
        {
            _employeeID = int.Parse(xmlNode.Attributes["EmployeeID"].InnerText);
        }
        else
        {
            // Without an EmployeeID attribute, the ID is parsed from the element's own text, so
            // both forms load.
            _employeeID = int.Parse(xmlNode.InnerText);
        }

        // When MissionComponentID is absent, the field keeps its current value, which is an empty
        // string for an instance made by the parameterless constructor.
        if (xmlElement.HasAttribute("MissionComponentID"))
        {
            _missionComponentID = xmlNode.Attributes["MissionComponentID"].InnerText;
        }

    } /* LoadData () */
} /* class SETEmployeeAvailableBackAgain */
