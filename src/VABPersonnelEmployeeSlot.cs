/*
 * One clickable personnel slot showing a position name, the assigned employee's name, portrait and
 * competency, and a skill icon chosen by employee type and skill index. The layout overlay fills
 * it through SetValues, or through the two label-only setters, which also disable clicks. An
 * enabled click opens the available personnel list for this slot, or an information popup when
 * nobody of this type is available.
 */
using UnityEngine;

public class VABPersonnelEmployeeSlot : UIScreenOrOverlay
{
    public UILabel PositionNameLabel;
    public UITexture EmployeePortrait;
    public UITexture SkillImage;
    public UILabel EmployeeNameLabel;
    public UILabel SkillCompetencyValueLabel;
    private bool _isEmpty;
    /// <summary>
    /// Set to -1 for an empty slot by the layout. The layout and the assignments overlay test this
    /// value to tell empty slots from filled ones.
    /// </summary>
    private int _employeeID;
    /// <summary>
    /// Not set by SetValues. The layout assigns it directly beforehand, and the skill icon depends
    /// on it.
    /// </summary>
    public PersonnelManager.EmployeeTypeT EmployeeType = PersonnelManager.EmployeeTypeT.INVALID;
    public int SlotID;
    public int SkillIndex;
    [HideInInspector]
    public VABAssignmentsLayoutOverlay VABAssignmentsLayoutOverlayScriptRef;
    private bool _mustBeDisabled;

    public int EmployeeID
    {
        get
        {
            return _employeeID;
        }
    }

    /// <summary>
    /// Competency shows one decimal place only when above 0, and a portrait is requested only for a
    /// global ID above 0. The -1 values passed for empty slots therefore leave both blank. The icon
    /// is refreshed last, after SkillIndex is updated.
    /// </summary>
    public void SetValues (int slotID, string positionName, bool isEmpty, int employeeID, int employeeGlobalID, string employeeName, int skillIndex, float skillCompetency, VABAssignmentsLayoutOverlay vabAssignmentsLayoutOverlay, bool mustBeDisabled, Employee employee, PersonnelManager.EmployeeTypeT employeeType)
    {
        SlotID = slotID;
        PositionNameLabel.text = positionName;
        _isEmpty = isEmpty;
        _employeeID = employeeID;
        EmployeeNameLabel.text = employeeName;
        SkillIndex = skillIndex;
        SkillCompetencyValueLabel.text = (skillCompetency > 0 ? StringsFormatter.GetFloatOneDecimalPlace(skillCompetency) : string.Empty);
        VABAssignmentsLayoutOverlayScriptRef = vabAssignmentsLayoutOverlay;
        _mustBeDisabled = mustBeDisabled;

        if (employeeGlobalID > 0)
        {
            AssetsProviderScriptRef.GetPortraitPhotoOrSilhouette(employeeType, employee, (UnityEngine.Object value) => { EmployeePortrait.mainTexture = value as Texture; });
        }

        this.SetIconSpeciality();
    }

    /// <summary>
    /// Leaves VABAssignmentsLayoutOverlayScriptRef unset. Because the slot is disabled, OnClick
    /// returns before it would use that reference.
    /// </summary>
    public void SetInfoWhenDisplayingInsideMissionConfigurationInformationOverlay(string positionName)
    {
        _mustBeDisabled = true;
        PositionNameLabel.text = positionName;
        EmployeeNameLabel.text = string.Empty;
        SkillCompetencyValueLabel.text = string.Empty;

        SetIconSpeciality();
    }

    public void SetAsNotUsedAtAll(string positionName)
    {
        _mustBeDisabled = true;
        PositionNameLabel.text = positionName;
        EmployeeNameLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NOT_REQUIRED");
        SkillCompetencyValueLabel.text = string.Empty;
        
        SetIconSpeciality();
    }

    private void SetIconSpeciality()
    {
        // Any other type, such as INVALID, leaves the current icon texture unchanged.
        if (EmployeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
        {
            AssetsProviderScriptRef.GetIconAstronautSpeciality(SkillIndex, (UnityEngine.Object value) => { SkillImage.mainTexture = value as Texture; });
        }
        else if (EmployeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
        {
            AssetsProviderScriptRef.GetIconMCSpeciality(SkillIndex, (UnityEngine.Object value) => { SkillImage.mainTexture = value as Texture; });
        }
    }

    /// <summary>
    /// Disabled slots ignore clicks. The available personnel overlay receives this slot's ID, its
    /// layout, its employee type and its skill index.
    /// </summary>
    protected virtual void OnClick()
    {
        if (_mustBeDisabled)
        {
            return;
        }

        if (GamePlayerScriptRef.Player.GetPersonnelAvailableCount(EmployeeType) > 0)
        {
            SceneOrchestratorScriptRef.AddAvailablePersonnelOverlayToBaseScreen(SlotID, VABAssignmentsLayoutOverlayScriptRef, EmployeeType, SkillIndex, GamePlayerScriptRef.Player);
        }
        else
        {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_EMPLOYEES_AVAILABLE_THIS_ASSIGNMENT"), OnMessagePopupOKButtonClicked, true);
        }
    }

    private void OnMessagePopupOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }

    private void OnMessagePopupYesButtonClicked()
    {
        SceneOrchestratorScriptRef.ChangeSceneInGameScreenAndAddHirePersonnelOverlayToBaseScreen(EmployeeType, string.Empty);
    }

    private void OnMessagePopupNoButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
