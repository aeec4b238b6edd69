// Stands in for the audio toolkit's AudioCategory: a named group of audio items with one volume.
using System.Collections.Generic;

public class AudioCategory
{
	public string Name;
	public float Volume = 1;
	public List<AudioItem> AudioItems = new List<AudioItem>();
}
