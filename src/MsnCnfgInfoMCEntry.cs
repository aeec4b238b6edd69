/*
 * Fills one entry of the mission configuration info overlay, showing either a mission component or
 * an employee (flight crew or flight controller) with a thumbnail, a name and one value layout.
 * Each public setter activates a thumbnail object and hands the texture and name to a private
 * helper. It then writes the labels for its own layout and clears the labels used by the other
 * layouts, so a reused entry does not keep the previous layout's values. The layouts are
 * reliability plus involvement side by side, involvement alone centered, a centered upgrade or
 * downgrade factor, or a deceased tag. Textures arrive through asset-provider callbacks.
 */
using UnityEngine;

public class MsnCnfgInfoMCEntry : WidgetEventReceiver
{
    public GameObject MissionComponentThumbnailGO;
    public UITexture MissionComponentTexture;
    public GameObject EmployeeSkillThumbnailGO;
    public UITexture EmployeeSkillTexture;
    public UILabel ReliabilityLabel;
    public UILabel ReliabilityValueLabel;
    public UILabel InvolvementLabel;
    public UILabel InvolvementValueLabel;
    public UILabel InvolvementCenteredLabel;
    public UILabel InvolvementValueCenteredLabel;
    public UILabel UpgradeDowngradeFactorCenteredLabel;
    public UILabel UpgradeDowngradeFactorValueCenteredLabel;
    public UILabel DeceasedLabel;
    public UILabel NameLabel;

