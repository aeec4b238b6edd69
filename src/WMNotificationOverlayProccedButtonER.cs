using UnityEngine;

public class WMNotificationOverlayProccedButtonER : WidgetEventReceiver 
{	
	#region Fields
	//reference to the world map notficiation overlay game logic. Passed in when the overlay was created.
	public WorldMapNotificationOverlay WorldMapNotificationOverlay;
	#endregion
	
	#region Functions - Event handling
	private void OnClick()
	{							
		this.WorldMapNotificationOverlay.ProceedButtonClicked();		
	}
	#endregion	
}
