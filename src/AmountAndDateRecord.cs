/*
 * Holds a best-so-far amount with the year and quarter it was reached, writes it to and reads it
 * from attributes of one XML element, and renders it as text. Callers pass candidate values to
 * CompareNewValueAndUpdateIfGreater, and that method only ever raises the stored amount.
 */
using System.Xml;

public class AmountAndDateRecord
{
    public float Amount;
    public int Year;
    public int Period;

    public AmountAndDateRecord(float amount, int year, int period)
    {
        this.Amount = amount;
        this.Year = year;
        this.Period = period;
    }

    public AmountAndDateRecord()
    {
        // float.MinValue as the starting amount lets the first non-negative candidate win in
        // CompareNewValueAndUpdateIfGreater.
        this.Amount = float.MinValue;
        this.Year = 0;
        this.Period = 0;
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlElement = doc.CreateElement("AmountAndDateRecord");
        xmlElement.SetAttribute("Amount", this.Amount.ToString());
        xmlElement.SetAttribute("Year", this.Year.ToString());
        xmlElement.SetAttribute("Period", this.Period.ToString());
        return xmlElement;
    }

    public void LoadData(XmlNode xmlNode)
    {
        this.Amount = float.Parse(xmlNode.Attributes["Amount"].InnerText);
        this.Year = int.Parse(xmlNode.Attributes["Year"].InnerText);
        this.Period = int.Parse(xmlNode.Attributes["Period"].InnerText);
    }

    public void CompareNewValueAndUpdateIfGreater(float newAmount, int newYear, int newPeriod)
    {
        // Strictly greater: an equal amount keeps the earlier year and period.
        if (newAmount > this.Amount)
        {
            this.Amount = newAmount;
            this.Year = newYear;
            this.Period = newPeriod;
        }
    }

    public string GetAmountAsIntAndDateAsString()
    {
        // Example: Amount 3, Year 12, Period 2 gives "3 / 12.Q2".
        return this.Amount.ToString() + " / " + this.Year + ".Q" + this.Period;
    }

    public string GetAmountAndDateAsString()
    {
        return StringsFormatter.GetFloatOneDecimalPlace(this.Amount) + " / " + this.Year + ".Q" + this.Period;
    }
}
