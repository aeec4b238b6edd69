/*
 * On click, counts how many programs in the selected category the player can open and compares
 * that with the category's total. It then shows an OK popup saying that all or some of the
 * programs can be opened.
 */
using UnityEngine;

public class HQPgmCtgsPgmAvailableButtonER : WidgetEventReceiver
{
    public HQPgmCtgsOverlay HQPgmCtgsOverlay;
    private void OnClick()
    {
        Player player = GamePlayerScriptRef.Player;
        ProgramsManager programsManager = GameWorldScriptRef.ProgramsManagerRef;

        bool playerGoalsMet;
        int numProgramsInCtgThatCanBeOpenedByPlayer = player.GetNumberOfProgramsThatCanBeOpened(HQPgmCtgsOverlay.SelectedPgmCtgID, programsManager, out playerGoalsMet);
        int totalNumProgramsInCtg = programsManager.GetNumProgramsForProgramCategory(HQPgmCtgsOverlay.SelectedPgmCtgID);

        // Example: if 5 of 5 programs can be opened, the popup uses the ALL string on a single
        // line. If 3 of 5 can be opened, it uses SOME_OF and adds a second line from
        // PGMS_GREEN_RED.
        string allOrSomeOfString = (numProgramsInCtgThatCanBeOpenedByPlayer == totalNumProgramsInCtg) ? GameWorldScriptRef.GetCommonGameWorldOrUIString("ALL") : GameWorldScriptRef.GetCommonGameWorldOrUIString("SOME_OF");
        string programsThatCanBeOpenedInfo = allOrSomeOfString + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("PGMS_FROM_THIS_PGM_CTG_CAN_BE_OPENED");
        if (numProgramsInCtgThatCanBeOpenedByPlayer < totalNumProgramsInCtg)
        {
            programsThatCanBeOpenedInfo = programsThatCanBeOpenedInfo + "\n" + GameWorldScriptRef.GetCommonGameWorldOrUIString("PGMS_GREEN_RED");
        }

        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), programsThatCanBeOpenedInfo, new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), false);
    }

    private void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }
}
