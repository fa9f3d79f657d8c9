/*
 * Keeps the player's progress (music flag, perfect timing count, unlocked card ids) in memory and
 * stores it as one JSON string in PlayerPrefs. Load starts a new player when nothing is stored;
 * otherwise it restores the values, or reports OnLoadError and leaves them as they were. Save
 * reports OnSaveCompleted. Both report through CommunicationManager.Instance, so that manager must
 * have woken first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress, stored as JSON in the PlayerPrefs.
/// </summary>
public class GameProgressManager : MonoBehaviour
{
	private const string PROGRESS_KEY = "GameProgress";
	private const int SELECTED_CARD_SLOTS = 6;

	public static GameProgressManager Instance { get; private set; }

	public bool MusicEnabled = true;
	public int PerfectTimings = 0;

	/// <summary>
	/// Ids in unlock order, each at most once; GetSelectedCards sorts a copy.
	/// </summary>
	private List<int> mUnlockedCards = new List<int>();

	void Awake()
	{
		Instance = this;
	}

	public void SetCardUnlocked(int _id)
	{
		if (!mUnlockedCards.Contains(_id))
		{
			mUnlockedCards.Add(_id);
		}
	}

	public bool IsCardUnlocked(int _id)
	{
		return mUnlockedCards.Contains(_id);
	}

	/// <summary>
	/// Six slots holding the first six unlocked card ids; 0 marks an empty slot.
	/// </summary>
	public int[] GetSelectedCards(TrackType _track)
	{
		List<int> _unlocked = new List<int>(mUnlockedCards);
		_unlocked.Sort();
		int[] _slots = new int[SELECTED_CARD_SLOTS];
		for (int i = 0; i < _slots.Length && i < _unlocked.Count; i++)
		{
			_slots[i] = _unlocked[i];
		}
		return _slots;
	}

	public void Save()
	{
		Hashtable _progress = new Hashtable();
		_progress["MusicEnabled"] = MusicEnabled;
		_progress["PerfectTimings"] = PerfectTimings;
		_progress["UnlockedCards"] = new ArrayList(mUnlockedCards);
		PlayerPrefs.SetString(PROGRESS_KEY, _progress.toJson());
		PlayerPrefs.Save();
		Debug.Log("Game progress saved: " + mUnlockedCards.Count + " cards unlocked");

		CommunicationManager.Instance.OnSaveCompleted();
	}

	/// <summary>
	/// Reports OnLoadCompleted, or OnLoadError when the stored progress can't be read.
	/// </summary>
	public void Load()
	{
		if (!PlayerPrefs.HasKey(PROGRESS_KEY))
		{
			MusicEnabled = true;
			PerfectTimings = 0;
			mUnlockedCards.Clear();
			Debug.Log("Game progress loaded: none stored, a new player");

			CommunicationManager.Instance.OnLoadCompleted();
			return;
		}

		// A null result or a missing UnlockedCards list takes the error path below, before any
		// field changes.
		Hashtable _progress = PlayerPrefs.GetString(PROGRESS_KEY).hashtableFromJson();
		ArrayList _unlockedCards = _progress != null ? _progress["UnlockedCards"] as ArrayList : null;
		if (_unlockedCards == null)
		{
			Debug.LogError("Stored game progress can't be read");

			CommunicationManager.Instance.OnLoadError();
			return;
		}

		// Convert is used instead of a cast, so whatever numeric type the JSON reader returns
		// becomes an int; a missing key gives null, which Convert turns into false or 0.
		MusicEnabled = Convert.ToBoolean(_progress["MusicEnabled"]);
		PerfectTimings = Convert.ToInt32(_progress["PerfectTimings"]);
		// Cleared before refilling, so loading twice doesn't double the list.
		mUnlockedCards.Clear();
		foreach (object _card in _unlockedCards)
		{
			mUnlockedCards.Add(Convert.ToInt32(_card));
		}
		Debug.Log("Game progress loaded: " + mUnlockedCards.Count + " cards unlocked");

		CommunicationManager.Instance.OnLoadCompleted();
	}
}
