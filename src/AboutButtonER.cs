/*
 * Handles a widget click by opening the about overlay over the current base screen.
 */
using System;
using Random = UnityEngine.Random;

public class AboutButtonER : WidgetEventReceiver
{
    #region Methods

    void OnClick()
    {
        SceneOrchestratorScriptRef.AddAboutOverlayToBaseScreen();
    }

    #endregion
}
