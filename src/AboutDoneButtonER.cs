/*
 * Widget event receiver whose click handler has an empty body, so a click here changes no state.
 */
using System;
using Random = UnityEngine.Random;

public class AboutDoneButtonER : WidgetEventReceiver
{
    private void OnClick()
    {
    }
}
