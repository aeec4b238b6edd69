/*
 * Close button receiver on a program row of the opened-programs list: a click asks for yes/no
 * confirmation. On yes, the player closes the linked program, the popup is removed, and the row's
 * list overlay is forced to rebuild so that the closed program disappears. On no, only the popup
 * is removed.
 */
using UnityEngine;

public class HQSolarSystemListEntryCloseButtonER : WidgetEventReceiver
{
    public HQPgmCtgsOpenedPgmsListEntry HQSolarSystemListEntry;

	private void OnClick()
	{
        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen(PrefabDefines.InGameBaseScreen, GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
                                                                                          GameWorldScriptRef.GetCommonGameWorldOrUIString("CLOSE_PROGRAM"), GameWorldScriptRef,
                                                                                          OnCloseProgramYesButtonClicked, OnCloseProgramNoButtonClicked, true, false);
	}

    private void OnCloseProgramYesButtonClicked()
    {
        // The program to close is identified by the linked row's PgmCtgID and PgmID.
        GamePlayerScriptRef.Player.CloseProgram(HQSolarSystemListEntry.PgmCtgID, HQSolarSystemListEntry.PgmID, GameWorldScriptRef.MissionComponentsManagerRef,
                                                GameWorldScriptRef.ProgramsManagerRef);
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
        // The refresh must come after CloseProgram so that the rebuilt list reads the player's
        // updated opened programs; an empty result then shows the no-more-options popup.
        HQSolarSystemListEntry.HQSolarSystemListOverlay.ForceRefreshScreen();
    }

    private void OnCloseProgramNoButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }
}
