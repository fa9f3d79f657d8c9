// Stand-in for the audio plug-in's sub-item: one clip of an AudioItem.
using UnityEngine;

public class AudioSubItem
{
	public AudioClip Clip;
}
