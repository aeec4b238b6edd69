/*
 * Closes the topmost overlay when the widget is clicked, passing false to the orchestrator's
 * removal call.
 */
using System;
using Random = UnityEngine.Random;

public class CancelButtonER : WidgetEventReceiver
{
    #region Methods

    void OnClick()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }

    #endregion
}
