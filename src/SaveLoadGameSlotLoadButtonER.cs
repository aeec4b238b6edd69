/*
 * Loads the save file of a slot when its load button is clicked. The slot decides the route. If
 * the slot holds a world map screen, the game is loaded in place with a fade and a confirmation
 * popup. Otherwise the file is loaded and the world map scene is pushed.
 */
using UnityEngine;
using System.Xml.Serialization;

public class SaveLoadGameSlotLoadButtonER : WidgetEventReceiver
{
	public SaveLoadGameSlot SaveLoadGameSlotScriptRef;

	private void OnClick()
	{
		Debug.Log("Loading slot " + SaveLoadGameSlotScriptRef.FilePath);

		// A non-null world map reference means a world map screen already exists to update, so the
		// load happens in place.
		if (SaveLoadGameSlotScriptRef.WorldMapBaseScreenGameLogicScriptRef != null)
			SceneOrchestratorScriptRef.PerformFadeOutLoadGameShowPopUpFadeInAndUpdateWorldMap(AssetsProviderScriptRef, AmbientMusicManagerScriptRef, 2, GameWorldScriptRef, SaveLoadGameSlotScriptRef.FilePath, GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("GAME_SUCCESSFULLY_LOADED"), SaveLoadGameSlotScriptRef.WorldMapBaseScreenGameLogicScriptRef);
		else
			SceneOrchestratorScriptRef.LoadSaveFileAndPushSceneWorldMap(AssetsProviderScriptRef, AmbientMusicManagerScriptRef, GameWorldScriptRef, SaveLoadGameSlotScriptRef.FilePath, 2);
	}
}
