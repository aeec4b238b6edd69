/*
 * Forwards an OK click to the assigned send-message overlay by calling its SendMessage method.
 */
using UnityEngine;

public class WMMPSendMessageOKButtonER : WidgetEventReceiver 
{	
	#region Fields	
	public WorldMapMPSendMessageOverlay WorldMapMPSendMessageOverlay;
	#endregion
	
	#region Functions - Event handling
	void OnClick()
	{				
		this.WorldMapMPSendMessageOverlay.SendMessage();				
	}	
	#endregion
}
