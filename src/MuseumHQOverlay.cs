/*
 * Shows headquarters museum records for four entries each: the most programs opened during a
 * season and the most programs active at once, as amount-and-date text. Initialize sets fixed
 * English screen titles and then refreshes.
 */
using UnityEngine;
using PersonnelMuseumMethods;

public class MuseumHQOverlay : UIScreenOrOverlay
{
    public UILabel[] MaximumNumberOfOpenedProgramsAmountAndDateLabels;
    public UILabel[] MaximumNumberOfSimultaneouslyActiveProgramsAmountAndDateLabels;
    public void SetValues()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        if(!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Invalid public fields!");
            return;
        }

        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.SetValues("Museum", "Headquarters", true, true, true);

        RefreshScreen();
    }

    protected override void RefreshScreen()
    {
        base.RefreshScreen();
        Player player = GameWorldScriptRef.GamePlayerScriptRef.Player;
        MuseumRecordHQ museumHQRecord = player.MuseumRecords.MuseumRecordHQ;
        // The count is fixed at four, so both label arrays and both record arrays need at least
        // four entries.
        for(int i = 0; i < 4; i++)
        {
            MaximumNumberOfOpenedProgramsAmountAndDateLabels[i].text = museumHQRecord.MaximumNumberOfProgramsOpenedDuringASeason[i].GetAmountAsIntAndDateAsString();
            MaximumNumberOfSimultaneouslyActiveProgramsAmountAndDateLabels[i].text = museumHQRecord.MaximumNumberOfSimultaneouslyActivePrograms[i].GetAmountAsIntAndDateAsString();
        }
    }
}
