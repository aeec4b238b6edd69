/*
 * Opens the same issued-challenges overlay as the not-yet-accepted button when clicked.
 */
using UnityEngine;

public class MPHostedGamesNotYetStartedButtonER : WidgetEventReceiver
{
    /*
     ********************
     *   PUBLIC FUNCTIONS   *
     ********************
     */

    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMPMyIssuedChallengesOverlayToBaseScreen();
    }
}