    /// <summary>
    /// Shows reliability and involvement side by side when reliability is positive. At zero or
    /// below, the reliability column is cleared and only the centered involvement is shown. For
    /// example, reliability 72.5 with involvement 30 fills both value labels, while reliability 0
    /// leaves only the centered 30 formatted as a percentage.
    /// </summary>
    public void SetValuesForMissionComponent(string missionComponentID, float reliabilityValue,
        float involvementValue)
    {
        MissionComponentThumbnailGO.SetActive(true);
        SetMissionComponentThumbnailTextureAndNameLabel(missionComponentID);
        if (reliabilityValue > 0f)
        {
            ReliabilityValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(reliabilityValue);
            InvolvementValueLabel.text =
                StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(involvementValue);
            // One chained assignment blanks the five labels that belong to the other layouts.
            InvolvementValueCenteredLabel.text = InvolvementCenteredLabel.text =
                UpgradeDowngradeFactorCenteredLabel.text = UpgradeDowngradeFactorValueCenteredLabel.text =
                    DeceasedLabel.text = string.Empty;
        }
        else
        {
            InvolvementValueCenteredLabel.text =
                StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(involvementValue);
            // The static captions ReliabilityLabel and InvolvementLabel are cleared here too, so
            // the side-by-side layout disappears entirely.
            ReliabilityValueLabel.text = ReliabilityLabel.text = InvolvementValueLabel.text =
                InvolvementLabel.text = UpgradeDowngradeFactorCenteredLabel.text = UpgradeDowngradeFactorValueCenteredLabel.text = DeceasedLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Uses the centered upgrade or downgrade layout. A factor of zero or more gets the upgrade
    /// caption and a negative one gets the downgrade caption, so -12.5 is shown under the downgrade
    /// caption; the factor itself goes through the percentage formatter.
    /// </summary>
    public void SetValuesForMissionComponent(string missionComponentID, float upgradeDowngradeFactor)
    {
        MissionComponentThumbnailGO.SetActive(true);
        SetMissionComponentThumbnailTextureAndNameLabel(missionComponentID);
        if (upgradeDowngradeFactor >= 0f)
            UpgradeDowngradeFactorCenteredLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("UPGRADE") + ":";
        else
            UpgradeDowngradeFactorCenteredLabel.text =
                GameWorldScriptRef.GetCommonGameWorldOrUIString("DOWNGRADE") + ":";
        UpgradeDowngradeFactorValueCenteredLabel.text =
            StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(upgradeDowngradeFactor);
        ReliabilityValueLabel.text = ReliabilityLabel.text = InvolvementValueLabel.text = InvolvementLabel.text = InvolvementValueCenteredLabel.text = InvolvementCenteredLabel.text =
                DeceasedLabel.text = string.Empty;
    }

    /// <summary>
    /// Activates the mission component thumbnail. For a non-empty ID it requests the texture and
    /// looks up the name; an empty ID only clears the name and leaves whatever texture was assigned
    /// before. A null ID throws at the Equals call.
    /// </summary>
    private void SetMissionComponentThumbnailTextureAndNameLabel(string missionComponentID)
    {
        MissionComponentThumbnailGO.SetActive(true);
        if (!missionComponentID.Equals(string.Empty))
        {
            AssetsProviderScriptRef.GetMissionComponentThumbnailTexture(missionComponentID, value =>
            {
                MissionComponentTexture.mainTexture =
                    (Texture) value;
            });
            NameLabel.text = GameWorldScriptRef.MissionComponentsManagerRef
                .GetMissionComponentName(missionComponentID);
        }
        else
        {
            NameLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Works like the component reliability setter, with skill competency in place of reliability.
    /// A competency of zero or less likewise switches to the centered involvement layout.
    /// </summary>
    public void SetValuesForFlightCrewOrFlightControllers(
        MsnCnfgInfoOverlay.MicroDiagramSelectedOption microDiagramSelectedOption, string name,
        PersonnelManager.EmployeeTypeT employeeType, int skillCompetencyIndex, float skillCompetencyValue,
        float involvementValue)
    {
        EmployeeSkillThumbnailGO.SetActive(true);
        SetFlightCrewOrFlightControllerThumbnailTextureAndNameLabel(microDiagramSelectedOption, name, employeeType,
            skillCompetencyIndex);
        if (skillCompetencyValue > 0f)
        {
            ReliabilityValueLabel.text =
                StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(skillCompetencyValue);
            InvolvementValueLabel.text =
                StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(involvementValue);
            InvolvementValueCenteredLabel.text = InvolvementCenteredLabel.text =
                UpgradeDowngradeFactorCenteredLabel.text = UpgradeDowngradeFactorValueCenteredLabel.text =
                    DeceasedLabel.text = string.Empty;
        }
        else
        {
            InvolvementValueCenteredLabel.text =
                StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(involvementValue);
            ReliabilityValueLabel.text = ReliabilityLabel.text = InvolvementValueLabel.text =
                InvolvementLabel.text = UpgradeDowngradeFactorCenteredLabel.text = UpgradeDowngradeFactorValueCenteredLabel.text = DeceasedLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Works like the component upgrade or downgrade setter, and a factor of exactly zero counts as
    /// an upgrade.
    /// </summary>
    public void SetValuesForFlightCrewOrFlightControllers(
        MsnCnfgInfoOverlay.MicroDiagramSelectedOption microDiagramSelectedOption, string name,
        PersonnelManager.EmployeeTypeT employeeType, int skillCompetencyIndex, float upgradeFactor)
    {
        EmployeeSkillThumbnailGO.SetActive(true);
        SetFlightCrewOrFlightControllerThumbnailTextureAndNameLabel(microDiagramSelectedOption, name, employeeType,
            skillCompetencyIndex);
        if (upgradeFactor >= 0f)
            UpgradeDowngradeFactorCenteredLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("UPGRADE") + ":";
        else
            UpgradeDowngradeFactorCenteredLabel.text =
                GameWorldScriptRef.GetCommonGameWorldOrUIString("DOWNGRADE") + ":";
        UpgradeDowngradeFactorValueCenteredLabel.text =
            StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(upgradeFactor);
        ReliabilityValueLabel.text = ReliabilityLabel.text = InvolvementValueLabel.text =
            InvolvementLabel.text = InvolvementValueCenteredLabel.text = InvolvementCenteredLabel.text =
                DeceasedLabel.text = string.Empty;
    }

    /// <summary>
    /// Shows only the deceased tag beside the thumbnail and name, and clears every value label and
    /// caption.
    /// </summary>
    public void SetValuesForFallenFlightCrew(
        MsnCnfgInfoOverlay.MicroDiagramSelectedOption microDiagramSelectedOption, string name,
        PersonnelManager.EmployeeTypeT employeeType, int skillCompetencyIndex)
    {
        EmployeeSkillThumbnailGO.SetActive(true);
        SetFlightCrewOrFlightControllerThumbnailTextureAndNameLabel(microDiagramSelectedOption, name, employeeType,
            skillCompetencyIndex);
        DeceasedLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("DECEASED");
        UpgradeDowngradeFactorCenteredLabel.text = UpgradeDowngradeFactorValueCenteredLabel.text = ReliabilityValueLabel.text =
            ReliabilityLabel.text = InvolvementValueLabel.text = InvolvementLabel.text =
                InvolvementValueCenteredLabel.text = InvolvementCenteredLabel.text = string.Empty;
    }

    /// <summary>
    /// Chooses the speciality icon. Astronauts use icon index 0 with the astronaut type. Flight
    /// controllers use the skill competency index with the mission control type. Any other option
    /// keeps the passed employee type with index 0. The name label is set directly from the
    /// argument without any lookup.
    /// </summary>
    private void SetFlightCrewOrFlightControllerThumbnailTextureAndNameLabel(
        MsnCnfgInfoOverlay.MicroDiagramSelectedOption microDiagramSelectedOption, string name,
        PersonnelManager.EmployeeTypeT employeeType, int skillCompetencyIndex)
    {
        EmployeeSkillThumbnailGO.SetActive(true);
        var iconSpecialityEmployeeSkillOrPositionIndex = 0;
        if (microDiagramSelectedOption == MsnCnfgInfoOverlay.MicroDiagramSelectedOption.Astronauts)
        {
            iconSpecialityEmployeeSkillOrPositionIndex = 0;
            employeeType = PersonnelManager.EmployeeTypeT.ASTRONAUTS;
        }
        else if (microDiagramSelectedOption ==
                 MsnCnfgInfoOverlay.MicroDiagramSelectedOption.FlightControllers)
        {
            iconSpecialityEmployeeSkillOrPositionIndex = skillCompetencyIndex;
            employeeType = PersonnelManager.EmployeeTypeT.MISSIONCONTROL;
        }
        AssetsProviderScriptRef.GetIconSpecialityThumbnail(employeeType, iconSpecialityEmployeeSkillOrPositionIndex,
            value =>
            {
                EmployeeSkillTexture.mainTexture =
                    (Texture) value;
            });
        NameLabel.text = name;
    }
}
