using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



public class CommunicationManager : MonoBehaviour
{
		
#region Public API

	public static CommunicationManager Instance { get; private set;}
	
	public void Awake()
	{
		// The last instance to wake becomes Instance; callers reach this object only through it.
		Instance = this;
	}
	
	public void Start()
	{
	}
	
	public void Update()
	{
	}
	
	// Connects to BAAS and initiates logging.
	public void Logging()
	{
		GreeController.Instance.Init();
		
		GreeController.Instance.Logging();
	}
	
	// Loads game progress from SERVER and sets the progress manager.
	public void LoadGame()
	{
		// The progress handler reports OnLoadCompleted or OnLoadError itself.
		GameProgressManager.Instance.Load();
	}
	
	// Saves game progress to SERVER.
	public void SaveGame()
	{
		GameProgressManager.Instance.Save();
	}
	
	// Sends _timeInMilliseconds to backend of game
	/// Sends highscore for the _level to server
	public void SendHighscore(string _name, TrackType _level, uint _timeInMilliseconds)
	{
		// The same time goes to two places: the score server as uint, the platform as int, so
		// times above int.MaxValue milliseconds turn negative there.
		SendHighscoreToServer(_name, (uint)_level, _timeInMilliseconds);
		GreeController.Instance.SendHighscore(_level, (int)_timeInMilliseconds);
	}
	
	// Opens in-game leaderboard for _track
	public void OpenLeaderboard(TrackType _track)
	{
		GreeController.Instance.OpenLeaderboard(_track);
	}
	
	// Sends unlocking of achievement
	public void SendAchievement(AchievementType _type, float _percentage)
	{
		string onlineID = Data.Achievements.GetOnlineID(_type);
		
		// _percentage is taken as a 0..1 fraction and scaled to 0..100 for the platform, e.g. 0.25
		// becomes 25.
		GreeController.Instance.SendAchievement(onlineID, _percentage*100f);
	}
	
	// Opens in-game achievements
	public void OpenAchievements()
	{
		GreeController.Instance.OpenAchievements();
	}
	
	// Resets achievements
	public void ResetAchievements()
	{
		GreeController.Instance.ResetAchievements();
	}
	
#endregion

	
#region Non - public Operations

	void SendHighscoreToServer(string _name, uint _level, uint _time)
	{
		//THIS IS IMPORTANT!	
		WWWForm form = new WWWForm();
		form.AddField("level", _level.ToString());
		form.AddField("name", _name);
		form.AddField("time", _time.ToString());
		
		//THIS IS IMPORTANT! -END
		
		string url = POST_URL + _level.ToString();
		
		//--------------------------
		// Authentication string to add in header of POST request
		//--------------------------
		byte[] credentialsBytes = System.Text.Encoding.UTF8.GetBytes(POST_USER + ":" + POST_PW);
		string credentialsBase64 = System.Convert.ToBase64String(credentialsBytes);
		
		// Header values are sent as given; Authorization carries the Basic scheme with the base64
		// of "user:password" encoded as UTF-8.
		Hashtable headers = new Hashtable();
		headers.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8");
		headers.Add("Host", "www.scoreserver.example");
		headers.Add("Authorization", "Basic " + credentialsBase64);
		headers.Add("Connection", "keep-alive");
		
		// Passing form.data makes this a POST; the request runs only as far as WaitForRequest
		// drives it, so nothing here blocks.
		WWW www = new WWW(url, form.data, headers);
		StartCoroutine(WaitForRequest(www));
	}
	
	// Logs successful and failed transfer
    IEnumerator WaitForRequest(WWW www)
    {
        // Yielding the WWW resumes once the request finishes; error is null only on success.
        yield return www;
 
		//the message returned from server is in { }
        if (www.error == null)
		{
            Debug.Log("Message posted successfully: { " + www.text + " }");
		}
        else {
            Debug.LogError("Message post failed: { " + www.error + " }");
        }
    } 
	
#endregion



#region Callbacks
	
	// Called by game progress handler after load
	public void OnLoadCompleted()
	{
		// Continue with initialization
		GameCore.InitAfterGameProgressLoad();
	}
	
	// Called by game progress handler after save
	public void OnSaveCompleted()
	{
		// Do nothing
	}
	
	// Same as above, but invoked in case of timeout
	public void OnLoadTimeout()
	{
		// Timeout and error show the same retry screen; each call replaces mMessageScreen, so only
		// the latest screen is unsubscribed on retry.
		mMessageScreen = ScreenManager.Instance.OpenScreen("MessageScreen") as MessageScreen;
		mMessageScreen.Init("LOAD_GAME_FAILED", "LOAD_GAME_RETRY");
		mMessageScreen.CallAfterClose = true;
		mMessageScreen.Confirmed += OnLoadRetry;
	}
	
	// Same as above, but invoked in case of failure
	public void OnLoadError()
	{
		mMessageScreen = ScreenManager.Instance.OpenScreen("MessageScreen") as MessageScreen;
		mMessageScreen.Init("LOAD_GAME_FAILED", "LOAD_GAME_RETRY");
		mMessageScreen.CallAfterClose = true;
		mMessageScreen.Confirmed += OnLoadRetry;
	}
	
	// Invoked in case of save timeout
	public void OnSaveTimeout()
	{
	}
	
	// Called when the retry message is confirmed
	void OnLoadRetry(object sender, EventArgs e)
	{
		// Unsubscribing first keeps a later failure from adding a second handler to the same
		// screen, which would run LoadGame twice per confirm.
		mMessageScreen.Confirmed -= OnLoadRetry;
		
		LoadGame();
	}
	
#endregion
	
#region Data handling

	
	MessageScreen mMessageScreen;
	
	const string CURRENT_DEVICE = "android";
	const string POST_URL = "https://www.scoreserver.example/json-portlet/api/secure/jsonws/game/send-level-data/data/";
	const string POST_USER = "gameapp@scoreserver.example";
	const string POST_PW = "YOUR_POST_PASSWORD";

#endregion
}
