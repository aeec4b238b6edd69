/*
 * Forwards a click on a popup's OK button to the overlay's OK delegate.
 */
using UnityEngine;

public class MessagePopupOKButtonER : WidgetEventReceiver {

   public MessagePopupOverlayGameLogic MessagePopupOverlay;

   private void OnClick() {
       MessagePopupOverlay.OKButtonClickedDelegate();
   }      
}
