/*
 * Opens the new game overlay over the base screen when clicked.
 */
using System;
using Random = UnityEngine.Random;

public class NewGameButtonER : WidgetEventReceiver
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.AddNewGameGMOverlayToBaseScreen();

    }
}
