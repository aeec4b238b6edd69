/*
 * Shared header and bottom bar for in-game screens. It shows building and screen names, funds with
 * the season balance, prestige, date, staff and program counts, and shortcut buttons.
 * RefreshBarsInfo rebuilds every label on Initialize, on every Update and from SetValues, so the
 * figures follow the player state each frame. Screens configure the bar through SetValues. It sets
 * the names and stores the button-enable and pre-interseason flags, then repositions the name
 * table, refreshes, and picks the active bottom bar layout.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class InGameBaseScreen : UIScreenOrOverlay
{
    #region Variables

    public UITable BuildingAndScreenNamesTable;
    public UILabel BuildingNameLabel;
    public UILabel ScreenNameLabel;
    public UILabel AvailableFundsValueLabel;
    public UILabel PrestigeLevelValueLabel;
    public UILabel DateValueLabel;
    public UIImageButton BudgetAndFixedCostsButton;
    public UIImageButton SETButton;
    public UIImageButton AstronautsButton;
    public UIImageButton FlightControllersButton;
    public UIImageButton OpenedProgramsButton;
    public UIImageButton OpenedRocketProgramsButton;
    public UILabel BudgetAndFixedCostsValueLabel;
    public UILabel SETStatsValueLabel;
    public UILabel AstronautsStatsValueLabel;
    public UILabel FlightControllersStatsValueLabel;
    public UILabel OpenedProgramsStatsValueLabel;
    public UILabel OpenedRocketProgramsStatsValueLabel;

    public GameObject BottomBarForLowerRightButton;
    public GameObject FullBottomBar;
    public GameObject LowerRightButton;

    /// <summary>
    /// Defaults to false, so all bottom buttons stay disabled until SetValues passes true.
    /// </summary>
    private bool _lowerBarButtonsEnabled;
    /// <summary>
    /// Forwarded to the in-progress mission staffing queries; set only through SetValues.
    /// </summary>
    private bool _isInPreInterseasonScreen;

    #endregion

    #region Methods

    public override void Initialize()
    {
        base.Initialize();
        RefreshBarsInfo();
    }

    protected override void Update()
    {
        base.Update();
        RefreshBarsInfo();
    }

    /// <summary>
    /// False on in-game screens, so their accessor buttons change the scene; the world map overrides it to push.
    /// </summary>
    public virtual bool ScenesAccessedFromAccessorButtonsNeedToBePushedOrChanged() { return false; }

    private void RefreshBarsInfo()
    {
        var player = GameWorldScriptRef.GamePlayerScriptRef.Player;

        PrestigeLevelValueLabel.text = player.PrestigePoints.ToString();
        // Shown as Q<period>.<year>; for example, period 2 of year 7 gives "Q2.7".
        DateValueLabel.text = "Q" + GameWorldScriptRef.CurrPeriod + "." + GameWorldScriptRef.CurrYear;

        // Signed balance computed from the current budget per season and the programs and space
        // complex managers.
        var balance = player.ComputeIncomeBalance(GameWorldScriptRef.CurrentBudgetPerSeason, GameWorldScriptRef.ProgramsManagerRef, GameWorldScriptRef.SpaceComplexDataManagerRef);
        // Zero counts as positive, so a zero balance shows "+".
        var balanceSymbol = (balance >= 0) ? "+" : "-";
        BudgetAndFixedCostsValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlaceNoDollarSign(player.Funds) + "\n";
        // The second line starts with an NGUI color tag: the first color for a zero or positive
        // balance, the second for a negative one.
        BudgetAndFixedCostsValueLabel.text += (balance >= 0) ? "[649E16]" : "[E61E1E]";
        // The sign is written separately and the amount uses the absolute value; for example, a
        // balance of -2.5 becomes "-" followed by the formatted 2.5.
        BudgetAndFixedCostsValueLabel.text += balanceSymbol + StringsFormatter.GetMoneyFormattedStringOneDecimalPlaceNoDollarSign(Math.Abs(balance));

        // Read as available/total/capacity straight from the player.
        SETStatsValueLabel.text = player.GetPersonnelAvailableCount(PersonnelManager.EmployeeTypeT.SET) + "/" +
            player.GetPersonnelCount(PersonnelManager.EmployeeTypeT.SET) + "/" +
            player.GetPersonnelMaxCapacity(PersonnelManager.EmployeeTypeT.SET, GameWorldScriptRef.SpaceComplexDataManagerRef);

        {
            // Astronaut availability is derived, not read directly: total minus those needed for
            // scheduled missions, missions in progress, training, rest season and unavailable.
            var currentlyRequiredAsts = player.GetNumEmployeesRequiredForScheduledMissions(GameWorldScriptRef.MissionsConfigurationsManagerRef,
                GameWorldScriptRef.MissionAssignmentsManagerRef, PersonnelManager.EmployeeTypeT.ASTRONAUTS);
            var requiredForMissionsInProgress = player.GetNumEmployeesRequiredForMissionsInProgress(GameWorldScriptRef.MissionsConfigurationsManagerRef,
                GameWorldScriptRef.MissionAssignmentsManagerRef, GameWorldScriptRef.MissionsSimulationsManagerRef, GameWorldScriptRef.GoalsManagerRef,
                PersonnelManager.EmployeeTypeT.ASTRONAUTS, _isInPreInterseasonScreen);
            var numTrainees = player.GetPersonnelInTrainingCount(PersonnelManager.EmployeeTypeT.ASTRONAUTS);
            var numAstInRestSeason = player.GetNumAstronautsInRestSeason();
            var numUnavailable = player.GetPersonnelUnavailableCount(PersonnelManager.EmployeeTypeT.ASTRONAUTS);
            var numTotal = player.GetPersonnelCount(PersonnelManager.EmployeeTypeT.ASTRONAUTS);
            var numAvailable = numTotal - (currentlyRequiredAsts + requiredForMissionsInProgress + numTrainees + numAstInRestSeason + numUnavailable);
            // The subtracted groups can add up to more than the total; for example, total 6 with
            // 3+2+1+1+0 = 7 gives -1, which is shown as 0.
            if (numAvailable < 0)
                numAvailable = 0;

            AstronautsStatsValueLabel.text = numAvailable + "/" + numTotal + "/" +
                player.GetPersonnelMaxCapacity(PersonnelManager.EmployeeTypeT.ASTRONAUTS, GameWorldScriptRef.SpaceComplexDataManagerRef);
        }
        {
            // Same derivation for flight controllers, but with no rest-season term.
            var currentlyRequiredFCs = player.GetNumEmployeesRequiredForScheduledMissions(GameWorldScriptRef.MissionsConfigurationsManagerRef,
                GameWorldScriptRef.MissionAssignmentsManagerRef, PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
            var requiredForMissionsInProgress = player.GetNumEmployeesRequiredForMissionsInProgress(GameWorldScriptRef.MissionsConfigurationsManagerRef,
                GameWorldScriptRef.MissionAssignmentsManagerRef, GameWorldScriptRef.MissionsSimulationsManagerRef, GameWorldScriptRef.GoalsManagerRef,
                PersonnelManager.EmployeeTypeT.MISSIONCONTROL, _isInPreInterseasonScreen);
            var numTrainees = player.GetPersonnelInTrainingCount(PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
            var numUnavailable = player.GetPersonnelUnavailableCount(PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
            var numTotal = player.GetPersonnelCount(PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
            var numAvailable = numTotal - (currentlyRequiredFCs + requiredForMissionsInProgress + numTrainees + numUnavailable);
            if (numAvailable < 0)
                numAvailable = 0;

            FlightControllersStatsValueLabel.text = numAvailable + "/" + numTotal + "/" + player.GetPersonnelMaxCapacity(PersonnelManager.EmployeeTypeT.MISSIONCONTROL,
                                                                                                    GameWorldScriptRef.SpaceComplexDataManagerRef);
        }
        // Robotic and crewed programs are counted together against one capacity, and rocket
        // programs against their own capacity on the next line.
        OpenedProgramsStatsValueLabel.text = player.GetNumberOfOpenedRoboticAndCrewedPrograms() + "/" + player.GetOpenedProgramsMaxCapacity(GameWorldScriptRef.SpaceComplexDataManagerRef);
        OpenedRocketProgramsStatsValueLabel.text = player.GetNumberOfOpenedRocketPrograms() + "/" + player.GetOpenedRocketProgramsMaxCapacity(GameWorldScriptRef.SpaceComplexDataManagerRef);

        // Called on every refresh, so button states follow building construction without any
        // separate event.
        SetBottomBarButtonsEnabledOrDisabled();

    }

    private void SetBottomBarButtonsEnabledOrDisabled()
    {
        // When enabled, the budget and opened-programs buttons are always on, and the other four
        // depend on their buildings having been constructed.
        if (_lowerBarButtonsEnabled)
        {
            var player = GamePlayerScriptRef.Player;

            BudgetAndFixedCostsButton.isEnabled = true;
            SETButton.isEnabled = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.SETCenter).HasBeenConstructed();
            AstronautsButton.isEnabled = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.AstronautCenter).HasBeenConstructed();
            FlightControllersButton.isEnabled = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.MissionControl).HasBeenConstructed();
            OpenedProgramsButton.isEnabled = true;
            OpenedRocketProgramsButton.isEnabled = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding).HasBeenConstructed();
        }
        else
        {
            // A chained assignment disables all six buttons at once.
            BudgetAndFixedCostsButton.isEnabled = OpenedRocketProgramsButton.isEnabled = OpenedProgramsButton.isEnabled =
                FlightControllersButton.isEnabled = AstronautsButton.isEnabled = SETButton.isEnabled = false;
        }
    }

    public void SetBuildingName(string buildingName)
    {
        // An empty name clears the label; Equals is called on the argument, so a null name throws.
        if (!buildingName.Equals(string.Empty))
        {
            BuildingNameLabel.text = buildingName;
        }
        else
        {
            BuildingNameLabel.text = string.Empty;
        }
    }

    public void SetScreenName(string screenName)
    {
        if (!screenName.Equals(string.Empty))
        {
            // Adds the ": " separator only for a non-empty screen name and only if it is not
            // already there, so repeated calls do not stack it. This relies on SetBuildingName
            // having reset the label first, as SetValues does.
            if (!BuildingNameLabel.text.EndsWith(": "))
                BuildingNameLabel.text += ": ";
        }

        ScreenNameLabel.text = screenName;
    }

    /// <summary>
    /// The two layouts are exclusive: visible shows the short bar with its button, and hidden shows
    /// the full bar alone.
    /// </summary>
    public void SetLowerRightButtonVisible(bool visible)
    {
        if (visible)
        {
            BottomBarForLowerRightButton.SetActive(true);
            LowerRightButton.SetActive(true);
            FullBottomBar.SetActive(false);
        }
        else
        {
            FullBottomBar.SetActive(true);
            BottomBarForLowerRightButton.SetActive(false);
            LowerRightButton.SetActive(false);
        }
    }

    /// <summary>
    /// Order matters. Names are set before the table is repositioned so it lays out the new text.
    /// The enable flag is stored before RefreshBarsInfo so buttons update at once.
    /// </summary>
    public void SetValues(string buildingName, string screenName, bool hasLowerRightButton = true, bool enableLowerBarButtons = true, bool isInPresInterseasonScreen = true)
    {
        SetBuildingName(buildingName);
        SetScreenName(screenName);
        _lowerBarButtonsEnabled = enableLowerBarButtons;
        _isInPreInterseasonScreen = isInPresInterseasonScreen;
        BuildingAndScreenNamesTable.Reposition();
        RefreshBarsInfo();
        SetLowerRightButtonVisible(hasLowerRightButton);
    }

    /// <summary>
    /// Lets callers re-lay out the name table after changing the labels outside SetValues.
    /// </summary>
    public void RepositionBuildingAndScreenNamesTable()
    {
        BuildingAndScreenNamesTable.Reposition();
    }

    #endregion
}
