 /*
  * Sets the new-game, load-game and back button labels from the localised string table when the
  * single-player overlay initializes.
  */
 using UnityEngine;

 public class SinglePlayerOverlay : UIScreenOrOverlay
 {
  public UILabel NewGameLabel;
  public UILabel LoadGameLabel;
  public UILabel BackButtonLabel;
  
  
  public override void Initialize()
  {
   base.Initialize();
   
   NewGameLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NEW_GAME");
   LoadGameLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("LOAD_GAME");
   BackButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("CANCEL");
  }
 }
