/*
 * Shows why a program category or a program cannot be opened. It fills a grid that lists each
 * missing goal, with each goal followed by the mission configurations that achieve it. SetValues
 * must run before Initialize, which asks the programs manager for the missing goal IDs and hands
 * them to FillMissingRequirements. The first Update resets the grid's scroll position, and every
 * later Update calls DisplayInformationMessages.
 */
using System.Collections.Generic;
using UnityEngine;

public class HQMissingReqsOverlay : UIScreenOrOverlay
{
    /// <summary>
    /// Selects both the explanatory text and which programs manager check lists the missing goals.
    /// </summary>
    public enum HQMissingReqsOverlayType
    {
        MissingReqsPgmCtg,
        MissingReqsPgm
    }

    public UILabel MissingRequirementsTitleLabel;
    public UILabel DoneButtonLabel;
    public UILabel MissingRequirementsLabel;
    public UIScrollView RequirementsGridDraggablePanel;
    public GameObject RequirementsGrid;
    public GameObject MissingReqEntryGoalPrefab;
    public GameObject MissingReqEntryMsnCnfgPrefab;

    private HQMissingReqsOverlayType _hqMissingReqsOverlayType;

    private string _selectedPgmCtgID = string.Empty;
    private string _selectedPgmID = string.Empty;

    protected override bool CheckForPublicFieldsValidity()
    {
        // Only a category ID is required; the program ID may stay empty, as it does in the
        // category variant.
        if (_selectedPgmCtgID.Equals(string.Empty)) return false;
        return true;
    }

    public void SetValues(HQMissingReqsOverlayType overlayType, string selectedPgmCtgID, string selectedPgmID)
    {
        _hqMissingReqsOverlayType = overlayType;
        _selectedPgmCtgID = selectedPgmCtgID;
        _selectedPgmID = selectedPgmID;

    }

    public override void Initialize()
    {
        base.Initialize(); // MUST BE CALLED
        MissingRequirementsTitleLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSING_REQS");
        DoneButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("DONE");

        // Only the first line of the message depends on the overlay type; both variants end with
        // the same request to accomplish the goals.
        if (_hqMissingReqsOverlayType == HQMissingReqsOverlayType.MissingReqsPgmCtg)
            MissingRequirementsLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSING_REQS_PGM_CTG_TEXT_A") + "\n"
                + GameWorldScriptRef.GetCommonGameWorldOrUIString("PLEASE_ACCOMPLISH");
        else if (_hqMissingReqsOverlayType == HQMissingReqsOverlayType.MissingReqsPgm)
            MissingRequirementsLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSING_REQS_PGM_TEXT_A") + "\n"
                + GameWorldScriptRef.GetCommonGameWorldOrUIString("PLEASE_ACCOMPLISH");

        // The check calls below fill these lists in place, and their return values are not used
        // here.
        List<string> missingGoals = new List<string>();
        List<ConjunctiveGoal> unfulfilledConjunctiveGoalsInPgmCtg = new List<ConjunctiveGoal>();

        if (_hqMissingReqsOverlayType == HQMissingReqsOverlayType.MissingReqsPgmCtg)
        {
            GameWorldScriptRef.ProgramsManagerRef.CanOpenProgramCategory(_selectedPgmCtgID, GamePlayerScriptRef.Player.GoalsAchievedIDs,
               missingGoals, unfulfilledConjunctiveGoalsInPgmCtg); 
        }
        else if (_hqMissingReqsOverlayType == HQMissingReqsOverlayType.MissingReqsPgm)
        {
            // The program check is given no conjunctive goal list.
            GameWorldScriptRef.ProgramsManagerRef.CanOpenProgram(_selectedPgmCtgID, _selectedPgmID, GamePlayerScriptRef.Player.GoalsAchievedIDs,
               missingGoals);
        }
            
        
        // If no goals are missing, the grid is left with no entries.
        FillMissingRequirements(missingGoals);
    }

