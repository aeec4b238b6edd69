/*
 * Stores the music and sound-effect volumes in PlayerPrefs, applies them to AudioController
 * categories, and starts the music for each game screen. InitializeAudioSettingsFromPlayerPrefs
 * reads the stored volumes, which default to 1.0, and applies them again. The world-map playlist
 * is built from the IDs collected by InsertAudioIDInNavigationCategory. RecreateNavigationCategory
 * empties both that set and the category, so IDs must be inserted after it and before
 * InitializeAndPlayMusicPlaylistWorldMap.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmbientMusicManager : MonoBehaviour
{
	private float _musicVolumeValue;
	private float _soundEffectsVolumeValue;
	
	/// <summary>
	/// The set drops duplicate IDs, so each track enters the playlist once.
	/// </summary>
	private HashSet<string> _insertedAudioIDsInNavigationCategory = new HashSet<string>();
	
//-----------------------------------------------------------------------------
	
	public void InitializeAudioSettingsFromPlayerPrefs(out float musicVolumeValue, out float soundEffectsVolumeValue)
	{
		SingletonMonoBehaviour<AudioController>.Instance.PlayWithZeroVolume = true;
		// Each line sets the out parameter and the field from the stored value, then the setter
		// writes that value back.
		musicVolumeValue = _musicVolumeValue = GetMusicVolume();
		SetMusicVolume(_musicVolumeValue);
		soundEffectsVolumeValue = _soundEffectsVolumeValue = GetSoundEffectsVolume();
		SetSoundEffectsVolume(_soundEffectsVolumeValue);
	}
	
//-----------------------------------------------------------------------------
	
	public float GetMusicVolume()
	{
		return PlayerPrefs.GetFloat("Music Volume", 1.0f);
	}
	
	public void SetMusicVolume(float value)
	{
		// A single music volume drives all three music categories.
		AudioController.SetCategoryVolume("MainPlaylist", value);
		AudioController.SetCategoryVolume("Navigation", value);
		AudioController.SetCategoryVolume("MissionAnimationsThemes", value);
		
		_musicVolumeValue = value;
		PlayerPrefs.SetFloat("Music Volume", value);
	}
	
	public float GetSoundEffectsVolume()
	{
		return PlayerPrefs.GetFloat("Sound Effects Volume", 1.0f);
	}
	
	public void SetSoundEffectsVolume(float value)
	{
		// Sound effects control just this one category.
		AudioController.SetCategoryVolume("MissionAnimationsSndFXs", value);
		
		PlayerPrefs.SetFloat("Sound Effects Volume", value);
	}
	
//-----------------------------------------------------------------------------
	
	public void StopAllAudio()
	{
		AudioController.ClearPlaylist();
		AudioController.StopMusic();
		AudioController.StopAll();
	}
	
	public void PlayMusicMainMenu(bool randomizeStartTime)
	{
		AudioController.StopAll(0.5f);
		// With randomizeStartTime, playback begins at a random point between 30 and 60 seconds.
		// Otherwise it starts at 0.
		AudioObject mainThemeAudioObject = AudioController.PlayMusic("MainTheme", 1, 0, randomizeStartTime ? Random.Range(30f, 60f) : 0f);
		// Looping is forced on the returned object, so the main theme repeats until it is stopped.
		mainThemeAudioObject.audio.loop = true;
		
		Debug.Log("Playing MainTheme");
	}
	
	// isGameFirstTurn: tu es true hvis det har gått en time siden spillet ble resatt / lastet,
	//					og 0 timer siden troppene returnerte fra et oppdrag. Dvs, siden siste
	//					nyhetsscene.
	// 					Brukes for å sikre at musikken ikke begynner midt i et track, men heller
	//					at spilleren vil høre introen til samtlige tracks.
	public void InitializeAndPlayMusicPlaylistWorldMap(bool isGameFirstTurn)
	{
		AudioController.StopAll(0.5f);
		
		SingletonMonoBehaviour<AudioController>.Instance.musicCrossFadeTime = 1.5f;
		
		if (isGameFirstTurn) {
			// Shuffle stays off for the first turn only.
			SingletonMonoBehaviour<AudioController>.Instance.shufflePlaylist = false;
		}
		
		AudioController.ClearPlaylist();
		
		// Copies the set into an array for SetMusicPlaylist. An empty set gives an empty playlist.
		string[] musicIDArrayTest = new string[_insertedAudioIDsInNavigationCategory.Count];
		int i = 0;
		foreach (string audioID in _insertedAudioIDsInNavigationCategory) {
			musicIDArrayTest[i] = audioID;
			i++;
		}
		AudioController.SetMusicPlaylist(musicIDArrayTest);
		
		AudioController.PlayMusicPlaylist();
		
		// Shuffle is switched back on after playback starts, so only this start is unshuffled.
		SingletonMonoBehaviour<AudioController>.Instance.shufflePlaylist = true;
		
		Debug.Log("Playing MusicWorldMap");
	}
	
	public void PlayMusicInterseasonNews()
	{
		AudioController.StopAll(0.5f);
		AudioController.PlayMusic("NewsScreen", 0.6f);
		
		Debug.Log("Playing Interseason News.");
	}
	
	public void PlayMusicRDResults()
	{
		AudioController.StopAll(0.5f);
		AudioObject audioObject = AudioController.PlayMusic("RDResultsTheme");
		
		Debug.Log("Playing RDResults.");
	}
	
//-----------------------------------------------------------------------------
	
	public void RecreateNavigationCategory()
	{
		AudioController.RemoveCategory("Navigation");
		// Clearing the set here keeps it matching the now-empty category.
		_insertedAudioIDsInNavigationCategory.Clear();
		AudioController.NewCategory("Navigation");
		// The new category starts from _musicVolumeValue, the last music volume set through
		// SetMusicVolume.
		AudioController.SetCategoryVolume("Navigation", _musicVolumeValue);
	}
	
	public void InsertAudioIDInNavigationCategory(string audioID)
	{
		_insertedAudioIDsInNavigationCategory.Add(audioID);
	}
}
