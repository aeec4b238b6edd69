/*
 * Starts asset loading on initialization and moves to the main menu once the assets provider
 * reports completion. After four seconds the label shows a loading message with loaded/total
 * resource counts, refreshed each frame.
 */
using UnityEngine;

public class LoadingScreenBaseScreen : UIScreenOrOverlay
{
    #region Variables

    public UILabel LoadingScreenLabel;

  float timeCounter = 0.0f;

  /// <summary>
  /// Ensures the main menu scene change is requested only once, since completion stays true on
  /// later frames.
  /// </summary>
  bool _changingState;

  #endregion

  #region Methods

  public override void Initialize()
  {
    base.Initialize();

    LoadingScreenLabel.text = string.Empty;

    // Loading is started here, and Update polls the provider's counters and completion flag.
    AssetsProviderScriptRef.StartLoadingProcess();
  }

  protected override void Update()
  {
    base.Update();

    timeCounter += Time.deltaTime;

    if (timeCounter > 4.0f)
    {
      string label = string.Empty;

        label = "Loading Graphical Resources\n(This only takes a while the first time, promise!)\n";

      label += "Number of resources loaded: " + AssetsProviderScriptRef.NumResourcesLoaded + "/" + AssetsProviderScriptRef.NumResourcesToLoad;
      
      LoadingScreenLabel.text = label;
    }

    if (AssetsProviderScriptRef.InitializationComplete)
    {
      if (!_changingState)
      {
        SceneOrchestratorScriptRef.ChangeSceneMainMenuAndAddMainMenuOverlayToBaseScreen();
        _changingState = true;
      }
    }
  }

  #endregion
}
