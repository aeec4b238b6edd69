/*
 * Plays the intro movie with its audio and leaves for the loading screen when the movie stops or
 * the player clicks or presses Escape. Initialize reads the saved audio settings, applies the
 * effects volume to the movie plane's audio source, takes the movie texture from the renderer's
 * material and starts playback. Update accumulates elapsed time so the version label can appear
 * between 5 and 17.5 seconds.
 */
using UnityEngine;

public class IntroBaseScreenGameLogic : UIScreenOrOverlay
{
    #region Variables

    public Renderer MovTextureRenderer;
    public AudioSource MovTextureAudioSource;

    public GameObject VersionNumberLabelGO;
  
    /// <summary>
    /// Seconds since this screen began updating, summed from frame deltas.
    /// </summary>
    float m_Time;
  
    public GameObject m_SplashSprite ;

    public AudioSource MoviePlaneAudioSource;
  
    TweenColor m_tweenColor;
    bool m_tweenToggleStarted;
  
    #endregion

    MovieTexture _movieTexture;
    
    #region Methods
    
    public override void Initialize()
    {
        base.Initialize();

        float initialMusicVolume;
        float initialEffectsVolume;
        AmbientMusicManagerScriptRef.InitializeAudioSettingsFromPlayerPrefs(out initialMusicVolume, out initialEffectsVolume);

        // Only the effects volume is applied here; the music volume read alongside it is not used
        // in this class.
        MoviePlaneAudioSource.volume = initialEffectsVolume;

        // The cast gives null when the main texture is not a MovieTexture, and the lines after it
        // would then throw.
        _movieTexture = MovTextureRenderer.material.mainTexture as MovieTexture;

        Debug.Log("Duration: " + _movieTexture.duration);
        Debug.Log("Size: " + _movieTexture.width + "x" + _movieTexture.height);
        Debug.Log("Is ready to play: " + _movieTexture.isReadyToPlay);

        _movieTexture.Play();
        MovTextureAudioSource.Play();
    }

    protected override void Update()
    {
        base.Update();
        m_Time += Time.deltaTime;

        // Skipping or the end of the movie takes priority over the label timing on the same frame.
        if (GeneralInputManagerScriptRef.GetMouseButtonUp(0) || GeneralInputManagerScriptRef.GetKeyDown(KeyCode.Escape) || !_movieTexture.isPlaying)
        {
            _movieTexture.Pause();
            SceneOrchestratorScriptRef.ChangeSceneLoadingScreen();
        }
        else if (m_Time > 17.5f)
            VersionNumberLabelGO.SetActive(false);
        else if (m_Time > 5f)
        {
            VersionNumberLabelGO.GetComponent<UILabel>().text = SPMConstants.FullVersionInfo();
            VersionNumberLabelGO.SetActive(true);
        }
    }

    #endregion
}
