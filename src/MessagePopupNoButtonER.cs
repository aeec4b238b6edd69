/*
 * Forwards a click on a popup's No button to the overlay's No delegate.
 */
using UnityEngine;

public class MessagePopupNoButtonER : WidgetEventReceiver {

   public MessagePopupOverlayGameLogic MessagePopupOverlay;

   private void OnClick() {
      MessagePopupOverlay.NoButtonClickedDelegate();
   }   
}
