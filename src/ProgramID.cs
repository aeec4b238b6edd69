/*
 * Identifies a program by a category part and a program part, compared by value and written to and
 * read from XML attributes. Equals and GetHashCode both use the two parts, so equal IDs work as
 * the same dictionary key. ToString joins the parts with a dash, the form the string constructor
 * splits.
 */
using System;
using System.Xml;

public class ProgramID {
    private string
        _pgmCtgID,
        _pgmID;

    public ProgramID() {}

	public ProgramID(string pgmCtgID, string pgmID) {
        _pgmCtgID = pgmCtgID;
        _pgmID = pgmID;
    }

    public ProgramID(string programID) {
        // Only the first two pieces are used, so "A-B-C" gives category A and program B; a string
        // with no dash leaves both parts null.
        string[] parts = programID.Split(new char[] { '-' });
        if (parts.Length >= 2) {
            _pgmCtgID = parts[0];
            _pgmID = parts[1];
        }
    }

    public string PgmCtgID {
        get { return _pgmCtgID; }
        set { _pgmCtgID = value; }
    }
    public string PgmID {
        get { return _pgmID; }
        set { _pgmID = value; }
    }

    public override bool Equals(object obj) {
        // Any object that is not a ProgramID becomes null here and so compares unequal.
        return Equals(obj as ProgramID);
    }

    public bool Equals(ProgramID obj) {
        return (obj != null &&
            string.Equals(PgmCtgID, obj.PgmCtgID) && string.Equals(PgmID, obj.PgmID));
    }

    /// <summary>
    /// Either part may be null here and in Equals. Equal IDs have equal parts, so they get
    /// equal hashes.
    /// </summary>
    public override int GetHashCode() {
        return (_pgmCtgID == null ? 0 : _pgmCtgID.GetHashCode()) + (_pgmID == null ? 0 : _pgmID.GetHashCode());
    }

    #region Load / Save methods

    public XmlElement SaveData(XmlDocument doc) {
        XmlElement nodePID = doc.CreateElement("ProgramID");
        nodePID.SetAttribute("PgmCtgID", _pgmCtgID);
        nodePID.SetAttribute("PgmID", _pgmID);
        return nodePID;
    }

    public void LoadData(XmlNode xmlNode) {
        _pgmCtgID = xmlNode.Attributes["PgmCtgID"].InnerText;
        _pgmID = xmlNode.Attributes["PgmID"].InnerText;
    }

    #endregion

    #region ToString()

    public override string ToString() {
        return PgmCtgID + "-" + PgmID;
    }
    #endregion ToString()
}
