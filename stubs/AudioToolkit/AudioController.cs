// Stands in for the audio toolkit's AudioController: silent, but it keeps its categories and
// their volumes, the audio items, the music playlist and what is playing (the current music and
// the other sounds), so that they can be read back. Fades and delays take no time.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	public float musicCrossFadeTime;
	public float musicCrossFadeTime_In;
	public float musicCrossFadeTime_Out;
	public bool specifyCrossFadeInAndOutSeperately;
	public bool PlayWithZeroVolume;
	public bool shufflePlaylist;
	public string[] musicPlaylist = new string[0];

	private List<AudioCategory> _categories = new List<AudioCategory>();
	private List<AudioObject> _playing = new List<AudioObject>();
	private AudioObject _currentMusic;

	public static AudioCategory NewCategory(string categoryName)
	{
		AudioCategory category = new AudioCategory();
		category.Name = categoryName;
		Instance._categories.Add(category);
		return category;
	}

	public static AudioCategory GetCategory(string name)
	{
		return Instance._categories.Find(o => o.Name == name);
	}

	public static void RemoveCategory(string categoryName)
	{
		Instance._categories.RemoveAll(o => o.Name == categoryName);
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		AudioCategory category = GetCategory(name);
		if (category != null)
		{
			category.Volume = volume;
		}
	}

	public static AudioItem AddToCategory(AudioCategory category, AudioClip audioClip, string audioID)
	{
		AudioItem item = new AudioItem();
		item.Name = audioID;
		item.category = category;
		item.clip = audioClip;
		category.AudioItems.RemoveAll(o => o.Name == audioID);
		category.AudioItems.Add(item);
		return item;
	}

	public static bool RemoveAudioItem(string audioID)
	{
		AudioItem item = Instance.FindItem(audioID);
		if (item == null)
		{
			return false;
		}
		item.category.AudioItems.Remove(item);
		return true;
	}

	/// <summary>
	/// The startTime argument is ignored as well: the returned object carries no playback position,
	/// while the toolkit's Play starts the clip that many seconds in.
	/// </summary>
	public static AudioObject Play(string audioID, float volume, float delay = 0, float startTime = 0)
	{
		return Instance.StartAudio(audioID, volume);
	}

	public static AudioObject PlayMusic(string audioID, float volume = 1, float delay = 0, float startTime = 0)
	{
		AudioController controller = Instance;
		StopMusic();
		controller._currentMusic = controller.StartAudio(audioID, volume);
		return controller._currentMusic;
	}

	public static AudioObject GetCurrentMusic()
	{
		return Instance._currentMusic;
	}

	public static List<AudioObject> GetPlayingAudioObjects()
	{
		return new List<AudioObject>(Instance._playing);
	}

	public static bool StopMusic(float fadeOut = 0)
	{
		AudioController controller = Instance;
		if (controller._currentMusic == null)
		{
			return false;
		}
		controller.StopAudio(controller._currentMusic);
		controller._currentMusic = null;
		return true;
	}

	public static bool Stop(string audioID, float fadeOutLength)
	{
		AudioController controller = Instance;
		List<AudioObject> stopped = controller._playing.FindAll(o => o.audioID == audioID);
		foreach (AudioObject audioObject in stopped)
		{
			if (audioObject == controller._currentMusic)
			{
				controller._currentMusic = null;
			}
			controller.StopAudio(audioObject);
		}
		return stopped.Count > 0;
	}

	public static void StopAll(float fadeOut = 0)
	{
		StopMusic();
		AudioController controller = Instance;
		foreach (AudioObject audioObject in controller._playing.ToArray())
		{
			controller.StopAudio(audioObject);
		}
	}

	public static void PauseAll(float fadeOut)
	{
		foreach (AudioObject audioObject in Instance._playing)
		{
			audioObject.Pause();
		}
	}

	public static void UnpauseAll(float fadeIn)
	{
		foreach (AudioObject audioObject in Instance._playing)
		{
			audioObject.Unpause();
		}
	}

	/// <summary>
	/// Sets the music playlist and gives back the one it replaces.
	/// </summary>
	public static string[] SetMusicPlaylist(string[] playlist)
	{
		AudioController controller = Instance;
		string[] oldPlaylist = controller.musicPlaylist;
		controller.musicPlaylist = playlist;
		return oldPlaylist;
	}

	public static void ClearPlaylist()
	{
		Instance.musicPlaylist = new string[0];
	}

	/// <summary>
	/// Plays the playlist's first track, or a random one when shufflePlaylist is set; null when it is empty.
	/// </summary>
	public static AudioObject PlayMusicPlaylist()
	{
		AudioController controller = Instance;
		if (controller.musicPlaylist.Length == 0)
		{
			return null;
		}
		int index = controller.shufflePlaylist ? Random.Range(0, controller.musicPlaylist.Length) : 0;
		return PlayMusic(controller.musicPlaylist[index]);
	}

	private AudioItem FindItem(string audioID)
	{
		foreach (AudioCategory category in _categories)
		{
			AudioItem item = category.AudioItems.Find(o => o.Name == audioID);
			if (item != null)
			{
				return item;
			}
		}
		return null;
	}

	// Null when the audio ID is unknown, or when the volume heard would be zero and
	// PlayWithZeroVolume is off.
	private AudioObject StartAudio(string audioID, float volume)
	{
		AudioItem item = FindItem(audioID);
		if (item == null)
		{
			Debug.LogWarning("Audio item with name '" + audioID + "' does not exist");
			return null;
		}
		if (!PlayWithZeroVolume && volume * item.category.Volume <= 0)
		{
			return null;
		}
		GameObject audioGameObject = new GameObject("AudioObject");
		audioGameObject.transform.parent = transform;
		AudioObject audioObject = audioGameObject.AddComponent<AudioObject>();
		audioObject.audioID = audioID;
		audioObject.category = item.category;
		audioObject.volume = volume;
		_playing.Add(audioObject);
		return audioObject;
	}

	private void StopAudio(AudioObject audioObject)
	{
		_playing.Remove(audioObject);
		audioObject.Stop();
	}
}
