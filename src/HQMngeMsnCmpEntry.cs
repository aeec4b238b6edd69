/*
 * Fills one row of a rocket or mission-component list in one of three modes, and keeps the row's
 * SET assignment slots and projected reliability up to date. Each mode setter first calls
 * SetValuesCommon. That method fills the base class's name, reliability, payload and image
 * widgets, sets this row's cost, mass and skill, and resets the background. The mode-specific code
 * then chooses which buttons show and may switch the row to the unavailable background. Initialize
 * then builds the assignment grid through RefreshScreen. Assigning or removing an employee updates
 * this row's projection, then asks whichever list overlay owns the row to refresh all of its rows.
 */
using UnityEngine;

/// <summary>
/// Passes itself as the AssignmentSlotsOverlay argument to the inherited grid helpers in
/// ForceRefreshRDAssignmentsGrid, AssignEmployeeToSlot and RemoveEmployeeFromSlot.
/// </summary>
public class HQMngeMsnCmpEntry : HQOpnRckPgmMngeMsnCmpEntry, AssignmentSlotsOverlay
{
    public Texture Entry_ManageRocketTexture;
    public Texture Entry_ManageRocketUnavailableTexture;

    public UITexture BackgroundTexture;

    public GameObject RDDummyAssignmentsAreaGO;

    public GameObject SETEmployeeEntryEmptyPrefab;
    public GameObject SETEmployeeEntryNonEmptyPrefab;

    public GameObject RDAssignmentsGrid;

    public GameObject CloseProgramButton;

    public UITexture AssociatedSETSkillIcon;
    public UILabel AssociatedSETSkillLabel;
    public UILabel CurrentReliabilityValueLabel;
    public UILabel UnitCostValueLabel;
    public UILabel MassValueLabel;

    public GameObject ProjectionLabelsGO;
    public UILabel ProjectedImprovementLabel;
    public UILabel ProjectedReliabilityLabel;
    public UILabel ProjectedImprovementValueLabel;
    public UILabel ProjectedReliabilityValueLabel;

    public GameObject OpenRocketProgramButtonGO;
    public UILabel OpenRocketProgramButtonLabel;
    public GameObject RocketProgramCannotBeOpenedButtonGO;
    public UILabel RocketProgramCannotBeOpenedButtonLabel;

    public GameObject SelectRocketButtonGO;
    public UILabel SelectRocketButtonLabel;
    public GameObject RocketCannotBeSelectedButtonGO;
    public UILabel RocketCannotBeSelectedButtonLabel;

    private MngeMsnCmpEntryType _mngeMsnCmpEntryType;

    /// <summary>
    /// Stays Invalid for ManageMissionComponent rows. The other two mode setters assign it, and
    /// other code reads it through OpenRocketProgramButtonActionType.
    /// </summary>
    private OpenRocketProgramButtonActionT _openRocketProgramButtonActionType = OpenRocketProgramButtonActionT.Invalid;

    private MissionComponent.RocketTypeT _rocketType = MissionComponent.RocketTypeT.NA;

    /// <summary>
    /// Set only by SetValuesAsRocketBeingSelectedForMissionConfigurationEntryType.
    /// ForceRefreshAllManageMngeMsnCmpEntriesInner and the close button check it to decide which
    /// list to refresh.
    /// </summary>
    private HQMsnCnfgsRocketListOverlay _hqMsnCnfgsRocketListOverlay = null;

    /// <summary>
    /// These launch and payload fields are filled only when the player owns the rocket and it is
    /// active. Otherwise they keep their default values.
    /// </summary>
    private int _launchIndex;
    private LaunchInformation.LaunchTypeT _launchType;
    private float _maxPayloadSupported;
    private float _minPayloadRequired;
    private float _extraBoostProvidedByPayload;

    /// <summary>
    /// Invalid is what the list overlay holds before it picks a mode for the row.
    /// </summary>
    public enum MngeMsnCmpEntryType
    {
        Invalid = -1,
        OpenRocketProgram = 0,
        ManageMissionComponent,
        RocketBeingSelectedForMissionConfiguration
    }

    /// <summary>
    /// OpenAndSelectProgram is chosen when the list is filtered by launch type, and for every row
    /// in the mission configuration rocket list. OpenProgram is chosen for an unfiltered list.
    /// </summary>
    public enum OpenRocketProgramButtonActionT
    {
        Invalid = -1,
        OpenProgram = 0,
        OpenAndSelectProgram
    }
    
    public OpenRocketProgramButtonActionT OpenRocketProgramButtonActionType
    {
        get
        {
            return _openRocketProgramButtonActionType;
        }
    }

