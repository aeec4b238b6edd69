/*
 * Asks the join-challenge overlay to refresh its list when clicked.
 */
using UnityEngine;

public class MPJoinChallengeRefreshButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public MPJoinChallengeOverlay MPJoinChallengeOverlay;

    /*
     ********************
     *   PUBLIC FUNCTIONS   *
     ********************
     */

    private void OnClick()
    {
        // The overlay does all the refresh work; this handler only forwards the click.
        MPJoinChallengeOverlay.RefreshChallengeList();
    }
}
