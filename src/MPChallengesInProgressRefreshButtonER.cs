/*
 * Asks the in-progress overlay to refresh its challenge list when clicked.
 */
using UnityEngine;

public class MPChallengesInProgressRefreshButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public MPChallengesInProgressOverlay MPChallengesInProgressOverlay;

    /*
     ***************************
     *   PUBLIC FUNCTIONS *
     ***************************
     */
    
    private void OnClick()
    {
        // No other state is touched here; the overlay does all the refresh work.
        MPChallengesInProgressOverlay.RefreshChallengeList();
    }
}