    public MissionComponent.RocketTypeT RocketType
    {
        get
        {
            return _rocketType;
        }
    }

    public HQMsnCnfgsRocketListOverlay HQMsnCnfgsRocketListOverlay
    {
        get
        {
            return _hqMsnCnfgsRocketListOverlay;
        }
    }

    public int LaunchIndex
    {
        get
        {
            return _launchIndex;
        }
    }

    public LaunchInformation.LaunchTypeT LaunchType
    {
        get
        {
            return _launchType;
        }
    }

    public float MaxPayloadSupported
    {
        get
        {
            return _maxPayloadSupported;
        }
    }

    public float MinPayloadRequired
    {
        get
        {
            return _minPayloadRequired;
        }
    }

    public float ExtraBoostProvidedByPayload
    {
        get
        {
            return _extraBoostProvidedByPayload;
        }
    }

    public void SetValuesAsOpenRocketProgramEntryType(MissionComponent missionComponent, HQOpnRckPgmMngeMsnCmpsListOverlay hqOpnRckPgmMngeMsnCmpListOverlay, AssetsProvider assetsProvider, MissionComponentsManager missionComponentsManager, MngeMsnCmpEntryType mngeMsnCmpEntryType, Player player, GameWorld gameWorld, SpaceComplexDataManager spaceComplexDataManager, OpenRocketProgramButtonActionT openRocketProgramButtonActionType)
    {
        // This must come first: it resets the background to the available texture, and
        // SetOpenRocketProgramButtonsStateAndLabels may then replace that texture.
        SetValuesCommon(gameWorld, missionComponent, hqOpnRckPgmMngeMsnCmpListOverlay, assetsProvider, missionComponentsManager);

        _mngeMsnCmpEntryType = MngeMsnCmpEntryType.OpenRocketProgram;

        _openRocketProgramButtonActionType = openRocketProgramButtonActionType;

        // A program that is not open yet has nothing to close, and its projection labels are
        // hidden.
        CloseProgramButton.SetActive(false);

        ProjectionLabelsGO.SetActive(false);

        SetOpenRocketProgramButtonsStateAndLabels(missionComponent, player, gameWorld, spaceComplexDataManager);

        RDDummyAssignmentsAreaGO.SetActive(true);
    }

    public void SetValuesAsManageMissionComponentEntryType(GameWorld gameWorld, MissionComponent missionComponent, HQOpnRckPgmMngeMsnCmpsListOverlay hqOpnRckPgmMngeMsnCmpListOverlay, AssetsProvider assetsProvider, MissionComponentsManager missionComponentsManager, MngeMsnCmpEntryType mngeMsnCmpEntryType, bool closeProgramButtonMustBeActive)
    {
        SetValuesCommon(gameWorld, missionComponent, hqOpnRckPgmMngeMsnCmpListOverlay, assetsProvider, missionComponentsManager);

        _mngeMsnCmpEntryType = MngeMsnCmpEntryType.ManageMissionComponent;
        
        // In the list overlay, only the RocketsOnly manage list passes true; payload lists and
        // mixed lists get no close button.
        CloseProgramButton.SetActive(closeProgramButtonMustBeActive);

        ProjectionLabelsGO.SetActive(true);

        // Both open-program buttons are hidden whatever state the prefab had, because manage rows
        // show components the player already has.
        OpenRocketProgramButtonGO.SetActive(false);
        RocketProgramCannotBeOpenedButtonGO.SetActive(false);
    }

