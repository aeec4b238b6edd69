/*
 * Adds graph objects to the screen base. While _firstUpdateHasRan is false, each Update
 * initializes the graphs if the subclass reports enough data. Once it is true, the next Update
 * shows the graphs (after moving them to layer 9) or hides them all, then sets a flag.
 * ForceInitializeGraphsGOs clears that flag so the next Update repeats the show-or-hide step.
 */
using UnityEngine;

public abstract class UIScreenOrOverlayWithStats : UIScreenOrOverlay {
  
  public GameObject[] GraphsGOs;
  protected bool _graphsGOsOrNotEnoughDataLabelsAreBeingDisplayed;
  
  protected abstract bool IsThereEnoughDataToDisplayGraphGOs();
  
  protected abstract void InitializeGraphsGOs();
  
  protected virtual void ActivateGraphGOsOrNotEnoughDataLabels() {
    if (IsThereEnoughDataToDisplayGraphGOs()) {
      for (int i = 0; i < GraphsGOs.Length; i++) { SceneOrchestratorScriptRef.MoveToLayer(GraphsGOs[i].transform, 9); GraphsGOs[i].SetActive(true); }
    } else {
      for (int i = 0; i < GraphsGOs.Length; i++) { GraphsGOs[i].SetActive(false); }
    }
  }
  
  protected override void Update() {
    base.Update();
    if (!_firstUpdateHasRan)
    {
      if (IsThereEnoughDataToDisplayGraphGOs())
      {
        InitializeGraphsGOs();
      }
    }
    else if (!_graphsGOsOrNotEnoughDataLabelsAreBeingDisplayed) {
      ActivateGraphGOsOrNotEnoughDataLabels();
      _graphsGOsOrNotEnoughDataLabelsAreBeingDisplayed = true;
    }
  }
  
  protected void ForceInitializeGraphsGOs() {
    InitializeGraphsGOs();
    _graphsGOsOrNotEnoughDataLabelsAreBeingDisplayed = false;
  }
}
