/*
 * Opens the challenges-in-progress overlay on the base screen when clicked.
 */
using UnityEngine;

public class MPGamesInProgressButtonER : WidgetEventReceiver
{
    /*
     ********************
     *   PUBLIC FUNCTIONS   *
     ********************
     */

    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMPChallengesInProgressOverlayToBaseScreen();
    }
}
