/*
 * Joins the selected challenge from the join overlay, asking for a password first when the
 * challenge is private.
 */
using UnityEngine;

public class MPJoinChallengeJoinButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public MPJoinChallengeOverlay MPJoinChallengeOverlay;

    /*
     ********************
     *   PUBLIC ENGINE FUNCTIONS    *
     ********************
     */

    private void OnClick()
    {
        MPJoinChallengeEntry selectedEntry = MPJoinChallengeOverlay.SelectedMPJoinChallengeEntry;

        // Reads the selection without a null check, so it relies on the button being enabled only
        // while a row is selected.
        if (selectedEntry.PrivateChallenge)
        {
            MPJoinChallengeOverlay.PromptForChallengePassword();
        }
        else
        {
            // A public challenge goes straight to agency selection with an empty password.
            MPJoinChallengeOverlay.SelectSpaceAgencyAndAcceptChallenge(string.Empty);
        }
    }
}