    public void SetValuesAsRocketBeingSelectedForMissionConfigurationEntryType(MissionComponent missionComponent, HQOpnRckPgmMngeMsnCmpsListOverlay hqOpnRckPgmMngeMsnCmpListOverlay, AssetsProvider assetsProvider, MissionComponentsManager missionComponentsManager, MngeMsnCmpEntryType mngeMsnCmpEntryType, int launchIndex, HQMsnCnfgsRocketListOverlay hqMsnCnfgsRocketListOverlay, LaunchInformation.LaunchTypeT launchType, float minPayloadRequired, float extraBoostProvidedByPayload, Player player, GameWorld gameWorld, SpaceComplexDataManager spaceComplexDataManager)
    {
        SetValuesCommon(gameWorld, missionComponent, hqOpnRckPgmMngeMsnCmpListOverlay, assetsProvider, missionComponentsManager);

        // This is set before SetOpenRocketProgramButtonsStateAndLabels may run below, because that
        // method reads it to decide whether to append the assign-to-slot text.
        _mngeMsnCmpEntryType = MngeMsnCmpEntryType.RocketBeingSelectedForMissionConfiguration;

        _openRocketProgramButtonActionType = OpenRocketProgramButtonActionT.OpenAndSelectProgram;

        _hqMsnCnfgsRocketListOverlay = hqMsnCnfgsRocketListOverlay;

        // Splits on ownership. A rocket the player owns and has active can be offered for
        // selection at once. Any other rocket gets the open-program buttons and the dummy
        // assignment area, as in OpenRocketProgram mode.
        if (player.HasMissionComponentAndItsActive(missionComponent.ID))
        {
            _launchIndex = launchIndex;

            _launchType = launchType;
            _maxPayloadSupported = missionComponent.GetMaxPayloadSupported(launchType);
            _minPayloadRequired = minPayloadRequired;
            _extraBoostProvidedByPayload = extraBoostProvidedByPayload;

            // The payload's own boost lowers what the rocket must lift. Example: required 12 and
            // boost 3 give 9, so a rocket supporting 10 for this launch type is selectable and one
            // supporting 8 is not. Equality counts as enough.
            float minPayload = _minPayloadRequired - _extraBoostProvidedByPayload;
            if (_maxPayloadSupported >= minPayload)
            {
                SelectRocketButtonGO.SetActive(true);
                SelectRocketButtonLabel.text = gameWorld.GetCommonGameWorldOrUIString("SELECT_ROCKET");
            }
            else
            {
                BackgroundTexture.mainTexture = Entry_ManageRocketUnavailableTexture;
 
                RocketCannotBeSelectedButtonGO.SetActive(true);
                RocketCannotBeSelectedButtonLabel.text = gameWorld.GetCommonGameWorldOrUIString("ROCKET_CANNOT_BE_SELECTED_WHY");
            }

            // Owned, active rockets get a close button here whether or not they can be selected.
            CloseProgramButton.SetActive(true);
        }
        else
        {
            SetOpenRocketProgramButtonsStateAndLabels(missionComponent, player, gameWorld, spaceComplexDataManager);

            RDDummyAssignmentsAreaGO.SetActive(true);
        }
    }

    /// <summary>
    /// Both checks must pass: the player must have room for another rocket program and be allowed
    /// to open this rocket type. The label then shows the creation cost with no fractional part. In
    /// mission configuration mode the label also gets the assign-to-slot text and a full stop.
    /// </summary>
    private void SetOpenRocketProgramButtonsStateAndLabels(MissionComponent missionComponent, Player player, GameWorld gameWorld, SpaceComplexDataManager spaceComplexDataManager)
    {
        if (player.CanOpenNewRocketProgramWithoutExceedingMaxCapacity(spaceComplexDataManager) && player.CanOpenRocketProgramFromType(missionComponent.RocketType, spaceComplexDataManager))
        {
            OpenRocketProgramButtonGO.SetActive(true);
            RocketProgramCannotBeOpenedButtonGO.SetActive(false);

            OpenRocketProgramButtonLabel.text = gameWorld.GetCommonGameWorldOrUIString("OPEN_ROCKET_PROGRAM_FOR") + " " + StringsFormatter.GetMoneyFormattedStringNoFractionalPart(missionComponent.CreationCost);
            if (_mngeMsnCmpEntryType == MngeMsnCmpEntryType.RocketBeingSelectedForMissionConfiguration)
            {
                OpenRocketProgramButtonLabel.text += " " + gameWorld.GetCommonGameWorldOrUIString("AND_ASSIGN_TO_ROCKET_SLOT") + ".";
            }
        }
        else
        {
            // If either check fails, the row gets the unavailable background and a button whose
            // label explains why.
            BackgroundTexture.mainTexture = Entry_ManageRocketUnavailableTexture;

            OpenRocketProgramButtonGO.SetActive(false);
            RocketProgramCannotBeOpenedButtonGO.SetActive(true);

            RocketProgramCannotBeOpenedButtonLabel.text = gameWorld.GetCommonGameWorldOrUIString("ROCKET_PGM_CANNOT_BE_OPENED_WHY");
        }
    }

