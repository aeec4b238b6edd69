using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class MainMenuBaseScreen : UIScreenOrOverlay
{
    public GameObject CompetitionButtonGO;
    public UILabel CopyrightInfoLabel;

    public override void OnReactivate()
    {
        base.OnReactivate();
        ReactivateMusic(true);
    }

    public override void Initialize()
    {
        base.Initialize();

        CopyrightInfoLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("COPYRIGHT_INFO") 
            + GameWorldScriptRef.GetCommonGameWorldOrUIString("VERSION") + " " + SPMConstants.VersionNumber + " " + SPMConstants.BuildDate;

        // Compared with today's date inclusively, so the button is still shown on the deadline day
        // itself.
        DateTime deadline = new DateTime(2014, 11, 30);
        CompetitionButtonGO.SetActive(DateTime.Today <= deadline);
    }

    protected override void Update()
    {
        base.Update();
        if (!_firstUpdateHasRan)
        {
            _firstUpdateHasRan = true;
            _firstUpdateRanTime = Time.time;
            ReactivateMusic(false);
        }
    }
    
    private void ReactivateMusic(bool randomizeStartTime)
    {
        // All audio is stopped first so the menu music is the only thing playing.
        AmbientMusicManagerScriptRef.StopAllAudio();
        AmbientMusicManagerScriptRef.PlayMusicMainMenu(randomizeStartTime);
    }
}
