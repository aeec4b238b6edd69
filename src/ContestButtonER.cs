/*
 * Opens the contest overlay over the base screen when the widget is clicked.
 */
using System;
using Random = UnityEngine.Random;

public class ContestButtonER : WidgetEventReceiver
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.AddContestOverlayToBaseScreen();
    }
}
