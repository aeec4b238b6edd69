/*
 * Opens the single player overlay over the base screen when the widget is clicked.
 */
using System;
using Random = UnityEngine.Random;

public class SinglePlayerButtonER : WidgetEventReceiver
{
    #region Methods

    void OnClick()
    {
        SceneOrchestratorScriptRef.AddSinglePlayerOverlayToBaseScreen();
    }

    #endregion
}
