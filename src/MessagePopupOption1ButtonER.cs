/*
 * Forwards a click on a popup's first option to the overlay's Option1 delegate.
 */
using UnityEngine;

public class MessagePopupOption1ButtonER : WidgetEventReceiver {

   public MessagePopupOverlayGameLogic MessagePopupOverlay;

   private void OnClick() {
      MessagePopupOverlay.Option1ClickedDelegate();
   }         
}
