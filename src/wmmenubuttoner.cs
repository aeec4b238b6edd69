/*
 * Opens the world map menu overlay on click, handing it the screen logic set below and the current
 * player.
 */
using UnityEngine;

public class WMMenuButtonER : WidgetEventReceiver 
{	
	#region Fields	
	/// <summary>
	/// Must be assigned before a click, because OnClick passes it on without a null check.
	/// </summary>
	public WorldMapBaseScreenGameLogic WorldMapBaseScreenGameLogicScriptRef;
	#endregion
	
	#region Functions - Event handling
	private void OnClick()
	{							
		SceneOrchestratorScriptRef.AddWorldMapMenuOverlay(WorldMapBaseScreenGameLogicScriptRef, GamePlayerScriptRef.Player);
	}				
	#endregion	
}
