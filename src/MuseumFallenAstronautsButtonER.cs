/*
 * On click, opens the fallen astronauts museum overlay for the current player.
 */
using UnityEngine;

public class MuseumFallenAstronautsButtonER : WidgetEventReceiver
{
	private void OnClick()
	{
		SceneOrchestratorScriptRef.AddMuseumFallenAstronautsOverlayToBaseScreen(GamePlayerScriptRef.Player);
	}
}
