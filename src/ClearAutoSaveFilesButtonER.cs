/*
 * Asks for confirmation before pruning autosave files. A click opens a yes/no popup over the
 * in-game base screen. Each answer first removes that popup. Yes then has the linked save/load
 * overlay delete every autosave except the last five and refresh its list.
 */
using System;
using Random = UnityEngine.Random;

public class ClearAutoSaveFilesButtonER : WidgetEventReceiver
{
    #region Members

    /// <summary>
    /// Overlay that performs the deletion; it must be assigned, because the yes handler calls it
    /// without a null check.
    /// </summary>
    public SaveLoadGameOverlay SaveLoadGameOverlay;

    #endregion

    #region Methods

    void OnClick()
    {
        // Both popup strings are looked up by key, and the two private handlers below are passed
        // as the yes and no callbacks.
        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen(
                                    "BaseScreens/InGameBaseScreen",
                                    GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
                                    GameWorldScriptRef.GetCommonGameWorldOrUIString("DELETE_AUTOSAVE_AND_STATS_FILES"),
                                    GameWorldScriptRef, OnDeleteAutoSaveFilesYesButtonClicked, OnDeleteAutoSaveFilesNoButtonClicked, true);
    }

    private void OnDeleteAutoSaveFilesYesButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        // Runs only after the popup is gone, so the refreshed list is shown with no confirmation
        // left on top.
        SaveLoadGameOverlay.DeleteAllAutoSaveFilesExceptLastFiveAndRefreshList();
    }

    private void OnDeleteAutoSaveFilesNoButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }

    #endregion
}
