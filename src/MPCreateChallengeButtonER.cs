/*
 * Opens the create-challenge overlay on the base screen when clicked.
 */
using UnityEngine;

public class MPCreateChallengeButtonER : WidgetEventReceiver
{
    /*
     ********************
     *   PUBLIC ENGINE FUNCTIONS    *
     ********************
     */
    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMPCreateChallengeOverlayToBaseScreen();
    }
}
