/*
 * Mirrors a button state into construction mode on the world map logic. Entering the mode saves
 * the show-buildings state and forces it on, and leaving restores the saved value. A call with
 * true must therefore come before a call with false for the restore to bring back the right state.
 */
using UnityEngine;

public class WMConstructionModeButtonER : WidgetEventReceiver
{
	public WorldMapBaseScreenGameLogic WorldMapBaseScreenGameLogicScriptRef;
	
	bool _prevShowBuildingsButtonState;
	
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void UpdateState(bool isDown)
	{
		WorldMapBaseScreenGameLogicScriptRef.IsInConstructionMode = isDown;
		
		if (isDown)
		{
			var player = GamePlayerScriptRef.Player;
			
			_prevShowBuildingsButtonState = WorldMapBaseScreenGameLogicScriptRef.ShowBuildingsButtonState;
			WorldMapBaseScreenGameLogicScriptRef.ShowBuildingsButtonState = true;
		}
		else
		{
			WorldMapBaseScreenGameLogicScriptRef.ShowBuildingsButtonState = _prevShowBuildingsButtonState;
		}
	}
}
