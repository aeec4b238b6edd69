/*
 * Done button that closes the topmost overlay, passing true.
 */
using UnityEngine;

public class AssignmentsPersonnelDoneButtonER : WidgetEventReceiver
{
    private void OnClick()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
    }
}
