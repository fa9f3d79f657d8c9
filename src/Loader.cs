/*
 * Moves the game between the menu, the GameLoad scene and a track scene, keeping its state in
 * static fields that outlive scene loads. LoadGameScene records the scene name of the track it
 * loads, which RestartGame and LoadTestScene later map back to a TrackType. Objects registered in
 * GameLoadSceneObjectsToDestroy are destroyed by Clean, and RestartGame and ReturnToMainMenu both
 * clean and save before loading the next scene.
 */
using System;

using UnityEngine;


using System.Collections.Generic;



public static class Loader
{
	public static bool m_sInitializedFromMenu = true;
	public static bool InitializedFromMenu{
		get{ return m_sInitializedFromMenu; }
		set{ m_sInitializedFromMenu = value; }
	}

	/// <summary>
	/// Filled outside this class and emptied only by Clean, which RestartGame and ReturnToMainMenu
	/// call.
	/// </summary>
	public static List<GameObject> GameLoadSceneObjectsToDestroy = new List<GameObject>();

	public static bool sInGameScene = false;

	public static void StartLoadingGameScene(TrackType _track)
	{
		// Show black screen
		ScreenManager.Instance.ForceBlack = true;
		InitializedFromMenu = true;

		// This is temporary to have a working, fast loading time (assetbundle streaming is too slow)
		GameLoader.TrackToLoad = _track;
		Application.LoadLevel("GameLoad");
	}

	public static void RestartGame()
	{
		sInGameScene = false;
		// Argentina is kept when no track's SceneToLoad matches the stored scene name, for example
		// when LoadGameScene has never run. The error is logged, but loading still goes ahead.
		TrackType _track = TrackType.Argentina;
		bool _found = false;

		foreach(TrackData track in TrackDatabase.Tracks){
			if(track.SceneToLoad == sTrackSceneName){
				_track = track.Type;
				_found = true;
				break;
			}
		}

		if(!_found) {
			Debug.LogError("Can't find scene: "+ sTrackSceneName);
		}

		// Destroy game objects
		Clean();

		CommunicationManager.Instance.SaveGame();

		StartLoadingGameScene(_track);
	}

	public static void ReturnToMainMenu()
	{
		// Show black screen
		ScreenManager.Instance.ForceBlack = true;
		
		// Destroy game objects
		Clean();

		sInGameScene = false;

		AudioController.Instance.musicEnabled = GameProgressManager.Instance.MusicEnabled;

		CommunicationManager.Instance.SaveGame();

		ScreenManager.Instance.OpenScreen("FromGameScreen");
		Application.LoadLevel("Menu");
		
		// The UI camera's listener is switched off in LoadGameScene and switched back on here.
		GameObject.Find("UI Root (2D)/Camera").GetComponent<AudioListener>().enabled = true;
	}

	public static AsyncOperation LoadGameScene(TrackType _track)
	{
		GameObject.Find("UI Root (2D)/Camera").GetComponent<AudioListener>().enabled = false;

		sInGameScene = true;
		GameSessionManager.InitGameSession(GameSessionManager.GameplayState.Start, _track);
		
		// Load level asynchronously
		sTrackSceneName = Data.Tracks.Get(_track).SceneToLoad;
		return Application.LoadLevelAsync(Data.Tracks.Get(_track).SceneToLoad);
	}

	private static string sTrackSceneName;

	private static void Clean()
	{
		foreach (GameObject objectToDestroy in GameLoadSceneObjectsToDestroy) 
		{
			UnityEngine.Object.Destroy(objectToDestroy);
		}
		
		GameLoadSceneObjectsToDestroy.Clear();
	}

	public static string AndroidOBBDataLocation;

	public static AssetBundle VideoBundle;
	public static AssetBundle AtlasBundle;

	public static void LoadTestScene(){
		InitializedFromMenu = false;

		TrackType _track = TrackType.Argentina;
		
		foreach(TrackData track in TrackDatabase.Tracks){
			if(track.SceneToLoad == sTrackSceneName){
				_track = track.Type;
				break;
			}
		}

		TopBar.Instance.Hide();

		// This is temporary to have a working, fast loading time (assetbundle streaming is too slow)
		GameLoader.TrackToLoad = _track;

		Application.LoadLevel("GameLoad");
	}

	public static void LoadDirectly(){
		InitializedFromMenu = false;

		// The scene opened directly is remembered so LoadTestScene can map it to its track.
		sTrackSceneName = Application.loadedLevelName;

		// Get all game objects
		object[] objects = UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject));
		
		foreach (object obj in objects) 
		{
			// Every GameObject found in the scene is deactivated before "Initial" is loaded.
			GameObject gameObject = (GameObject)obj;
			
			// Deactivate game object
			gameObject.SetActiveRecursively(false);
		}

		Application.LoadLevel("Initial");
	}
}
