/*
 * Displays one status line and shows or hides its background, so a list can alternate row styles.
 */
using UnityEngine;

public class MuseumEmployeeDetailsStatusEntry : WidgetEventReceiver
{
    public GameObject Background;
    public UILabel StatusValueLabel;

    public void SetValues(string statusValue, bool enableBackground)
    {
        StatusValueLabel.text = statusValue;
        Background.SetActive(enableBackground);
    }
}
