/*
 * Opens the missing-requirements overlay for the selected program category when a category that
 * cannot be opened is clicked, passing an empty string as the last argument.
 */
using UnityEngine;

public class HQPgmCtgsPgmCtgUnavailableButtonER : WidgetEventReceiver
{
    public HQPgmCtgsOverlay HQPgmCtgsOverlay;
    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddHQMissingReqsOverlayToBaseScreen(HQMissingReqsOverlay.HQMissingReqsOverlayType.MissingReqsPgmCtg, HQPgmCtgsOverlay.SelectedPgmCtgID, string.Empty);
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }
}
