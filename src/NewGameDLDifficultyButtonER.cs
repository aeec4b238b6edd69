 /*
  * When its toggle becomes checked, shows the description for this button's difficulty level and
  * records that level on the difficulty overlay.
  */
 using UnityEngine;

 public class NewGameDLDifficultyButtonER : WidgetEventReceiver
 {
  public NewGameDLOverlay NewGameDLOverlayScriptRef;
  public UIToggle Toggle;
  public UIComponentsTextScriptsManager UIComponentsTextScriptsManagerScriptRef;
  public UILabel DifficultyLevelDescriptionLabel;
  public DifficultyLevelT DifficultyLevel;
  
  
  public void OnChange()
  {
   bool isChecked = Toggle.value;
   if (isChecked)
   {
    // If OnChange arrives before this receiver has initialized, Initialize runs here first, ahead
    // of the string lookup below.
    if (_initializeFunctionHasExecuted == false)
    {
     Initialize();
    }
    
    DifficultyLevelDescriptionLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString(DifficultyLevel.ToString() + "_DESCRIPTION");
    NewGameDLOverlayScriptRef.DifficultyLevel = DifficultyLevel;
   }
  }
 }
