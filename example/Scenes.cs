// The host's part: builds the objects each scene holds, as the engine would load them (scenes are not
// written). The example and the tests load the game's scenes through these builders.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Every voice is registered once per code here, as the voice name, an underscore and the code,
	/// so "voice_left" becomes "voice_left_en" and "voice_left_de".
	/// </summary>
	public static readonly string[] VOICE_LANGUAGES = new string[] { "en", "de" };
	/// <summary>
	/// Length in seconds of each blank voice clip; card sounds get 0.2 instead.
	/// </summary>
	public const float VOICE_CLIP_LENGTH = 0.3f;

	/// <summary>
	/// Each name becomes one AudioItem holding a single 0.2-second blank clip.
	/// </summary>
	public static readonly string[] CARD_SOUNDS = new string[]
	{
		"card_activate_perfect", "card_activate_good", "card_activate_ok", "card_activate_false",
		"card_activate_energylow", "combo_made"
	};

	/// <summary>
	/// Crossed with VOICE_LANGUAGES: 12 voices times 2 codes gives 24 items, which with the 6 card
	/// sounds makes 30 AudioItems in all.
	/// </summary>
	public static readonly string[] VOICES = new string[]
	{
		"voice_straight", "voice_left", "voice_right", "voice_hairpin", "voice_perfect", "voice_good",
		"voice_1", "voice_2", "voice_3", "voice_4", "voice_5", "voice_6"
	};

	/// <summary>
	/// Registers every scene of the game with the engine stand-in.
	/// </summary>
	public static void Register()
	{
		// Order matters: the host passes each scene's place in this order to OnLevelWasLoaded, so
		// Initial is 0, Menu 1, GameLoad 2, and the tracks follow from 3 in TrackDatabase order.
		EngineHost.AddScene("Initial", BuildInitial);
		EngineHost.AddScene("Menu", BuildMenu);
		EngineHost.AddScene("GameLoad", BuildGameLoad);
		foreach (TrackData _track in TrackDatabase.Tracks)
		{
			// All tracks share one builder, so every track scene holds the same car, checkpoints
			// and HUD; only the scene name differs.
			EngineHost.AddScene(_track.SceneToLoad, BuildTrack);
		}
	}

	/// <summary>
	/// Each AddComponent on an active object runs that component's Awake at once, so the managers
	/// below wake in the order they are added.
	/// </summary>
	public static void BuildInitial()
	{
		GameObject _uiRoot = new GameObject("UI Root (2D)");
		_uiRoot.AddComponent<UIRoot>().automatic = false;
		GameObject _camera = Child(_uiRoot, "Camera");
		_camera.AddComponent<Camera>();
		_camera.AddComponent<GUILayer>();
		_camera.AddComponent<AudioListener>();
		_camera.AddComponent<ResManager>();

		GameObject _screens = Child(_uiRoot, "Screens");
		_screens.AddComponent<ScreenManager>();
		GameObject _messageScreenObject = Child(_screens, "MessageScreen");
		MessageScreen _messageScreen = _messageScreenObject.AddComponent<MessageScreen>();
		// The labels are set after MessageScreen is added, so its Awake runs before TextLabel and
		// ButtonLabel hold anything.
		_messageScreen.TextLabel = Child(_messageScreenObject, "Text").AddComponent<UILabel>();
		_messageScreen.ButtonLabel = Child(_messageScreenObject, "Button").AddComponent<UILabel>();
		// Switched off only after its components were added, so they have had Awake already;
		// FromGameScreen below is built the same way.
		_messageScreenObject.SetActiveRecursively(false);
		GameObject _fromGameScreen = Child(_screens, "FromGameScreen");
		_fromGameScreen.AddComponent<ScreenBase>();
		GameObject _panel = Child(_fromGameScreen, "Panel");
		Animation _animation = _panel.AddComponent<Animation>();
		_animation.AddClip(Clip(0.5f), ScreenBase.TRANSITION_ON_NAME);
		_animation.AddClip(Clip(0.5f), ScreenBase.TRANSITION_OFF_NAME);
		ScreenAnimationDelay _delay = _panel.AddComponent<ScreenAnimationDelay>();
		_delay.delayTransitionOn = 0.2f;
		_delay.delayTransitionOff = 0f;
		_fromGameScreen.SetActiveRecursively(false);
		Child(_uiRoot, "TopBar").AddComponent<TopBar>();

		GameObject _managers = new GameObject("Managers");
		_managers.AddComponent<GameCore>();
		_managers.AddComponent<CommunicationManager>();
		_managers.AddComponent<GameProgressManager>();
		_managers.AddComponent<CardUnlockManager>();
		_managers.AddComponent<AchievementManager>();
		AudioController _audio = _managers.AddComponent<AudioController>();
		List<AudioItem> _items = new List<AudioItem>();
		foreach (string _sound in CARD_SOUNDS)
		{
			_items.Add(Sound(_sound, 0.2f));
		}
		foreach (string _language in VOICE_LANGUAGES)
		{
			foreach (string _voice in VOICES)
			{
				_items.Add(Sound(_voice + "_" + _language, VOICE_CLIP_LENGTH));
			}
		}
		_audio.AudioItems = _items.ToArray();
		// Added after AudioItems is filled, so anything its Awake reads from the controller
		// already sees all 30 items.
		_managers.AddComponent<AudioHolder>();
	}

	/// <summary>
	/// Builds nothing, so after "Menu" loads, only objects kept across level loads remain.
	/// </summary>
	public static void BuildMenu()
	{
	}

	public static void BuildGameLoad()
	{
		new GameObject("GameLoader").AddComponent<GameLoader>();
	}

	/// <summary>
	/// A track scene; World comes last, because its Awake sends a track scene opened directly to
	/// "Initial" and switches off what the scene holds by then.
	/// </summary>
	public static void BuildTrack()
	{
		GameObject _car = new GameObject("Car");
		GameObject _particles = Child(_car, "Particles");
		Child(_particles, "BoostTrailL").AddComponent<TrailRenderer>().enabled = false;
		Child(_particles, "BoostTrailR").AddComponent<TrailRenderer>().enabled = false;

		// Listed out of track order; GetCheckpointsArray sorts by start, giving 100, 250, 400,
		// 550, 700, 850, with the 850 entry last.
		new GameObject("Checkpoints").AddComponent<CheckpointController>().Checkpoints = new Checkpoint[]
		{
			MakeCheckpoint(CardShape.NarrowCurve, Checkpoint.TurnSequence.RL, 6, TerrainType.Gravel, 850f),
			MakeCheckpoint(CardShape.NormalStraight, Checkpoint.TurnSequence.L, 1, TerrainType.Tarmac, 100f),
			MakeCheckpoint(CardShape.NormalCurve, Checkpoint.TurnSequence.R, 3, TerrainType.Gravel, 250f),
			MakeCheckpoint(CardShape.UShapedCurve, Checkpoint.TurnSequence.L, 2, TerrainType.Tarmac, 400f),
			MakeCheckpoint(CardShape.WideCurve, Checkpoint.TurnSequence.LR, 4, TerrainType.Snow, 550f),
			MakeCheckpoint(CardShape.SShapedCurve, Checkpoint.TurnSequence.RLR, 5, TerrainType.Snow, 700f)
		};
		new GameObject("TutorialManager").AddComponent<TutorialManager>();
		CardController _cardController = new GameObject("CardController").AddComponent<CardController>();
		GameObject _hud = new GameObject("GamePlayScreen");
		GamePlayScreen _gamePlayScreen = _hud.AddComponent<GamePlayScreen>();
		// Set after GamePlayScreen is added, so its Awake runs before CardController and
		// NotificationLabel are assigned.
		_gamePlayScreen.CardController = _cardController;
		_gamePlayScreen.NotificationLabel = Child(_hud, "Notification").AddComponent<UILabel>();

		// Car is assigned only after AddComponent returns, so World's Awake runs with Car still
		// unset.
		new GameObject("World").AddComponent<World>().Car = _car;
	}

	/// <summary>
	/// A checkpoint 60 long from _start.
	/// </summary>
	public static Checkpoint MakeCheckpoint(CardShape _shape, Checkpoint.TurnSequence _sequence, int _level, TerrainType _terrain, float _start)
	{
		Checkpoint _checkpoint = new Checkpoint();
		_checkpoint.mShape = _shape;
		_checkpoint.m_TurnSequence = _sequence;
		_checkpoint.m_TurnLevel = _level;
		_checkpoint.mTerrain = _terrain;
		_checkpoint.mStart = _start;
		_checkpoint.mEnd = _start + 60f;
		return _checkpoint;
	}

	/// <summary>
	/// The child is not a root, so a level load never destroys it on its own; it goes with the root
	/// above it.
	/// </summary>
	public static GameObject Child(GameObject _parent, string _name)
	{
		GameObject _child = new GameObject(_name);
		_child.transform.parent = _parent.transform;
		return _child;
	}

	private static AnimationClip Clip(float _length)
	{
		AnimationClip _clip = new AnimationClip();
		_clip.length = _length;
		return _clip;
	}

	/// <summary>
	/// A sound with a blank clip of that length.
	/// </summary>
	private static AudioItem Sound(string _name, float _length)
	{
		AudioSubItem _subItem = new AudioSubItem();
		_subItem.Clip = new AudioClip();
		_subItem.Clip.length = _length;
		AudioItem _item = new AudioItem();
		_item.Name = _name;
		_item.subItems = new AudioSubItem[] { _subItem };
		return _item;
	}
}
