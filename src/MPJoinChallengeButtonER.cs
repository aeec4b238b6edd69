/*
 * Opens the join-challenge overlay on the base screen when clicked.
 */
using UnityEngine;

public class MPJoinChallengeButtonER : WidgetEventReceiver
{
    /*
     ********************
     *   PUBLIC FUNCTIONS   *
     ********************
     */

    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMPJoinChallengeOverlayToBaseScreen();
    }
}
