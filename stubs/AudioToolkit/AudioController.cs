// Stand-in for the audio plug-in's controller: it knows the items the scene gives it and logs each
// play; no sound plays here.
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioController Instance;

	public bool musicEnabled = true;
	public AudioItem[] AudioItems = new AudioItem[0];

	void Awake()
	{
		Instance = this;
	}

	public static void Play(string _audioID, Transform _parent)
	{
		if (GetAudioItem(_audioID) == null)
		{
			Debug.LogWarning("Audio item not found: " + _audioID);
			return;
		}
		Debug.Log("Audio played: " + _audioID);
	}

	/// <summary>
	/// The item of that name, or null.
	/// </summary>
	public static AudioItem GetAudioItem(string _audioID)
	{
		foreach (AudioItem _item in Instance.AudioItems)
		{
			if (_item.Name == _audioID)
			{
				return _item;
			}
		}
		return null;
	}
}
