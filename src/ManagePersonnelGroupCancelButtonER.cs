/*
 * Cancel button that closes the topmost overlay, passing true.
 */
using UnityEngine;

public class ManagePersonnelGroupCancelButtonER : WidgetEventReceiver
{
    private void OnClick()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
    }
}
