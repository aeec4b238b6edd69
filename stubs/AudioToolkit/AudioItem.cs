// Stands in for the audio toolkit's AudioItem: an audio ID and its clip, in a category.
using UnityEngine;

public class AudioItem
{
	public string Name;
	public AudioCategory category;
	public AudioClip clip;
}
