/*
 * Shows a name with reliability and involvement values, each as a lightbar and a percentage label
 * with one decimal place.
 */
using UnityEngine;

public class NameReliabilityInvolvementEntry : MonoBehaviour
{
    public UILabel NameLabel;

    public LightbarsGrid ReliabilityLightbar;
    public UILabel ReliabilityValueLabel;
    
    public LightbarsGrid InvolvementLightbar;
    public UILabel InvolvementValueLabel;

    /// <summary>
    /// Switches the five widgets' enabled flags rather than their GameObjects' active state.
    /// </summary>
    public void Enable(bool enable)
    {
        NameLabel.enabled = enable;
        ReliabilityLightbar.enabled = enable;
        ReliabilityValueLabel.enabled = enable;
        
        InvolvementLightbar.enabled = enable;
        InvolvementValueLabel.enabled = enable;
    }

    public void SetValues(string name, float reliabilityValue, float penalizationValue, float involvementValue)
    {
        NameLabel.text = name;

        ReliabilityLightbar.UpdateLightBars(reliabilityValue);
        ReliabilityValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(reliabilityValue);
        // A penalization is shown only when it is negative, appended in brackets after the
        // reliability percentage; it never changes the lightbar.
        if (penalizationValue < 0)
        {
            ReliabilityValueLabel.text += "(" + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(penalizationValue) + ")";
        }
        
        InvolvementLightbar.UpdateLightBars(involvementValue);
        InvolvementValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(involvementValue);
    }
}
