 /*
  * Returns to game-mode selection by removing the topmost overlay and then adding the game-mode
  * overlay again.
  */
 using UnityEngine;

 public class NewGameDLBackButtonER : WidgetEventReceiver
 {
  public NewGameDLOverlay NewGameDLOverlayScriptRef;
  
  
  private void OnClick()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
   SceneOrchestratorScriptRef.AddNewGameGMOverlayToBaseScreen();
  }
 }
