/*
 * Passes a click to the linked fallen-astronauts overlay: Previous steps back, and any other
 * button type steps forward.
 */
using UnityEngine;

public class MuseumFallenAstronautsNavigationButtonER : WidgetEventReceiver
{
    public ButtonTypeT ButtonType;
    public MuseumFallenAstronautsOverlay MuseumFallenAstronautsOverlay;

    public enum ButtonTypeT
    {
        Previous = 0,
        Next = 1
    }

    void OnClick()
    {
        if(ButtonType == ButtonTypeT.Previous)
            MuseumFallenAstronautsOverlay.DisplayPreviousEmployee();
        else
            MuseumFallenAstronautsOverlay.DisplayNextEmployee();
    }
}
