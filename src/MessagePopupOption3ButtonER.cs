/*
 * Forwards a click on a popup's third option to the overlay's Option3 delegate.
 */
using UnityEngine;

public class MessagePopupOption3ButtonER : WidgetEventReceiver {

   public MessagePopupOverlayGameLogic MessagePopupOverlay;

   private void OnClick() {
      MessagePopupOverlay.Option3ClickedDelegate();
   }      
}
