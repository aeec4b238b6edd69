/*
 * On click, opens the museum employee list overlay for the group overlay's employee type and the
 * current player.
 */
using UnityEngine;

public class MuseumEmployeeGroupOverlayDetailsButtonER : WidgetEventReceiver
{
	public MuseumEmployeeGroupOverlay MuseumEmployeeGroupOverlay;

	private void OnClick()
	{
		SceneOrchestratorScriptRef.AddMuseumEmployeeListOverlayToBaseScreen(MuseumEmployeeGroupOverlay.EmployeeType, GamePlayerScriptRef.Player);
	}
}
