/*
 * Opens the issued-challenges overlay on the base screen when clicked.
 */
using UnityEngine;

public class MPHostedGamesNotYetAcceptedButtonER : WidgetEventReceiver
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
