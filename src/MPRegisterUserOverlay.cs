 /*
  * Validates a registration form and, when every check passes, passes the serial number, login,
  * password and e-mail to the PBEM manager's RegisterUser, along with this overlay and the main
  * menu screen path. The three checks run in a fixed order and stop at the first failure. A
  * failure shows an OK popup whose callback removes that popup and brings back the main overlay in
  * place of the processing overlay. The login and password values come from the MPLoginBaseOverlay
  * base; this class adds the confirm-password and e-mail inputs.
  */
 using UnityEngine;

 public class MPRegisterUserOverlay : MPLoginBaseOverlay
 {
  public UIInput ConfirmPasswordValueLabel;
  public UIInput EMailValueLabel;
  
  /// <summary>
  /// Reads and writes the confirm-password input's text directly, so the value is whatever the
  /// widget holds at that moment.
  /// </summary>
  public string ConfirmPasswordValue
  {
   get {
    return ConfirmPasswordValueLabel.value;
   }
   set {
    ConfirmPasswordValueLabel.value = value;
   }
  }
  
  public string EMailValue
  {
   get {
    return EMailValueLabel.value;
   }
   set {
    EMailValueLabel.value = value;
   }
  }
  
  
  public void RegisterUser()
  {
   // The checks run login, then password match, then e-mail; the first one that fails returns
   // before any registration call.
   if (!IsValidLoginValue(LoginValue))
   {
    SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen", 
        GameWorldScriptRef.GetCommonGameWorldOrUIString("ERROR"), 
        GameWorldScriptRef.GetCommonGameWorldOrUIString("INVALID_USERNAME"), 
        OnErrorOnInputOKButtonClicked,
        true);
        return;
   }
   // string.Equals compares ordinally and case-sensitively, so "Abc" and "abc" count as a
   // mismatch.
   if (!PasswordValue.Equals(ConfirmPasswordValue))
   {
    SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen", 
        GameWorldScriptRef.GetCommonGameWorldOrUIString("ERROR"), 
        GameWorldScriptRef.GetCommonGameWorldOrUIString("VALUES_PASSWORD_FIELD_NOT_MATCH"), 
        OnErrorOnInputOKButtonClicked,
        true);
        return;
   }
   if (!IsValidEmailAddressByRegex(EMailValue))
   {
    SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen", 
        GameWorldScriptRef.GetCommonGameWorldOrUIString("ERROR"), 
        GameWorldScriptRef.GetCommonGameWorldOrUIString("INVALID_E-MAIL"), 
        OnErrorOnInputOKButtonClicked,
        true);
        return;
   }
   
   // Proceed with call for registration
   PBEMManagerScriptRef.RegisterUser(GameWorldScriptRef.SerialNumber, LoginValue, PasswordValue, EMailValue, this, "BaseScreens/MainMenuBaseScreen");
  }
  
  
  /// <summary>
  /// Rejects a login only when it contains a space character; no other character is tested here.
  /// </summary>
  private bool IsValidLoginValue(string login)
  {
   if (login.Contains(" "))
   {
    return false;
   }
   return true;
  }
  
  
  // EMail validation function
  private bool IsValidEmailAddressByRegex(string mailAddress)
  {
   System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\w-]+@([\w-]+\.)+[\w-]+");
   // Null or empty input returns false without running the regex.
   if (!string.IsNullOrEmpty(mailAddress))
   {
       if (regex.IsMatch(mailAddress))
       {
        return true;
       }
   }
   return false;
  }
  
  
  /// <summary>
  /// Closes the error popup, then swaps the processing overlay back for the main overlay so the
  /// form can be edited again.
  /// </summary>
  private void OnErrorOnInputOKButtonClicked()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
   ActivateMainOverlayAndDeactivateProcessingOverlay();
  }
 }
