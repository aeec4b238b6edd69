/*
 * Opens the museum employee details overlay for this entry, passing its employee type, the player,
 * the entry's ID list and index.
 */
using UnityEngine;

public class EmployeeEntryMuseumDetailsButtonER : WidgetEventReceiver
{
	public EmployeeEntryMuseum EmployeeEntryMuseum;

	private void OnClick()
	{
		Debug.Log("Employee entry Museum details clicked!");
		SceneOrchestratorScriptRef.AddMuseumEmployeeDetailsOverlayToBaseScreen(EmployeeEntryMuseum.EmployeeType, GamePlayerScriptRef.Player, EmployeeEntryMuseum.ListOfGlobalIDs, EmployeeEntryMuseum.IndexForThisEntry);
	}
}
