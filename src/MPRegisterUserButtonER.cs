/*
 * Logs the click, then has the register overlay record the click and register the user.
 */
using UnityEngine;

public class MPRegisterUserButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public MPRegisterUserOverlay MPRegisterUserOverlay;

    /*
     ********************
     *   PUBLIC FUNCTIONS   *
     ********************
     */

    private void OnClick()
    {
        Debug.Log("Registering user.");

        // The overlay is told its action button was used before RegisterUser runs.
        MPRegisterUserOverlay.ActionButtonHasBeenClicked();

        MPRegisterUserOverlay.RegisterUser();
        
    }
}
