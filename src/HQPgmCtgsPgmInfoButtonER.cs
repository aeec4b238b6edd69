/*
 * Opens the program info overlay for the category and program IDs stored on this button. They are
 * hidden in the inspector, so code must set them.
 */
using UnityEngine;

public class HQPgmCtgsPgmInfoButtonER : WidgetEventReceiver
{
    [HideInInspector]
    public string PgmCtgID;
    [HideInInspector]
    public string PgmID;

    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddHQPgmInfoOverlayToBaseScreen(PgmCtgID, PgmID);
    }
}
