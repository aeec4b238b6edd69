/*
 * A cancel click removes whatever overlay is currently topmost, passing false.
 */
using UnityEngine;

public class WMMenuCancelButtonER : WidgetEventReceiverWorldMapMenu
{		
	#region Functions - Unity event functions
	#endregion
	
	#region Functions - Event handling
	private void OnClick()
	{							
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);		
	}
	#endregion	
}
