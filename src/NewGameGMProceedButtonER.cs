 /*
  * Moves on to difficulty selection: removes the game-mode overlay and opens the difficulty
  * overlay with the chosen game mode and space agency.
  */
 using UnityEngine;

 public class NewGameGMProceedButtonER : WidgetEventReceiver
 {
  public NewGameGMOverlay NewGameGMOverlayScriptRef;
  
  
  private void OnClick()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
   SceneOrchestratorScriptRef.AddNewGameDLOverlayToBaseScreen(NewGameGMOverlayScriptRef.GameMode, NewGameGMOverlayScriptRef.SpaceAgency);
  }
 }
