 /*
  * When its toggle becomes checked, shows the description for this button's game mode and space
  * agency, then copies both to the game-mode overlay, where the proceed button reads them.
  */
 using UnityEngine;

 public class NewGameGMOptionButtonER : WidgetEventReceiver
 {
  public NewGameGMOverlay NewGameGMOverlayScriptRef;
  public UIToggle Toggle;
  public GameModeT.GameMode GameMode = GameModeT.GameMode.GameModeUndefined;
  public SpaceAgencyT SpaceAgency = SpaceAgencyT.SpaceAgencyUndefined;
  public UIComponentsTextScriptsManager UIComponentsTextScriptsManagerScriptRef;
  public UILabel GameModeDescriptionLabel;
  public UIButton ProceedButton;
  
  
  public void OnChange()
  {
   bool isChecked = Toggle.value;
   if (isChecked)
   {
    if (_initializeFunctionHasExecuted == false)
    {
     Initialize();
    }
    
    // Load the description of the game mode
    string descName = GameMode.ToString() + "-" + SpaceAgency.ToString() + "_DESCRIPTION";
    GameModeDescriptionLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString(descName);
    NewGameGMOverlayScriptRef.GameMode = GameMode;
    NewGameGMOverlayScriptRef.SpaceAgency = SpaceAgency;
   }
  }
 }
