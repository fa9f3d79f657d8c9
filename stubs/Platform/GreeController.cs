// Stand-in for the social platform's SDK (sign-in, leaderboards, achievements), which can't be had
// here: it keeps its state in memory and prints what the platform would show.
using System.Collections.Generic;
using UnityEngine;

public class GreeController
{
	private static GreeController sInstance;

	private bool mInitialized;
	private string mPlayer;
	private Dictionary<TrackType, int> mBestTimes = new Dictionary<TrackType, int>();
	private Dictionary<string, float> mAchievements = new Dictionary<string, float>();

	public static GreeController Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = new GreeController();
			}
			return sInstance;
		}
	}

	public void Init()
	{
		mInitialized = true;
		Debug.Log("Platform initialized");
	}

	/// <summary>
	/// Signs a local player in.
	/// </summary>
	public void Logging()
	{
		if (!mInitialized)
		{
			Debug.LogError("Platform sign-in before Init");
			return;
		}
		mPlayer = "LocalPlayer";
		Debug.Log("Platform: signed in as " + mPlayer);
	}

	/// <summary>
	/// Keeps the best, lowest, time per track.
	/// </summary>
	public void SendHighscore(TrackType _track, int _timeInMilliseconds)
	{
		int _best;
		if (!mBestTimes.TryGetValue(_track, out _best) || _timeInMilliseconds < _best)
		{
			mBestTimes[_track] = _timeInMilliseconds;
		}
		Debug.Log("Platform: highscore " + _timeInMilliseconds + " ms on " + _track);
	}

	public void OpenLeaderboard(TrackType _track)
	{
		int _best;
		if (mBestTimes.TryGetValue(_track, out _best))
		{
			Debug.Log("Platform leaderboard " + _track + ": " + mPlayer + " " + _best + " ms");
		}
		else
		{
			Debug.Log("Platform leaderboard " + _track + ": no times yet");
		}
	}

	/// <summary>
	/// Keeps the highest percentage per achievement id.
	/// </summary>
	public void SendAchievement(string _id, float _percentage)
	{
		float _highest;
		if (!mAchievements.TryGetValue(_id, out _highest) || _percentage > _highest)
		{
			mAchievements[_id] = _percentage;
		}
	}

	public void OpenAchievements()
	{
		Debug.Log("Platform achievements of " + mPlayer + ": " + mAchievements.Count);
		foreach (KeyValuePair<string, float> _achievement in mAchievements)
		{
			Debug.Log("  " + _achievement.Key + ": " + _achievement.Value + "%");
		}
	}

	public void ResetAchievements()
	{
		mAchievements.Clear();
	}
}
