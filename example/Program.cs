// The host: plays the engine's part, and no more, so that the game runs from its own start (GameCore
// in the "Initial" scene). It loads the scenes through Scenes, runs frames, and plays the player at
// the keyboard and the car along the track.
using System;
using UnityEngine;

public static class Program
{
	private const float FRAME_TIME = 0.02f;
	private const float CAR_SPEED = 100f;
	private const int MAX_FRAMES = 5000;

	/// <summary>
	/// The key of each card slot, as CardController maps them.
	/// </summary>
	private static readonly KeyCode[] SLOT_KEYS = new KeyCode[]
	{
		KeyCode.Alpha1, KeyCode.Alpha6, KeyCode.Alpha2, KeyCode.Alpha5, KeyCode.Alpha3, KeyCode.Alpha4
	};

	public static int Main(string[] _args)
	{
		TrackType _track = TrackType.Argentina;
		string _trackScene = Data.Tracks.Get(_track).SceneToLoad;

		Screen.SetResolution(1280, 720, true);
		Scenes.Register();
		Application.LoadLevel("Initial");
		EngineHost.RunFrame(FRAME_TIME);
		if (!EngineHost.RunUntil(delegate { return Application.loadedLevelName == "Menu"; }, FRAME_TIME, MAX_FRAMES))
		{
			Console.WriteLine("The game did not reach the menu.");
			return 1;
		}
		Console.WriteLine("== Menu loaded; starting cards unlocked: " + UnlockedCards());

		Loader.StartLoadingGameScene(_track);
		EngineHost.RunUntil(delegate { return Application.loadedLevelName == "GameLoad"; }, FRAME_TIME, MAX_FRAMES);
		Console.WriteLine("== GameLoad loaded");
		EngineHost.RunUntil(delegate { return Application.loadedLevelName == _trackScene; }, FRAME_TIME, MAX_FRAMES);
		EngineHost.RunFrame(FRAME_TIME);
		Console.WriteLine("== " + Application.loadedLevelName + " loaded");

		int _raceFrames = Race();

		uint _raceTime = (uint)Math.Round(_raceFrames * FRAME_TIME * 1000f);
		CommunicationManager.Instance.SendHighscore("LocalPlayer", _track, _raceTime);
		RunWhileCoroutinesRun();
		int _medalCard;
		CardUnlockResult _medalResult = CardUnlockManager.Instance.TryUnlockCard(MedalType.Gold, _track, out _medalCard);
		Console.WriteLine("== Gold medal on " + _track + ": " + _medalResult + ", card " + _medalCard);
		CommunicationManager.Instance.OpenLeaderboard(_track);
		CommunicationManager.Instance.OpenAchievements();

		Loader.ReturnToMainMenu();
		EngineHost.RunUntil(delegate { return Application.loadedLevelName == "Menu"; }, FRAME_TIME, MAX_FRAMES);
		RunWhileCoroutinesRun();
		Console.WriteLine("== Back at " + Application.loadedLevelName);

		PrintResults(_raceTime);
		return 0;
	}

