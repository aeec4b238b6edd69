/*
 * Saves the game to a slot when its save button is clicked, asking for confirmation first if the
 * slot is already in use. Both dialog answers close the dialog, and only Yes goes on to save.
 */
using UnityEngine;
using System.Xml.Serialization;

public class SaveLoadGameSlotSaveButtonER : WidgetEventReceiver
{
	public SaveLoadGameSlot SaveLoadGameSlotScriptRef;

	private void OnClick()
	{
		if (SaveLoadGameSlotScriptRef.SlotIsInUse)
		{
			// The Yes and No handlers below are passed as callbacks, so the save happens only
			// after the user answers.
			SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
				GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
				GameWorldScriptRef.GetCommonGameWorldOrUIString("SLOT_IN_USE"),
				GameWorldScriptRef, OnYesButtonClicked, OnNoButtonClicked, true, false);
		}
		else
			SaveData();
	}

	private void OnYesButtonClicked()
	{
		// The confirmation popup is removed first, so the two removals in SaveData act on the
		// overlays beneath it.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		SaveData();
	}

	private void OnNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}

	private void SaveData()
	{
		Debug.Log("Saving slot " + SaveLoadGameSlotScriptRef.SlotNumber);

		GameWorldScriptRef.SaveData(SaveLoadGameSlotScriptRef.SlotNumber);

		// After saving, the top two overlays are closed.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
