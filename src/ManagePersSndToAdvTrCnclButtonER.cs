 /*
  * Closes the topmost overlay, passing true, when this cancel button is clicked.
  */
 using UnityEngine;


 public class ManagePersSndToAdvTrCnclButtonER : WidgetEventReceiver
 {
  private void OnClick()
  {
   SceneOrchestratorScriptRef.RemoveTopmostOverlay(true);
  }
 }
