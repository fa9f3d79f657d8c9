using UnityEngine;

public static class Props
{
	//							RT AREA		 External Links
	public const string URL_MAIN_MENU_RALLY_THE_WORLD = "http://www.game.example/";
	public const string URL_SHOW_LEADERBOARDS_URL = "http://www.game.example/"; 
	public const string URL_DISABLE_FLURRY = "http://www.flurry.com/user-opt-out.html";

	public const float TRACK_LENGTH_TO_STATISTICS_DISTANCE_FACTOR = .001f;

	// Camera Stuff
	public const float MAX_ZOOM = 2500f;
	public const float MIN_ZOOM = 550f;
	public const float DEFAULT_ZOOM = 1525f;

	public const float ZOOM_SPEED_MOUSE_WHEEL = 450f;
	public const float ZOOM_SPEED_FINGER_PINCH = 3f;

	// New Player Profile
	public const string DEFAULT_PLAYER_NAME = "";

	// Challenges
	public const float TOTAL_KILOMETERS_TO_ACCUMULATE = 100f;
	public const int TOTAL_PERFECT_TIMINGS = 10;

	// HUD
	public const ResManager.HUDCardButtonsConfiguration DEFAULT_HUD_BUTTONS_CONFIG  = ResManager.HUDCardButtonsConfiguration.Bottom;
	public const int HUD_CARD_BUTTONS_SIDEBOTTOM_CONFIG_OFFSET_X = -30;
	public const int HUD_CARD_BUTTONS_SIDEBOTTOM_CONFIG_OFFSET_Y = 60;
	public const int HUD_CARD_BUTTONS_SIDEBOTTOM_CONFIG_SEPARATION_BETWEEN_BUTTONS = 110;
	public const int HUD_CARD_BUTTONS_SIDECENTER_CONFIG_OFFSET_X = -10;
	public const int HUD_CARD_BUTTONS_SIDECENTER_CONFIG_OFFSET_Y = 40;
	public const int HUD_CARD_BUTTONS_CENTER_CONFIG_SEPARATION_BETWEEN_BUTTONS = 150;

	public const int BONUS_XP_STARTING_AT_LEVEL = 5;
	public const int BONUS_XP_PER_LEVEL = 9;
	public const int MAX_XP_PER_TRACK = 200;

	public static readonly float CAR_MIN_SPEED_AT_END_TO_STOP = 10f;

	public static bool CheatsAreActive
	{
		get
		{
			return false;
		}
	}

	public static bool LeaderboardButtonsEnabled
	{
		get
		{
			#if UNITY_IPHONE && RT_MARKET
			return false;
			#elif UNITY_IPHONE || UNITY_ANDROID || UNITY_EDITOR
			return true;
			#elif UNITY_WEBPLAYER || RT_PRELOADER || RT_STANDALONE
			return true;
			#else
			return false;
			#endif
		}
	}

	public static bool LowPerformanceDevice
	{
		get
		{
			return false;
		}
	}

	public static readonly Color COLOR_FONT_BLACK = Color.black;
	public static readonly Color COLOR_FONT_BLUE = new Color( .0f, .45882353f, .7490196f, 1f );
	public static readonly Color COLOR_FONT_WHITE = Color.white;
	public static readonly Color COLOR_FONT_GREY50 = new Color( .5019608f, .5019608f, .5019608f, 1f );
	public static readonly Color COLOR_FONT_YELLOW = new Color( .9843137f, .8156863f, .08627451f, 1f );
	public static readonly Color COLOR_FONT_RED = Color.red;

	public static readonly Color COLOR_TUTORIAL_BLUE = new Color( 0, 0.27450982f, 0.5294118f, 1 );

	// Colors
	public static readonly Color CARD_PLAYED_NOTIF_COLOR_WRONG		= new Color(1,0,0,.78431374f);		// Red
	public static readonly Color CARD_PLAYED_NOTIF_COLOR_BAD		= new Color(.9882353f, .36078432f, .039215688f, .78431374f);	// Orange
	public static readonly Color CARD_PLAYED_NOTIF_COLOR_GOOD		= new Color(.9882353f, .6392157f, .06666667f, .78431374f);	// Yellow
	public static readonly Color CARD_PLAYED_NOTIF_COLOR_PERFECT	= new Color(0, .6509804f, .31764707f, .78431374f);	// Green
	public static readonly Color CARD_PLAYED_NOTIF_COLOR_BOOST		= new Color(0, .6509804f, .31764707f, .78431374f);	// Green

}
