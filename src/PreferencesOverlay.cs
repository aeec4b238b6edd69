 /*
  * Preferences overlay with music, sound-effects and language sub-menus. Start restores the saved
  * language and pre-checks its toggle, and Initialize sets both volume sliders from the ambient
  * music manager. Selecting a category shows only that category's sub-menu and decides which
  * slider OnAudioVolumeChanged applies. A language change is saved to PlayerPrefs and announced
  * with a popup saying that a restart is needed.
  */
 using UnityEngine;

 public class PreferencesOverlay : UIScreenOrOverlay
 {
  /// <summary>
  /// The member names are the suffixes stored under the "Language" key, and their values index both
  /// LanguageSelectionToggles and LanguagesNames, so all three must keep the same order.
  /// </summary>
  public enum LanguagesT
  {
   EN = 0,
   DE,
   FR
  }
  
  public GameObject[] PreferencesSubMenus;
  public UILabel MusicVolumeValueLabel;
  public UILabel SoundEffectsVolumeValueLabel;
  public UISlider MusicVolumeSlider;
  public UISlider SoundEffectsSlider;
  public UIToggle[] LanguageSelectionToggles;
  
  
  private string[] LanguagesNames = { "English", "German", "French" };
  private string _currLanguageSuffix;
  private LanguagesT _currLanguage;
  private PreferencesCheckboxER.PreferencesOptionButtonT _preferencesOptionButtonSelected;
  
  
  public override void Start()
  {
   base.Start();
   
   // Retrieve language from preferences
   _currLanguageSuffix = PlayerPrefs.GetString("Language", "EN");
   // Enum.Parse throws if the saved string does not name a member of LanguagesT.
   _currLanguage = (LanguagesT)System.Enum.Parse(typeof(LanguagesT), _currLanguageSuffix);
   LanguageSelectionToggles[(int)_currLanguage].startsActive = true;
  }
  
  
  public override void Initialize()
  {
   base.Initialize();
   
   // Set sliders to current settings
   MusicVolumeSlider.value = AmbientMusicManagerScriptRef.GetMusicVolume();
   SoundEffectsSlider.value = AmbientMusicManagerScriptRef.GetSoundEffectsVolume();
  }
  
  
  public PreferencesCheckboxER.PreferencesOptionButtonT PreferencesOptionButtonSelected
  {
   set {
    _preferencesOptionButtonSelected = value;
    
    // Runs once per option and activates only the sub-menu whose index equals the selection;
    // selecting Language, for example, hides the two audio sub-menus.
    for (int i = 0; i < (int)PreferencesCheckboxER.PreferencesOptionButtonT.NumPreferencesOptions; i++)
    {
     SetPreferencesSubMenuActive(i, ((int)_preferencesOptionButtonSelected == i));
    }
   }
  }
  
  
  private void SetPreferencesSubMenuActive(int index, bool active)
  {
   PreferencesSubMenus[index].SetActive(active);
  }
  
  
  public void OnAudioVolumeChanged()
  {
   float value = 0;
   // When the Language sub-menu is selected, neither volume changes and 0 is logged.
   if (_preferencesOptionButtonSelected == PreferencesCheckboxER.PreferencesOptionButtonT.Music)
   {
    value = MusicVolumeSlider.value;
    SetMusicVolume(value);
   }
   else if (_preferencesOptionButtonSelected == PreferencesCheckboxER.PreferencesOptionButtonT.SoundEffects)
   {
    value = SoundEffectsSlider.value;
    SetSoundEffectsVolume(value);
   }
   Debug.Log("Audio volume: " + value);
  }
  
  
  private void SetMusicVolume(float value)
  {
   AmbientMusicManagerScriptRef.SetMusicVolume(value);
   MusicVolumeValueLabel.text = GetFormattedPercentage(value);
  }
  
  
  private void SetSoundEffectsVolume(float value)
  {
   AmbientMusicManagerScriptRef.SetSoundEffectsVolume(value);
   SoundEffectsVolumeValueLabel.text = GetFormattedPercentage(value);
  }
  
  
  private string GetFormattedPercentage(float value)
  {
   // Lerp clamps the value to the 0 to 1 range, so a slider value of 0.456 gives 45.6 before
   // formatting.
   float percentage = Mathf.Lerp(0.0f, 100.0f, value);
   return StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(percentage);
  }
  
  
  public void SetLanguage(LanguagesT language)
  {
   string langSuffix = language.ToString();
   // Choosing the language already in use does nothing: no save and no popup.
   if (langSuffix != _currLanguageSuffix)
   {
    // The fields change before the toggle is set, so a change event from that toggle calling back
    // into SetLanguage finds the same suffix and returns.
    _currLanguage = language;
    _currLanguageSuffix = langSuffix;
    LanguageSelectionToggles[(int)_currLanguage].value = true;
    PlayerPrefs.SetString("Language", langSuffix);
    SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen", 
     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), 
     "The language has been successfully changed to " + LanguagesNames[(int)language] + ". Please restart the game in order to make the change effective.", 
     OnOKButtonClicked,
     true);
   }
  }
  
  
  private void OnOKButtonClicked()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
  }
 }
