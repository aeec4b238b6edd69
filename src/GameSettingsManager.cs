/*
 * Holds two kinds of game settings data. The first is four budget-review bounds, set once through
 * the constructor. The second is a list of default rocket IDs, keyed by a category ID, a program
 * ID and a configuration number, which round-trips through one flat XML element. SaveData writes
 * the rocket count and one numbered attribute per rocket. LoadData reads the count back and then
 * each numbered attribute, replacing whatever the list held.
 */
using System;
using System.Xml;
using System.Collections.Generic;

public class BudgetReviewConstants
{
    public int MinPrestigePoints;
    public float MinBudget;
    public int MaxPrestigePoints;
    public float MaxBudget;

    public BudgetReviewConstants(int minPrestigePoints, float minBudget, int maxPrestigePoints, float maxBudget)
    {
        MinPrestigePoints = minPrestigePoints;
        MinBudget = minBudget;
        MaxPrestigePoints = maxPrestigePoints;
        MaxBudget = maxBudget;
    }
} /* BudgetReviewConstants */

public class DefaultRocketsForMsnCnfg
{
    public string PgmCtgID;
    public string PgmID;
    public int MsnCnfgID;
    /// <summary>
    /// Order is kept through save and load: the entry at list index i is written as attribute
    /// DefaultRocket(i+1), so numbering on disk starts at 1.
    /// </summary>
    public List<string> DefaultRockets = new List<string>();

    /// <summary>
    /// Parameterless constructor for an instance that LoadData fills afterwards.
    /// </summary>
    public DefaultRocketsForMsnCnfg() { }

    public DefaultRocketsForMsnCnfg(string pgmCtgID, string pgmID, int msnCnfgID)
    {
        DefaultRocketsForMsnCnfgCommon(pgmCtgID, pgmID, msnCnfgID, /*numDefaultRockets:*/0);
    } /* DefaultRocketsForMsnCnfg() */

    /// <summary>
    /// Pre-fills numDefaultRockets empty strings. With 3, the list starts as three empty entries
    /// that callers can overwrite by index, and SaveData still writes DefaultRocket1 to
    /// DefaultRocket3.
    /// </summary>
    public DefaultRocketsForMsnCnfg(string pgmCtgID, string pgmID, int msnCnfgID, int numDefaultRockets)
    {
        DefaultRocketsForMsnCnfgCommon(pgmCtgID, pgmID, msnCnfgID, numDefaultRockets);
    } /* DefaultRocketsForMsnCnfg() */

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlNode = (XmlElement)doc.CreateElement("DefaultRocketsForMsnCnfg");

        xmlNode.SetAttribute("PgmCtgID", PgmCtgID);
        xmlNode.SetAttribute("PgmID", PgmID);
        xmlNode.SetAttribute("MsnCnfgID", MsnCnfgID.ToString());
        xmlNode.SetAttribute("NumDefaultRockets", DefaultRockets.Count.ToString());
        for (int i = 1; i <= DefaultRockets.Count; ++i)
        {
            xmlNode.SetAttribute("DefaultRocket" + i.ToString(), DefaultRockets[i - 1]);
        }


        return xmlNode;
    } /* SaveData() */

    public void LoadData(XmlNode xmlNode)
    {
        PgmCtgID = xmlNode.Attributes["PgmCtgID"].InnerText;
        PgmID = xmlNode.Attributes["PgmID"].InnerText;
        MsnCnfgID = int.Parse(xmlNode.Attributes["MsnCnfgID"].InnerText);
        // The stored count decides how many numbered attributes are read, so each of
        // DefaultRocket1 through DefaultRocketN must be present for its InnerText lookup to
        // succeed.
        int numDefaultRockets = int.Parse(xmlNode.Attributes["NumDefaultRockets"].InnerText);
        // Clearing first means loading into an instance that already holds rockets replaces them
        // rather than appending to them.
        DefaultRockets.Clear();
        for (int i = 1; i <= numDefaultRockets; ++i)
        {
            string defRocket = xmlNode.Attributes["DefaultRocket" + i.ToString()].InnerText;
            DefaultRockets.Add(defRocket);
        }

    }

    private void DefaultRocketsForMsnCnfgCommon(string pgmCtgID, string pgmID, int msnCnfgID, int numDefaultRockets)
    {
        PgmCtgID = pgmCtgID;
        PgmID = pgmID;
        MsnCnfgID = msnCnfgID;

        for (int i = 0; i < numDefaultRockets; ++i)
        {
            DefaultRockets.Add(String.Empty);
        }
    } /* DefaultRocketsForMsnCnfgCommon() */
} /* class DefaultRocketsForMsnCnfg */
