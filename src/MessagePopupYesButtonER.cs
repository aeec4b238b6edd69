/*
 * Forwards a click on a popup's Yes button to the overlay's Yes delegate.
 */
using UnityEngine;

public class MessagePopupYesButtonER : WidgetEventReceiver {

   public MessagePopupOverlayGameLogic MessagePopupOverlay;

   private void OnClick() {
      MessagePopupOverlay.YesButtonClickedDelegate();
   }      
}
