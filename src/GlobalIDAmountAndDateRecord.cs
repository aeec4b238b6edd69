/*
 * Tracks the highest amount seen, along with the global ID that produced it and its year and
 * quarter, and saves or loads all four values as attributes of one XML element. The amount is
 * written and parsed with the invariant culture, so the decimal separator in the file does not
 * depend on the machine's locale.
 */
using System.Globalization;
using System.Xml;

public class GlobalIDAmountAndDateRecord
{
    public int GlobalID;
    public float Amount;
    public int Year;
    public int Period;

    public GlobalIDAmountAndDateRecord()
    {
        // -1 marks that no holder has been recorded yet, and float.MinValue lets the first real
        // candidate replace it.
        this.GlobalID = -1;
        this.Amount = float.MinValue;
        this.Year = 0;
        this.Period = 0;
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElement = doc.CreateElement("GlobalIDAmountAndDateRecord");
        xmlElement.SetAttribute("GlobalID", this.GlobalID.ToString());
        xmlElement.SetAttribute("Amount", this.Amount.ToString(CultureInfo.InvariantCulture));
        xmlElement.SetAttribute("Year", this.Year.ToString());
        xmlElement.SetAttribute("Period", this.Period.ToString());
        return xmlElement;
    }

    public void LoadData(XmlNode xmlNode)
    {
        this.GlobalID = int.Parse(xmlNode.Attributes["GlobalID"].InnerText);
        this.Amount = float.Parse(xmlNode.Attributes["Amount"].InnerText, CultureInfo.InvariantCulture);
        this.Year = int.Parse(xmlNode.Attributes["Year"].InnerText);
        this.Period = int.Parse(xmlNode.Attributes["Period"].InnerText);
    }

    public void CompareNewValueAndUpdateIfGreater(float newAmount, int newGlobalID, int newYear, int newPeriod)
    {
        // Ties do not replace: the first ID to reach an amount keeps the record.
        if (newAmount > this.Amount)
        {
            this.Amount = newAmount;
            this.GlobalID = newGlobalID;
            this.Year = newYear;
            this.Period = newPeriod;
        }
    }

    public string GetAmountAndDateAsString()
    {
        return StringsFormatter.GetFloatOneDecimalPlace(this.Amount) + "/" + this.Year + "Q" + this.Period;
    }
}
