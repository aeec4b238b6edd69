 /*
  * When its toggle becomes checked, asks the preferences overlay to switch to this button's
  * language; unchecking does nothing.
  */
 using UnityEngine;

 public class PreferencesLangSelectionRadioButtonER : WidgetEventReceiver
 {
  public PreferencesOverlay PreferencesOverlay;
  public UIToggle Toggle;
  public PreferencesOverlay.LanguagesT Language;
  
  
  public void OnChange()
  {
   bool isChecked = Toggle.value;
   if (isChecked)
   {
    PreferencesOverlay.SetLanguage(Language);
   }
  }
 }
