using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine stand-in with the game's scenes registered, and reads what
/// the game logs.
/// </summary>
public class GameTestBase : IDisposable
{
	protected const float FRAME_TIME = 0.02f;
	protected const string TRACK_SCENE = "Track_Argentina";

	private TextWriter mConsole = Console.Out;
	private CultureInfo mCulture = CultureInfo.CurrentUICulture;
	private StringWriter mLog = new StringWriter();

	public GameTestBase()
	{
		EngineHost.Reset();
		Scenes.Register();
		Loader.InitializedFromMenu = true;
		Loader.sInGameScene = false;
		Loader.GameLoadSceneObjectsToDestroy.Clear();
		Console.SetOut(mLog);
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
		CultureInfo.CurrentUICulture = mCulture;
	}

	protected string Log
	{
		get { return mLog.ToString(); }
	}

	/// <summary>
	/// Runs frames until that level has loaded; returns the levels loaded on the way.
	/// </summary>
	protected List<string> RunUntilLevel(string _level)
	{
		List<string> _levels = new List<string>();
		bool _reached = EngineHost.RunUntil(delegate
		{
			if (_levels.Count == 0 || _levels[_levels.Count - 1] != Application.loadedLevelName)
			{
				_levels.Add(Application.loadedLevelName);
			}
			return Application.loadedLevelName == _level;
		}, FRAME_TIME, 100);
		Assert.True(_reached, "did not reach " + _level + ": " + Log);
		return _levels;
	}

	/// <summary>
	/// The game's start, from "Initial" to "Menu".
	/// </summary>
	protected void StartGame()
	{
		Application.LoadLevel("Initial");
		RunUntilLevel("Menu");
	}

	/// <summary>
	/// From the start to Argentina's track, with the race started as the race does it.
	/// </summary>
	protected CardController StartRace()
	{
		StartGame();
		Loader.StartLoadingGameScene(TrackType.Argentina);
		RunUntilLevel(TRACK_SCENE);
		EngineHost.RunFrame(FRAME_TIME);
		GameSessionManager.SessionData.RaceStarted = true;
		CardController _cards = GamePlayScreen.Instance.CardController;
		_cards.Initialize();
		_cards.InitCheckpoints();
		return _cards;
	}

	/// <summary>
	/// One race frame with the car at _progress.
	/// </summary>
	protected void DriveTo(CardController _cards, float _progress)
	{
		EngineHost.RunFrame(FRAME_TIME);
		_cards.DriveInfo.TrackValues.CurrentCarProgress = _progress;
		_cards.UpdateController();
	}

	protected static GameSessionData Session
	{
		get { return GameSessionManager.SessionData; }
	}

	protected static string Notification
	{
		get { return GamePlayScreen.Instance.NotificationLabel.text; }
	}
}
