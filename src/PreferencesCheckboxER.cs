 /*
  * Chooses which preferences sub-menu is shown when its toggle becomes checked; the change is
  * logged whether the toggle is checked or not.
  */
 using UnityEngine;

 public class PreferencesCheckboxER : WidgetEventReceiver
 {
  /// <summary>
  /// The values double as indices into the overlay's sub-menu array; NumPreferencesOptions is the
  /// count of options, not an option itself.
  /// </summary>
  public enum PreferencesOptionButtonT
  {
   Music = 0,
   SoundEffects,
   Language,
   NumPreferencesOptions
  }
  
  public PreferencesOverlay PreferencesOverlay;
  public PreferencesOptionButtonT PreferencesOptionButton;
  public UIToggle Toggle;
    
  public void OnChange()
  {
   bool isChecked = Toggle.value;
   Debug.Log("Preferences option checked: " + isChecked + " " + PreferencesOptionButton);
   if (isChecked)
   {
    PreferencesOverlay.PreferencesOptionButtonSelected = PreferencesOptionButton;
   }
  }
 }
