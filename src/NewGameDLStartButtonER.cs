 /*
  * Starts a new game from the difficulty overlay. It removes the top two overlays, then
  * initializes the game and pushes the world map scene. The call passes the mode, difficulty and
  * agency held by the difficulty overlay, the world's managers, and two zero arguments.
  */
 using UnityEngine;

 public class NewGameDLStartButtonER : WidgetEventReceiver
 {
  public NewGameDLOverlay NewGameDLOverlayScriptRef;
  
  
  private void OnClick()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
   
   SceneOrchestratorScriptRef.InitializeGamePushSceneWorldMap(AssetsProviderScriptRef, AmbientMusicManagerScriptRef, GamePlayerScriptRef.Player,
    GameWorldScriptRef,
    NewGameDLOverlayScriptRef.GameMode, 
    NewGameDLOverlayScriptRef.DifficultyLevel, 
    GameWorldScriptRef.GoalsManagerRef, 
    GameWorldScriptRef.MissionComponentsManagerRef, 
    NewGameDLOverlayScriptRef.SpaceAgency, 
    GameWorldScriptRef.PersonnelManagerRef,
    GameWorldScriptRef.ConstantsManagerRef,
    0,
    0);
  }
 }
