/*
 * Logs the click and asks the password overlay to check the entered challenge password.
 */
using UnityEngine;

public class MPEnterChallengePasswordOKButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public MPEnterChallengePasswordOverlay MPEnterChallengePasswordOverlay;

    /*
     ********************
     *   PUBLIC FUNCTIONS   *
     ********************
     */

    private void OnClick()
    {
        Debug.Log("Password entered.");

        // The overlay does the whole check, including any follow-up.
        MPEnterChallengePasswordOverlay.CheckPassword();
    }
}
