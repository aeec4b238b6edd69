/*
 * Removes the topmost overlay through the scene orchestrator when clicked.
 */
using UnityEngine;

public class ETInterseasonNEDetailDoneButtonER : WidgetEventReceiver
{ 
    private void OnClick()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }
}
