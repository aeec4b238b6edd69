/*
 * Static helpers that turn numbers into display text: money with a dollar sign and either
 * thousands separators or one decimal, percentages, masses in kilograms, and rounded numbers. The
 * string.Format calls use the current culture's separators.
 */
using System;

public class StringsFormatter
{
	public static string GetMoneyFormattedString(int moneyValue)
	{
		
		return "$" + GetMoneyFormattedStringNoDollarSign(moneyValue);
	}
	
	public static string GetMoneyFormattedStringNoFractionalPart(float moneyValue)
	{
		// Math.Round sends halves to the even neighbour, so 2.5 becomes $2 and 3.5 becomes $4.
		return GetMoneyFormattedString((int)Math.Round(moneyValue));
	}
	
	public static string GetMoneyFormattedStringOneDecimalPlace(float moneyValue)
	{
		
		return "$" + string.Format("{0:0.0}", moneyValue);
	}
	
	public static string GetMoneyFormattedStringOneDecimalPlaceNoDollarSign(float moneyValue)
	{
		return string.Format("{0:0.0}", moneyValue);
	}
	
	public static string GetMoneyFormattedStringNoDollarSign(int moneyValue)
	{
		// n0 adds group separators and no decimals, so 1234567 becomes 1,234,567 under an English
		// culture.
		return string.Format("{0:n0}", moneyValue);
	}
	
	public static string GetPercentageFormattedString(float reliability)
	{
		// The value is already a percentage and is not multiplied by 100, so 99.5 gives 99.500%.
		return string.Format("{0:0.000}", reliability) + "%";
	}

	public static string GetPercentageFormattedStringOneDecimalPlace(float reliability)
	{
		return string.Format("{0:0.0}", reliability) + "%";
	}
	
	public static string GetPercentageFormatterStringNoFractionalPart(float reliability)
	{
		return reliability + "%";
	}
	
	public static string GetMassOrPayloadFormattedString(float massOrPayload)
	{
		// Zero or negative mass is shown as N/A; positive mass is rounded to whole kilograms.
		return massOrPayload > 0 ? string.Format("{0:0}", massOrPayload) + " kg" : "N/A";
	}
	
	public static string GetRoundedFloatNoDecimals(float value)
	{
		return ((int)Math.Round(value)).ToString();
	}
	
	public static string GetFloatOneDecimalPlace(float value)
	{
		return string.Format("{0:0.0}", value);	
	}
}
