/*
 * Makes one of the three images in a mission configuration row clickable. A click builds a
 * question naming the category, program or configuration and shows it in a yes/no confirmation
 * popup. Yes closes the popup and opens the matching headquarters overlay, while No only closes
 * it. The image type chooses both the wording and the destination. The IDs come from the
 * HQMissingReqsEntryMsnCnfg row this image points to. The solar system element kind passed to
 * every destination is derived from the category ID.
 */
using UnityEngine;

public class HQMissingReqsEntryMsnCnfgImage : WidgetEventReceiver
{
    /// <summary>
    /// Set per image to say which level of the row it stands for.
    /// </summary>
    public enum HQMissingReqsEntryMsnCnfgImageT
    {
        ProgramCategory,
        Program,
        MissionConfiguration
    }

    /// <summary>
    /// This is the row whose IDs supply the names and the redirect target.
    /// </summary>
    public HQMissingReqsEntryMsnCnfg HQMissingReqsEntryMsnCnfg;
    public HQMissingReqsEntryMsnCnfgImageT HQMissingReqsEntryMsnCnfgImageType;

    private void OnClick()
    {
        // The question is assembled from parts. For a Program image it becomes: the redirect
        // prompt, a space, the program name in single quotes, a space, the lowercase program word,
        // and finally a question mark.
        string question = GameWorldScriptRef.GetCommonGameWorldOrUIString("DO_YOU_WANT_TO_BE_REDIRECTED_TO_SCREEN") + " ";

        switch (HQMissingReqsEntryMsnCnfgImageType)
        {
            case HQMissingReqsEntryMsnCnfgImageT.ProgramCategory:
                question += "'";
                question += GameWorldScriptRef.ProgramsManagerRef.GetProgramCategoryName(HQMissingReqsEntryMsnCnfg.PgmCtgID);
                question += "'";
                question += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("PGM_CTG_LOWERCASE");
                break;
            case HQMissingReqsEntryMsnCnfgImageT.Program:
                question += "'";
                question += GameWorldScriptRef.ProgramsManagerRef.GetProgramName(HQMissingReqsEntryMsnCnfg.PgmCtgID, HQMissingReqsEntryMsnCnfg.PgmID);
                question += "'";
                question += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("PGM_LOWERCASE");
                break;
            case HQMissingReqsEntryMsnCnfgImageT.MissionConfiguration:
                question += "'";
                question += GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationName(HQMissingReqsEntryMsnCnfg.PgmCtgID, 
                    HQMissingReqsEntryMsnCnfg.PgmID, HQMissingReqsEntryMsnCnfg.MsnCnfgID);
                question += "'";
                question += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CNFG_LOWERCASE");
                break;
        }

        question += "?";

        // Both popup buttons call back into this component, and each handler closes the popup
        // itself.
        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", 
            GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), question, GameWorldScriptRef, 
            OnPopupYesButtonClicked, OnPopupNoButtonClicked, true, false);
    }

    private void OnPopupYesButtonClicked()
    {
        // The confirmation popup is closed before any navigation happens.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

        // Performing the redirection.
        SolarSystemElementsKindT ssEKind = GameWorldScriptRef.ProgramsManagerRef.GetSolarSystemElementKindBasedOnPgmCtgID(HQMissingReqsEntryMsnCnfg.PgmCtgID);

        // A configuration whose program the player has not opened falls back to the program
        // screen. This overwrites the image type stored on the component, so any later click on
        // this image is worded and routed as a program click.
        if (HQMissingReqsEntryMsnCnfgImageType == HQMissingReqsEntryMsnCnfgImageT.MissionConfiguration)
        {
            if (!GamePlayerScriptRef.Player.IsProgramOpened(HQMissingReqsEntryMsnCnfg.PgmCtgID, HQMissingReqsEntryMsnCnfg.PgmID))
            {
                HQMissingReqsEntryMsnCnfgImageType = HQMissingReqsEntryMsnCnfgImageT.Program;
            }
        }
        
        switch (HQMissingReqsEntryMsnCnfgImageType)
        {
            case HQMissingReqsEntryMsnCnfgImageT.ProgramCategory:
                // Two overlays are removed here, unlike the navigation bar buttons, which remove one.
                SceneOrchestratorScriptRef.AddHQPgmCtgsOverlayToBaseScreen(ssEKind, HQMissingReqsEntryMsnCnfg.PgmCtgID, 2);
                break;
            case HQMissingReqsEntryMsnCnfgImageT.Program:
                SceneOrchestratorScriptRef.AddHQPgmsOverlayToBaseScreen(ssEKind, HQMissingReqsEntryMsnCnfg.PgmCtgID, HQMissingReqsEntryMsnCnfg.PgmID, 2);
                break;
            case HQMissingReqsEntryMsnCnfgImageT.MissionConfiguration:
                SceneOrchestratorScriptRef.AddHQMsnCnfgsOverlayToBaseScreen(ssEKind, HQMissingReqsEntryMsnCnfg.PgmCtgID, HQMissingReqsEntryMsnCnfg.PgmID, 
                    HQMissingReqsEntryMsnCnfg.MsnCnfgID, 2);
                break;
        }
    }

    /// <summary>
    /// No only closes the popup, leaving the requirements overlay as it was.
    /// </summary>
    private void OnPopupNoButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