    /// <summary>
    /// Fills what all three modes share. The base SetValues gets an empty extra text, so the name
    /// label shows only the name and the skill.
    /// </summary>
    private void SetValuesCommon(GameWorld gameWorld, MissionComponent missionComponent, HQOpnRckPgmMngeMsnCmpsListOverlay hqOpnRckPgmMngeMsnCmpListOverlay, AssetsProvider assetsProvider, MissionComponentsManager missionComponentsManager)
    {
        SetValues(gameWorld, missionComponent, hqOpnRckPgmMngeMsnCmpListOverlay, assetsProvider, missionComponentsManager, string.Empty);

        _rocketType = missionComponent.RocketType;

        CurrentReliabilityValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(missionComponent.CurrReliability);

        UnitCostValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(missionComponent.UnitCost);

        MassValueLabel.text = StringsFormatter.GetMassOrPayloadFormattedString(missionComponent.Mass);

        // The skill enum is cast to int because both the skill-name lookup and the icon lookup
        // take it as a number.
        int associatedSETSkill = (int)missionComponentsManager.GetAssociatedSETSkill(missionComponent.ID);
        AssociatedSETSkillLabel.text = Employee.GetSkillCompetencyName(gameWorld, PersonnelManager.EmployeeTypeT.SET, associatedSETSkill);
        // The icon texture is assigned only inside the callback, when the provider delivers it.
        assetsProvider.GetIconSETSpeciality(associatedSETSkill, delegate(Object value) { AssociatedSETSkillIcon.mainTexture = (Texture)value; });

        BackgroundTexture.mainTexture = Entry_ManageRocketTexture;
    }

    /// <summary>
    /// RefreshScreen is virtual, so this builds the assignment grid as soon as the row is
    /// initialized. The list overlay calls Initialize after the mode setter, so MissionComponentID
    /// is already set at this point.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        RefreshScreen();
    }

    protected override void RefreshScreen()
    {
        base.RefreshScreen();
        ForceRefreshRDAssignmentsGrid();
    }

    /// <summary>
    /// Rebuilds the grid from MissionComponentID and recomputes the projection afterwards, so the
    /// projection matches the slots just built.
    /// </summary>
    public void ForceRefreshRDAssignmentsGrid()
    {
        UpdateRDAssignmentsGrid(RDAssignmentsGrid, MissionComponentID, SETEmployeeEntryEmptyPrefab, SETEmployeeEntryNonEmptyPrefab, this);
        UpdateProjectedReliabilityImprovement();
    }

    public void AssignEmployeeToSlot(int slotID, int setEmployeeID)
    {
        AssignEmployeeToSlotInner(slotID, setEmployeeID, RDAssignmentsGrid, MissionComponentID, SETEmployeeEntryEmptyPrefab, SETEmployeeEntryNonEmptyPrefab, this, true);

        UpdateProjectedReliabilityImprovement();
        // Refreshes every row of the owning list, not only this one, after updating this row's own
        // projection.
        ForceRefreshAllManageMngeMsnCmpEntriesInner();
    }

    public void RemoveEmployeeFromSlot(int slotID, int setEmployeeID)
    {
        RemoveEmployeeFromSlotInner(slotID, setEmployeeID, RDAssignmentsGrid, MissionComponentID, SETEmployeeEntryEmptyPrefab, SETEmployeeEntryNonEmptyPrefab, this);

        UpdateProjectedReliabilityImprovement();
        ForceRefreshAllManageMngeMsnCmpEntriesInner();
    }

    /// <summary>
    /// Prefers the mission configuration rocket list when it is set, and otherwise uses the list
    /// overlay stored by SetValues. If neither is set, no other rows are refreshed.
    /// </summary>
    protected void ForceRefreshAllManageMngeMsnCmpEntriesInner()
    {
        if (_hqMsnCnfgsRocketListOverlay != null)
        {
            _hqMsnCnfgsRocketListOverlay.ForceRefreshAllManageMngeMsnCmpEntries();
        }
        else if (HQOpnRckPgmMngeMsnCmpListOverlay != null)
        {
            HQOpnRckPgmMngeMsnCmpListOverlay.ForceRefreshAllManageMngeMsnCmpEntries();
        }
    }

    private void UpdateProjectedReliabilityImprovement()
    {
        Player player = GamePlayerScriptRef.Player;
        MissionComponent missionComponent = player.GetMissionComponent(MissionComponentID);
        // The projection is shown only for components the player has. Otherwise the labels keep
        // their previous text.
        if (missionComponent != null)
        {
            float totalImprovement;
            MissionComponentsManager.ComputeProjectedImprovementForMsnCmp(player, MissionComponentID, out totalImprovement);

            // Projected reliability is current reliability plus the projected improvement, and
            // both are shown as one-decimal percentages. Example: current 70.0 and improvement 4.5
            // show 4.5 and 74.5.
            float totalReliability = totalImprovement + missionComponent.CurrReliability;

            ProjectedImprovementValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(totalImprovement);
            ProjectedReliabilityValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(totalReliability);
        }
    }
}
