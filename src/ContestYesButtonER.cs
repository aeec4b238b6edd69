/*
 * On click, removes the topmost overlay first and then adds the multiplayer overlay in its place.
 */
using System;
using Random = UnityEngine.Random;

public class ContestYesButtonER : WidgetEventReceiver
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        SceneOrchestratorScriptRef.AddMultiplayerOverlayToBaseScreen();
    }
}
