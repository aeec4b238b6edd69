/*
 * Starts login on the login overlay when clicked, notifying the overlay of the click before
 * authenticating.
 */
using UnityEngine;

public class MPLoginButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public MPLoginBaseOverlay MPLoginOverlay;

    /*
     ***************************
     *   PUBLIC FUNCTIONS    *
     ***************************
     */

    private void OnClick()
    {
        // The click notification comes before PerformAuthentication, the same order the other
        // action buttons use.
        MPLoginOverlay.ActionButtonHasBeenClicked();

        MPLoginOverlay.PerformAuthentication();
    }
}
