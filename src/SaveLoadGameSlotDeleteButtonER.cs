/*
 * Deletes a save slot's file only after the player confirms in a Yes/No popup. The slot reference
 * is assigned on the component. Yes deletes the associated file and then closes the popup, and No
 * only closes it.
 */
using UnityEngine;

public class SaveLoadGameSlotDeleteButtonER : WidgetEventReceiver {

	public SaveLoadGameSlot SaveLoadGameSlot;

	private void OnClick() {
      SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("DELETE_SAVE_SLOT"), GameWorldScriptRef, OnYesButtonClicked, OnNoButtonClicked, true, false);
	}

	private void OnYesButtonClicked() {
		SaveLoadGameSlot.DeleteAssociatedSaveFile();
      SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	private void OnNoButtonClicked() {
      SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
