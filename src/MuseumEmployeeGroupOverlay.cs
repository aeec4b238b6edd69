/*
 * Shows the museum records for one employee group: the top employee for each skill, plus the
 * employees with the highest average skill, morale, learning potential and salary, each with
 * amount-and-date text. SetValues must set the group type before Initialize, which sets the base
 * screen titles, picks a filler image and calls RefreshScreen. RefreshScreen reads the group's
 * record from the player's museum records and turns each stored global ID into a name through the
 * personnel manager's candidate lookup.
 */
using UnityEngine;
using PersonnelMuseumMethods;

public class MuseumEmployeeGroupOverlay : UIScreenOrOverlay
{
    public Texture[] FillerImages;
    public UITexture FillerImage;
    public UILabel[] SkillsNamesLabels;
    public UILabel[] EmployeesWithHighestSkillsNameLabels;
    public UILabel[] EmployeesWithHighestSkillsAmountAndDateLabels;
    public UILabel EmployeeWithHighestAverageSkillNameLabel;
    public UILabel EmployeeWithHighestAverageSkillAmountAndDateLabel;
    public UILabel EmployeeWithHighestMoraleLevelNameLabel;
    public UILabel EmployeeWithHighestMoraleLevelAmountAndDateLabel;
    public UILabel EmployeeWithHighestLearningPotentialNameLabel;
    public UILabel EmployeeWithHighestLearningPotentialAmountAndDateLabel;
    public UILabel EmployeeWithHighestSalaryNameLabel;
    public UILabel EmployeeWithHighestSalaryAmountAndDateLabel;
    /// <summary>
    /// Stays INVALID until SetValues is called.
    /// </summary>
    PersonnelManager.EmployeeTypeT _employeeType = PersonnelManager.EmployeeTypeT.INVALID;

    public PersonnelManager.EmployeeTypeT EmployeeType
    {
        get
        {
            return _employeeType;
        }
    }

    public void SetValues(PersonnelManager.EmployeeTypeT employeeType)
    {
        _employeeType = employeeType;
    }

    public override void Initialize()
    {
        base.Initialize();

        if(!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Invalid public fields!");
            return;
        }

        string groupTypeAsText = PersonnelManager.GetEmployeeGroupTypeAsString(_employeeType, GameWorldScriptRef, GamePlayerScriptRef.Player.SpaceAgency);

        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("MUSEUM"), groupTypeAsText, true, true, true);

        Player player = GamePlayerScriptRef.Player;
        // There are three images per employee type, one per agency index. A type converting to 1
        // with agency index 2 selects image 5, so FillerImages needs an entry for every such
        // combination.
        int imageIndex = (int)_employeeType * 3 + player.SpaceAgencyAsZeroBasedIndex;
        FillerImage.mainTexture = FillerImages[imageIndex];

        RefreshScreen();
    }

    protected override void RefreshScreen()
    {
        base.RefreshScreen();
        Player player = GameWorldScriptRef.GamePlayerScriptRef.Player;
        PersonnelManager personnelManager = GameWorldScriptRef.PersonnelManagerRef;
        PersonnelGroupMuseumRecord personnelGroupMuseumRecord = player.MuseumRecords.GetPersonnelGroupMuseumRecord(_employeeType);
        // SkillsNamesLabels sets the loop count, so the other two label arrays and
        // MostSkilledEmployeesGlobalIDs must hold at least as many entries.
        for(int i = 0; i < SkillsNamesLabels.Length; i++)
        {
            // The four leading spaces indent each skill name within its label.
            SkillsNamesLabels[i].text = "    " + Employee.GetSkillCompetencyName(GameWorldScriptRef, _employeeType, i, false);
            // Record entry i is matched to skill index i, the same index used for the skill name
            // above.
            EmployeesWithHighestSkillsNameLabels[i].text = (personnelManager.GetPersonnelCandidate(_employeeType, personnelGroupMuseumRecord.MostSkilledEmployeesGlobalIDs[i].GlobalID)).Name;
            EmployeesWithHighestSkillsAmountAndDateLabels[i].text = personnelGroupMuseumRecord.MostSkilledEmployeesGlobalIDs[i].GetAmountAndDateAsString();
        }

        // Each remaining record follows the same pattern: the name comes from the candidate lookup
        // by global ID, then the record supplies its own amount-and-date text.
        EmployeeWithHighestAverageSkillNameLabel.text = (personnelManager.GetPersonnelCandidate(_employeeType, personnelGroupMuseumRecord.EmployeeWithHighestAvgSkillsGlobalID.GlobalID)).Name;
        EmployeeWithHighestAverageSkillAmountAndDateLabel.text = personnelGroupMuseumRecord.EmployeeWithHighestAvgSkillsGlobalID.GetAmountAndDateAsString();

        EmployeeWithHighestMoraleLevelNameLabel.text = (personnelManager.GetPersonnelCandidate(_employeeType, personnelGroupMuseumRecord.EmployeeWithHighestMorale.GlobalID)).Name;
        EmployeeWithHighestMoraleLevelAmountAndDateLabel.text = personnelGroupMuseumRecord.EmployeeWithHighestMorale.GetAmountAndDateAsString();

        EmployeeWithHighestLearningPotentialNameLabel.text = (personnelManager.GetPersonnelCandidate(_employeeType, personnelGroupMuseumRecord.EmployeeWithHighestLearningPotential.GlobalID)).Name;
        EmployeeWithHighestLearningPotentialAmountAndDateLabel.text = personnelGroupMuseumRecord.EmployeeWithHighestLearningPotential.GetAmountAndDateAsString();

        EmployeeWithHighestSalaryNameLabel.text = (personnelManager.GetPersonnelCandidate(_employeeType, personnelGroupMuseumRecord.EmployeeWithHighestSalary.GlobalID)).Name;
        EmployeeWithHighestSalaryAmountAndDateLabel.text = personnelGroupMuseumRecord.EmployeeWithHighestSalary.GetAmountAndDateAsString();
    }
}
