/*
 * Help button receiver whose OK handler closes the topmost overlay.
 */
using UnityEngine;

public class HelpButtonER : WidgetEventReceiver {

   private void OnClick() {
   }
   
   private void OnOKButtonClicked() {
      SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
   }
}