	/// <summary>
	/// Drives the car along the track, playing a fitting card at each checkpoint but one, which gets a
	/// card of the wrong shape; the first key goes before any checkpoint. Returns the race's frames.
	/// </summary>
	private static int Race()
	{
		CardController _cards = GamePlayScreen.Instance.CardController;
		CarDriveInfo _drive = World.Inst.CarDriveInfo;
		GameSessionManager.SessionData.RaceStarted = true;
		_cards.Initialize();
		_cards.InitCheckpoints();
		Checkpoint[] _checkpoints = CheckpointController.Instance.GetCheckpointsArray();
		float _finish = _checkpoints[_checkpoints.Length - 1].mEnd + 50f;

		int _frames = 0;
		int _releaseSlot = -1;
		int _wrongShapeAt = _checkpoints.Length - 3;
		bool _playedFarFromCheckpoint = false;
		bool _released = false;
		int _missed = 0;
		Checkpoint _played = null;
		while (_drive.TrackValues.CurrentCarProgress <= _finish && _frames < MAX_FRAMES)
		{
			EngineHost.RunFrame(FRAME_TIME);
			_frames++;
			_drive.TrackValues.CurrentCarProgress += CAR_SPEED * _drive.CardValues.SpeedFactor * FRAME_TIME;
			_cards.UpdateController();

			if (_released || GamePlayScreen.Instance.CheckpointsMissed != _missed)
			{
				_missed = GamePlayScreen.Instance.CheckpointsMissed;
				Console.WriteLine("   HUD at " + _drive.TrackValues.CurrentCarProgress.ToString("f1") + ": " + GamePlayScreen.Instance.NotificationLabel.text);
			}
			_released = _releaseSlot >= 0;
			if (_released)
			{
				EngineHost.ReleaseKey(SLOT_KEYS[_releaseSlot]);
				_releaseSlot = -1;
			}
			else if (!_playedFarFromCheckpoint)
			{
				_playedFarFromCheckpoint = true;
				_releaseSlot = 0;
			}
			else if (_cards.CurrentCheckpoint != null && _cards.CurrentCheckpoint != _played
				&& _cards.CurrentCheckpoint.CheckRange(_drive.TrackValues.CurrentCarProgress) == Checkpoint.PositionTiming.Perfect)
			{
				_played = _cards.CurrentCheckpoint;
				_releaseSlot = ChooseSlot(_cards, _played, Array.IndexOf(_checkpoints, _played) == _wrongShapeAt);
			}
			if (_releaseSlot >= 0)
			{
				EngineHost.PressKey(SLOT_KEYS[_releaseSlot]);
			}
		}
		GameSessionManager.SessionData.RaceFinished = true;
		Console.WriteLine("== Race finished in " + _frames + " frames");
		return _frames;
	}

	/// <summary>
	/// A slot whose card fits the checkpoint's shape and terrain, or, when asked, one whose shape
	/// does not fit.
	/// </summary>
	private static int ChooseSlot(CardController _cards, Checkpoint _checkpoint, bool _wrongShape)
	{
		for (int i = 0; i < _cards.Cards.Length; i++)
		{
			CardData _card = _cards.Cards[i];
			if (_card == null)
			{
				continue;
			}
			bool _fits = _cards.CheckShape(_card.Shape, _checkpoint.mShape);
			if (_wrongShape ? !_fits : (_fits && _card.GetValue(_checkpoint.mTerrain) > 0))
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Runs frames in real time while coroutines wait, such as a request to the score server.
	/// </summary>
	private static void RunWhileCoroutinesRun()
	{
		for (int i = 0; i < MAX_FRAMES && EngineHost.CoroutinesRunning; i++)
		{
			EngineHost.RunFrame(FRAME_TIME);
			System.Threading.Thread.Sleep((int)(FRAME_TIME * 1000f));
		}
	}

	private static string UnlockedCards()
	{
		string _unlocked = "";
		foreach (CardData _card in Data.CardsDatabase.Cards)
		{
			if (GameProgressManager.Instance.IsCardUnlocked(_card.Id))
			{
				_unlocked += (_unlocked.Length > 0 ? ", " : "") + _card.Id + " " + _card.Shape;
			}
		}
		return _unlocked;
	}

	private static void PrintResults(uint _raceTime)
	{
		GameSessionData _session = GameSessionManager.SessionData;
		Console.WriteLine("== Results, race time " + _raceTime + " ms");
		for (int i = 0; i < _session.CheckpointPerformance.Count; i++)
		{
			CheckPointPerformanceInfo _info = _session.CheckpointPerformance[i];
			Console.WriteLine("   checkpoint " + (i + 1) + ": " + _info.CardEvent + ", " + _info.Timing + ", card value " + _info.CardValue + ", XP " + _info.XPValue);
		}
		Console.WriteLine("   XP " + _session.GainedXP + ", energy " + _session.CurrentEnergy);
		Console.WriteLine("   unlocked cards: " + UnlockedCards());
	}
}