    protected override void Update()
    {
        base.Update();

        // This here, because if not and done before the base script has finished initializing, this will not work.
        if (!_firstUpdateHasRan)
        {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;
            // The first-run flag keeps this reset to a single run; after it, the else branch runs
            // on every frame.
            RequirementsGridDraggablePanel.ResetPosition();
        }
        else
        {
            DisplayInformationMessages();
        }
    }

    /// <summary>
    /// Adds entries in display order: each goal row is followed directly by one row for every
    /// configuration that achieves it. A running counter names every entry. For example, with goal
    /// A achieved by one configuration and goal B by two, the names run 0 for A, 1 for its
    /// configuration, 2 for B, and 3 and 4 for B's configurations.
    /// </summary>
    protected void FillMissingRequirements(List<string> unfulfilledGoalsIDs)
    {
        int idNumber = 0;
        RequirementsGrid.GetComponent<UIGrid>().Reposition();

        foreach (string goalID in unfulfilledGoalsIDs)
        {
            Debug.Log("Unfulfilled goal ID: " + goalID);

            GameObject goalEntry = InstantiateAndPositionGridEntry(MissingReqEntryGoalPrefab, RequirementsGrid);
            // An empty format string gives the plain decimal form of the counter.
            goalEntry.name = idNumber.ToString("");
            ++idNumber;

            HQMissingReqsEntryGoal goalEntryGO = goalEntry.GetComponent<HQMissingReqsEntryGoal>();
            goalEntryGO.Initialize();
            // Passing false keeps the goal texture at full brightness.
            goalEntryGO.SetValues(goalID, GameWorldScriptRef.GoalsManagerRef.GetGoalName(goalID), RequirementsGridDraggablePanel, false);

            // If no configuration achieves the goal, its row stands alone in the grid.
            List<MissionConfigurationID> missionConfigurations = GameWorldScriptRef.GoalsManagerRef.GetMsnCnfgsIDsThatAchieveGoal(goalID, GameWorldScriptRef.ProgramsManagerRef);

            foreach (MissionConfigurationID msnCnfgID in missionConfigurations)
            {
                Debug.Log("Accomplished by: " + msnCnfgID.PgmCtgID + "-" + msnCnfgID.PgmID + "-" + msnCnfgID.MsnCnfgID);

                GameObject msnCnfgInfo = InstantiateAndPositionGridEntry(MissingReqEntryMsnCnfgPrefab, RequirementsGrid);
                msnCnfgInfo.name = idNumber.ToString("");
                ++idNumber;

                HQMissingReqsEntryMsnCnfg msnCnfgInfoGO = msnCnfgInfo.GetComponent<HQMissingReqsEntryMsnCnfg>();
                msnCnfgInfoGO.Initialize();
                msnCnfgInfoGO.SetValues(msnCnfgID.PgmCtgID, msnCnfgID.PgmID, msnCnfgID.MsnCnfgID, GameWorldScriptRef
                   .ProgramsManagerRef.GetProgramCategoryName(msnCnfgID.PgmCtgID), GameWorldScriptRef.ProgramsManagerRef.GetProgramName(msnCnfgID.PgmCtgID,
                   msnCnfgID.PgmID), GameWorldScriptRef.MissionsConfigurationsManagerRef.GetMissionConfigurationName(msnCnfgID.PgmCtgID, msnCnfgID.PgmID,
                   msnCnfgID.MsnCnfgID), RequirementsGridDraggablePanel);

                // This is to make the entire msnCnfgInfo element draggable.
                msnCnfgInfo.GetComponent<UIDragScrollView>().scrollView = RequirementsGridDraggablePanel;
            }
        }

        RequirementsGrid.GetComponent<UIGrid>().Reposition();
        // Apparently this is not being triggered when dealing with nested sprites, so I am forcing it.
        RequirementsGrid.GetComponent<UIGrid>().repositionNow = true;
        // Scrolls back to the start once every entry exists.
        RequirementsGridDraggablePanel.ResetPosition();
    }

    private void DisplayInformationMessages()
    {
        if (SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed()) return;
    }
}
