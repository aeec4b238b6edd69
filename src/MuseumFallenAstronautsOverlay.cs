/*
 * Shows one fallen astronaut at a time: the name, the year and period from YearInactive and
 * PeriodInactive, the age, and a mission configuration texture. SetValues supplies the global-ID
 * list, the starting index and the agency background, and must come before Initialize, which
 * builds the memorial title and calls RefreshScreen. The previous and next methods clamp the index
 * at the list ends rather than wrapping, enable or disable the two buttons to match, then refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PersonnelMuseumMethods;

public class MuseumFallenAstronautsOverlay : UIScreenOrOverlay
{
    public Texture[] BackgroundTextures;
    public UILabel OverlayLabel;
    public UITexture BackgroundTexture;
    List<int> _allEmployeesGlobalIDs = null;
    int _selectedEmployeeIndex;
    Employee _selectedEmployee = null;
    public UILabel AstronautNameLabel;
    public UILabel AstronautDateLabel;
    public UILabel AstronautAgeLabel;
    public UITexture MissionConfigurationIDTexture;
    public UIButton PreviousEmployeeButton;
    public UIButton NextEmployeeButton;

    public void DisplayPreviousEmployee()
    {
        NextEmployeeButton.isEnabled = true;
        // Clamps at the first entry: from index 1 or 0 the index ends at 0 and Previous is
        // disabled.
        if(--_selectedEmployeeIndex <= 0)
        {
            _selectedEmployeeIndex = 0;
            PreviousEmployeeButton.isEnabled = false;
        }
        else
            PreviousEmployeeButton.isEnabled = true;
        RefreshScreen();
    }

    public void DisplayNextEmployee()
    {
        PreviousEmployeeButton.isEnabled = true;
        // Clamps at the last entry: with 3 IDs, stepping from index 1 reaches 2, which equals
        // Count - 1, so Next is disabled.
        if(++_selectedEmployeeIndex >= _allEmployeesGlobalIDs.Count - 1)
        {
            _selectedEmployeeIndex = _allEmployeesGlobalIDs.Count - 1;
            NextEmployeeButton.isEnabled = false;
        }
        else
            NextEmployeeButton.isEnabled = true;
        RefreshScreen();
    }

    protected override void RefreshInGameBaseScreenNameAndVisibility()
    {
        base.RefreshInGameBaseScreenNameAndVisibility();
        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.SetScreenName(GameWorldScriptRef.GetCommonGameWorldOrUIString("VIEW_PERSONNEL"));
        inGameBaseScreen.SetLowerRightButtonVisible(true);
    }

    protected override bool CheckForPublicFieldsValidity()
    {
        return true;
    }

    public override void Initialize()
    {
        base.Initialize();
        if(!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Invalid public fields!");
            return;
        }
        string name;
        name = GameWorldScriptRef.GetCommonGameWorldOrUIString("FALLEN") + " ";
        string agency = GameWorldScriptRef.GetCommonGameWorldOrUIString("FLIGHT_CREW_TYPE_PLURAL-" + GamePlayerScriptRef.Player.SpaceAgency.ToString());

        // The title joins three localized strings with spaces: the FALLEN text, the
        // agency-specific plural crew name, and the MEMORIAL_CENTRE text.
        name = name + agency + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("MEMORIAL_CENTRE");
        OverlayLabel.text = name;
        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.RepositionBuildingAndScreenNamesTable();
        RefreshScreen();
    }

    protected override void RefreshScreen()
    {
        base.RefreshScreen();
        Player player = GamePlayerScriptRef.Player;
        FallenAstronaut fallenAstronaut = player.GetFallenAstronaut(_allEmployeesGlobalIDs[_selectedEmployeeIndex]);
        _selectedEmployee = fallenAstronaut.Employee;
        AstronautNameLabel.text = _selectedEmployee.Name;
        // Formats the year, then ".Q", then the period, e.g. period 2 of a year Y shows "Y.Q2".
        AstronautDateLabel.text = fallenAstronaut.YearInactive.ToString() + ".Q" + fallenAstronaut.PeriodInactive.ToString();
        // Age is floored, so 34.7 shows as 34.
        AstronautAgeLabel.text = Mathf.FloorToInt(_selectedEmployee.Age).ToString();

        // LastAssignmentID must split on '-' into at least three parts, the third an integer:
        // "A-B-3" gives "A", "B" and 3; otherwise int.Parse throws.
        string[] tokens = fallenAstronaut.LastAssignmentID.Split('-');
        AssetsProviderScriptRef.GetMissionConfigurationTexture(tokens[0], tokens[1], int.Parse(tokens[2]), delegate(UnityEngine.Object value)
        {
            MissionConfigurationIDTexture.mainTexture = (Texture)value;
        });
    }

    public void SetValues(List<int> allEmployeesGlobalIDs, int selectedEmployeeIndex, Player player)
    {
        _allEmployeesGlobalIDs = allEmployeesGlobalIDs;
        _selectedEmployeeIndex = selectedEmployeeIndex;
        // With a single ID both navigation buttons are disabled, leaving nothing to step to.
        if(_allEmployeesGlobalIDs.Count == 1)
            PreviousEmployeeButton.isEnabled = NextEmployeeButton.isEnabled = false;
        BackgroundTexture.mainTexture = BackgroundTextures[player.SpaceAgencyAsZeroBasedIndex];
    }

    protected override void Update()
    {
        base.Update();
        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.RepositionBuildingAndScreenNamesTable();
        if(!_firstUpdateHasRan)
        {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;
        }
    }
}
