/*
 * Forwards a click on a popup's second option to the overlay's Option2 delegate.
 */
using UnityEngine;

public class MessagePopupOption2ButtonER : WidgetEventReceiver {

   public MessagePopupOverlayGameLogic MessagePopupOverlay;

   private void OnClick() {
      MessagePopupOverlay.Option2ClickedDelegate();
   }      
}
