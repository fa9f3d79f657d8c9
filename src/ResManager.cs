/*
 * Fits the game's rendering to the device screen. It clamps the screen aspect ratio into the 4:3
 * to 16:9 range and centers a viewport of that ratio. This object's own camera draws two black GUI
 * textures over the leftover strips. From the viewport it derives a virtual resolution, a scale
 * back to screen pixels, a fixed 3:2 layout port with pixel distances to each edge, a texture
 * quality tier and the UI root's manual height, all kept in static properties for other code to
 * read. Initialize runs these steps in a fixed order, each reading what earlier steps stored.
 * Update reruns it when the screen size changes, raises ResolutionChanged and applies allowed
 * device rotations.
 */
using System;
using System.Linq;
using UnityEngine;



[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(GUILayer))]
[ExecuteInEditMode]
public class ResManager : MonoBehaviour
{
    /// <summary>
    /// Raised once in Start, after Awake's Initialize, and again each time HandleResolutionChanges
    /// re-initializes for a new screen size. The static properties already hold the new values when
    /// handlers run.
    /// </summary>
    public static event EventHandler<EventArgs> ResolutionChanged;

    public enum AspectRatio
    {
        AR_3by2, AR_4by3, AR_16by9, Free
    }

    public enum TexQuality
    {
        SD, HD, HDR
    }

    // HUD Card configuration : Buttons positions
    public enum HUDCardButtonsConfiguration
    {
        Bottom,
        SidesCenter,
        SidesBottom
    }

    public class DisplayMetricsAndroid
    {
        /// <summary>
        /// Runs once, on first access to any property, and reads the default display's metrics
        /// through the Android Java bridge. On any other platform it returns at once, so every
        /// property keeps its default of 0, including Diagonal.
        /// </summary>
        static DisplayMetricsAndroid()
		{
            if (Application.platform != RuntimePlatform.Android) return;
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaClass display_class = new AndroidJavaClass("android.util.DisplayMetrics"))
			using (AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics"))
            using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager"))
            using (AndroidJavaObject defaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
			{
				defaultDisplay.Call("getMetrics", metrics);

				Density = metrics.Get<float>("density");
				DensityDPI = metrics.Get<int>("densityDpi");
				HeightPixels = metrics.Get<int>("heightPixels");
				WidthPixels = metrics.Get<int>("widthPixels");
				ScaledDensity = metrics.Get<float>("scaledDensity");
				XDPI = metrics.Get<float>("xdpi");
				YDPI = metrics.Get<float>("ydpi");

                // Physical size in inches is pixels divided by dots per inch. For example,
                // 1920x1200 pixels at 320 dpi each way gives 6 by 3.75 inches and a diagonal of
                // about 7.07.
                float x = WidthPixels / XDPI;
                float y = HeightPixels / YDPI;
                Diagonal = (float)Math.Sqrt(x*x + y*y);
			}
		}

		public static float Density { get; protected set; }
		public static int DensityDPI { get; protected set; }
		public static int HeightPixels { get; protected set; }
		public static int WidthPixels { get; protected set; }
		public static float ScaledDensity { get; protected set; }
		public static float XDPI { get; protected set; }
		public static float YDPI { get; protected set; }
        public static float Diagonal { get; protected set; }
    }

    // constants

    // aspect ratios, based on 5x4 grid system
    private const float ASPECT_RATIO_3_BY_2 = 6 / 4f; // iPhone, iPad 3/4
    private const float ASPECT_RATIO_4_BY_3 = 20 / 15f; // iPad 1/2/mini
    private const float ASPECT_RATIO_16_BY_9 = 16 / 9f; // iPhone 5, Fire, most Android phones, TVs

    // app default screen orientation, 
    private const bool LANDSCAPE_MODE = true;

    // used to display black bars in certain cases
    private const int BLACK_BAR_LAYER = 26;

    // according to our layout assumptions for 3/2 and 16/9, the length of layout (dimensional!) is the same for 3/2 and 16/9 as for 4/3
    // therefore, the virtual resolution can be assumed to be dependend on its height, which won't change to my knowledge in the range of 3/2 to 16/9.
    // however, black bars must be always used at ipad 1/2/mini/retina
    // assumptions: iPad mini has viewport of 1024x768, viewport "looks" like 4/3, but it shows ultra high resolution videos, so viewport is implicitly wider than 4/3?
    // iPad 1/2/mini cannot display 16/9 videos, so 4/3 is hardcoded for these model!

    // defines

    // allowed application aspect ratios, only three can be chosen in iTunes Connect
    private const float ASPECT_RATIO_ALLOWED_MIN = ASPECT_RATIO_4_BY_3;
    /// <summary>
    /// These are the clamping bounds for the viewport ratio, with MID as the pivot between the two
    /// virtual height ranges. CheckConfiguration requires MIN &lt;= MID &lt;= MAX.
    /// </summary>
    private const float ASPECT_RATIO_ALLOWED_MAX = ASPECT_RATIO_16_BY_9;
    private const float ASPECT_RATIO_MID = ASPECT_RATIO_3_BY_2;

    /// <summary>
    /// SetupVirtualViewPort uses 768 as the virtual height at 4:3, falling linearly to 640 at 3:2.
    /// Above 3:2 the height is interpolated toward VIRTUAL_LAYOUTPORT_HEIGHT_BASE instead, which is
    /// also 640.
    /// </summary>
    private const int VIRTUAL_VIEWPORT_HEIGHT_AR_MIN = 768;
    private const int VIRTUAL_VIEWPORT_HEIGHT_AR_MAX = 640;
    private const int VIRTUAL_LAYOUTPORT_HEIGHT_BASE = 640; // for all ar, in case this will change, one constant for AR_MIN, AR_MAX, we should give each additional vertex lines (e.g. 3:4, 2:3) manual layout offsets.

    /// <summary>
    /// Both thresholds are compared against the larger side of the viewport in pixels. 800 or more
    /// selects HD, and 1920 or more selects HDR.
    /// </summary>
    private const int HD_MIN_WIDTH_OR_HEIGHT = 800;
    private const int HDR_MIN_WIDTH_OR_HEIGHT = 1920;

    // switches for debugging
    public bool debugInitialized = false;

    // quality
    public bool debugUseCustomQuality = false;
    public TexQuality debugTexQuality = TexQuality.SD;

    // layout
    public bool debugUseCustomLayout = false;
    public int debugLayoutOffsetX = 0;
    public int debugLayoutOffsetY = 0;

    // black bars
    public bool debugUseCustomBlackBars = false;
    public bool debugBlackBarsHorizontal = false;
    public int debugBlackBarsSize = 0;

    public bool debugShowLayoutPort = true;
    public Color debugLayoutPortColor = Color.magenta;
    public bool debugShowViewPort = true;
    public Color debugViewPortColor = Color.magenta;
    public Color debugBlackBarColor = Color.black;

    // aspect ratio
    public bool debugUseCustomAspectRatio = false;
    public AspectRatio debugAspectRatio = AspectRatio.AR_3by2;
    public float debugAspectRatioFreeValue = 1f;

    // storing mechanism
    private Vector2 mLastResolution;
    /// <summary>
    /// Compared each frame with Input.deviceOrientation, so only a change in the reported
    /// orientation triggers handling.
    /// </summary>
    private DeviceOrientation mLastDeviceOrientation = DeviceOrientation.LandscapeLeft;
    /// <summary>
    /// Extra layout margins in virtual units, indexed left, right, top, bottom in landscape mode.
    /// SetupVirtualLayoutPort reads them in a rotated order otherwise.
    /// </summary>
    private static readonly float[] LAYOUT_DISTANCES_ADDITIONAL = new float[4];
    private DeviceOrientation[] mAllowedDeviceOrientations;
    /// <summary>
    /// Static, so the anchor transforms are shared by all instances. CreateAnchor fills slots 0 to
    /// 3 as top-left, top-right, bottom-left and bottom-right.
    /// </summary>
    private static Transform[] mLayoutAnchors = new Transform[4];
    private static Transform[] mAnchors = new Transform[4];
    private GUITexture mBlackBar1;
    private GUITexture mBlackBar2;
    private Texture2D mBlackBarTex;
    private Camera mBlackBarCam;
    private UIRoot mUiRoot;

    // properties

    public bool SD_Enabled { get { return true; } }
    public bool HD_Enabled { get { return true; } }
    public bool HDR_Enabled { get { return true; } }

    public static bool IsLandscapeMode { get { return LANDSCAPE_MODE; } }
    /// <summary>
    /// Set by SetupTextureQuality_SD_HD_HDR on each Initialize, so it can change after a resolution
    /// change.
    /// </summary>
    public static TexQuality TextureQuality { get; private set; }

    public static bool IsIpad { get; private set; }
    public static bool IsHD { get; private set; }
    public static bool IsIpad3Or4 { get { return Screen.width == 2048 || Screen.height == 2048; } }

    public static float AspectRatioAllowedMin { get { return ASPECT_RATIO_ALLOWED_MIN; } }
    public static float AspectRatioAllowedMax { get { return ASPECT_RATIO_ALLOWED_MAX; } }

    // Extra-Offset of the layout in the virtual resolution - used to differ between platforms and may differ between supported aspect ratios, but will always depend on the height of the layout square (which is proportional to virtual resolution height and the mid aspect ratio 3:2).

    public static int LayoutDistLeft { get; private set; }
    public static int LayoutDistRight { get; private set; }
    public static int LayoutDistTop { get; private set; }
    public static int LayoutDistBottom { get; private set; }

    /// <summary>
    /// Pixel rect of the clamped-ratio area centered on the screen. Everything outside it is
    /// covered by the black bars.
    /// </summary>
    public static Rect ViewPort { get; private set; }
    public static Rect ViewPortNormalized { get; private set; }
    public static Vector2 ViewPortCenter { get; private set; }
    public static float ViewPortAspectRatio { get; private set; }
    public static float ScreenAspectRatio { get; private set; }

    public static Rect VirtualViewPort { get; private set; }
    /// <summary>
    /// Screen pixels per virtual unit. For example, a 1920x1080 screen gives 1080 / 640 = 1.6875.
    /// </summary>
    public static float ScaleVirtualToScreenRes { get; private set; }

    /// <summary>
    /// The 3:2 layout area in virtual units, placed inside VirtualViewPort after the centering
    /// offsets and margins.
    /// </summary>
    public static Rect VirtualLayoutPort { get; private set; }

    // HUD Card Infos
    public static HUDCardButtonsConfiguration CurrentHudCardButtonsConfiguration { get; private set; }
    //
    // methods
    //


    void Awake()
    {
        // Keeps this object, its camera and its bar and anchor children alive across scene loads.
        DontDestroyOnLoad(this);
        Initialize();
    }

	void Start()
	{
		if(ResolutionChanged != null)
		{
			// Fires after every Awake has run, so subscribers registered in their own Awake or
			// OnEnable receive the initial values.
			ResolutionChanged(this, EventArgs.Empty);
		}
	}


    /// <summary>
    /// The order matters: aspect ratios feed the viewport, the viewport feeds the black bars,
    /// virtual viewport and texture quality, and the virtual viewport feeds the layout port. The
    /// layout distances feed the UI root height, and ToString needs the bars to exist.
    /// </summary>
    public void Initialize()
    {
        CheckConfiguration();
        SetupOrientation();
        SetupAspectRatios();
        SetupViewPort();
        SetupBlackBars();
        DebugSetupAspectRatioAndBlackBars();
        SetupVirtualViewPort();
        SetupVirtualLayoutPort();
        SetupTextureQuality_SD_HD_HDR();
        SetupUiRoot();
        Debug.Log("Init " + ToString());
        // Once true, Update stops calling Initialize itself. Later runs come only from screen size
        // changes.
        debugInitialized = true;
        // HUD Initialization :
        this.InitiHUDButtonsConfigurationType();
    }

    private void InitiHUDButtonsConfigurationType()
    {
        // A diagonal of 7 inches or more, e.g. the 7.07 from 1920x1200 at 320 dpi, puts the
        // buttons at the sides bottom. Off Android the diagonal is 0, so it is always SidesCenter.
        if (DisplayMetricsAndroid.Diagonal >= 7.0)
        {
            CurrentHudCardButtonsConfiguration = HUDCardButtonsConfiguration.SidesBottom;
        }
        else
        {
            CurrentHudCardButtonsConfiguration = HUDCardButtonsConfiguration.SidesCenter;
        }
    }

    /// <summary>
    /// Only logs errors on a bad constant setup; it never stops initialization.
    /// </summary>
    private void CheckConfiguration()
    {
        float _min = ASPECT_RATIO_ALLOWED_MIN;
        float _max = ASPECT_RATIO_ALLOWED_MAX;
        float _base = ASPECT_RATIO_MID;
        if (_min > _max)
        {
            Debug.LogError("ASPECT_RATIO_ALLOWED_MIN must not be greater than ASPECT_RATIO_ALLOWED_MAX");
        }
        if (_min > _base)
        {
            Debug.LogError("ASPECT_RATIO_ALLOWED_MIN must not be greater than ASPECT_RATIO_MID");
        }
        if (_max < _base)
        {
            Debug.LogError("ASPECT_RATIO_ALLOWED_MAX must not be smaller than ASPECT_RATIO_MID");
        }
        int _vH1 = VIRTUAL_VIEWPORT_HEIGHT_AR_MIN;
        int _vH2 = VIRTUAL_VIEWPORT_HEIGHT_AR_MAX;
        int _vH3 = VIRTUAL_LAYOUTPORT_HEIGHT_BASE;
        // A value is even when float and integer halving agree. For example, 641 gives 320.5
        // against 320 and is reported, while 640 gives 320 both ways.
        if ((float)_vH1 / 2f != _vH1 / 2)
        {
            Debug.LogError("VIRTUAL_VIEWPORT_HEIGHT_AR_MIN must be even");
        }
        if ((float)_vH2 / 2f != _vH2 / 2)
        {
            Debug.LogError("VIRTUAL_VIEWPORT_HEIGHT_AR_MAX must be even");
        }
        if ((float)_vH3 / 2f != _vH3 / 2)
        {
            Debug.LogError("VIRTUAL_LAYOUTPORT_HEIGHT must be even");
        }
    }

    /// <summary>
    /// The allowed orientations depend on LANDSCAPE_MODE, and HandleScreenOrientationChanges
    /// rejects any rotation outside this list.
    /// </summary>
    private void SetupOrientation()
    {
        if (LANDSCAPE_MODE)
        {
            mAllowedDeviceOrientations = new DeviceOrientation[] { DeviceOrientation.LandscapeLeft, DeviceOrientation.LandscapeRight };
        }
        else
        {
            mAllowedDeviceOrientations = new DeviceOrientation[] { DeviceOrientation.Portrait, DeviceOrientation.PortraitUpsideDown };
        }
        // Used when Screen.orientation is none of the four listed values. An error is logged and
        // LandscapeLeft is assumed.
        DeviceOrientation _default = DeviceOrientation.LandscapeLeft;
        switch (Screen.orientation)
        {
            case ScreenOrientation.LandscapeLeft:
                _default = DeviceOrientation.LandscapeLeft;
                break;
            case ScreenOrientation.LandscapeRight:
                _default = DeviceOrientation.LandscapeRight;
                break;
            case ScreenOrientation.Portrait:
                _default = DeviceOrientation.Portrait;
                break;
            case ScreenOrientation.PortraitUpsideDown:
                _default = DeviceOrientation.PortraitUpsideDown;
                break;
            default:
                Debug.LogError("Default orientation not supported: " + Screen.orientation);
                break;
        }
        mLastDeviceOrientation = _default;
        // Stops the on-screen keyboard from rotating by itself, leaving rotation to
        // HandleScreenOrientationChanges.
        TouchScreenKeyboard.autorotateToLandscapeLeft = false;
        TouchScreenKeyboard.autorotateToLandscapeRight = false;
        TouchScreenKeyboard.autorotateToPortrait = false;
        TouchScreenKeyboard.autorotateToPortraitUpsideDown = false;
    }

    private void SetupAspectRatios()
    {
        // Stored so HandleResolutionChanges can detect a size change on later frames.
        mLastResolution = new Vector2(Screen.width, Screen.height);
        // For example, 2560x1080 gives 2.370, which the clamp below cuts to 16:9 = 1.778. 1024x768
        // gives 1.333, already at the minimum, so it stays.
        ScreenAspectRatio = (float)Screen.width / (float)Screen.height;
        ViewPortAspectRatio = ScreenAspectRatio;
        // In portrait mode the bounds are inverted, so the minimum and maximum swap. Hence the
        // sanity warning below.
        float _arMin = LANDSCAPE_MODE ? ASPECT_RATIO_ALLOWED_MIN : 1f / ASPECT_RATIO_ALLOWED_MIN;
        float _arMax = LANDSCAPE_MODE ? ASPECT_RATIO_ALLOWED_MAX : 1f / ASPECT_RATIO_ALLOWED_MAX;
        if (_arMin > _arMax) Debug.LogWarning("OMFG!!");
        // limit viewport
        ViewPortAspectRatio = Mathf.Clamp(ViewPortAspectRatio, _arMin, _arMax);
    }
    /// <summary>
    /// Uses the ratios from SetupAspectRatios. The viewport only differs from the screen when the
    /// clamp changed the ratio.
    /// </summary>
    private void SetupViewPort()
    {
        if (ScreenAspectRatio > ViewPortAspectRatio)
        {
            // add black bars left and right
            int _screenH = Screen.height;
            int _screenY = 0;
            // For example, 2560x1080 at 1.778 gives a width of (int)(1080 * 1.778) = 1920 and x =
            // (2560 - 1920) / 2 = 320, leaving 320-pixel bars each side.
            int _viewPortW = (int)(_screenH * ViewPortAspectRatio);
            int _viewPortX = (int)((Screen.width - _viewPortW) / 2f);
            ViewPort = new Rect(_viewPortX, _screenY, _viewPortW, _screenH);
        }
        else if (ScreenAspectRatio < ViewPortAspectRatio)
        {
            // add black bars bottom and top
            int _screenW = Screen.width;
            int _screenX = 0;
            // For example, 1280x1024 (1.25), clamped to 1.333, gives a height of (int)(1280 /
            // 1.333) = 960 and y = (1024 - 960) / 2 = 32.
            float _viewPortH = (int)(_screenW / ViewPortAspectRatio);
            float _viewPortY = (int)((Screen.height - _viewPortH) / 2f);
            ViewPort = new Rect(_screenX, _viewPortY, _screenW, _viewPortH);
        }
        else
        {
            // no black bars
            ViewPort = new Rect(0, 0, Screen.width, Screen.height);
        }
        // store normalized
        ViewPortNormalized = new Rect(ViewPort.x / (float)Screen.width, ViewPort.y / (float)Screen.height, ViewPort.width / (float)Screen.width, ViewPort.height / (float)Screen.height);
        // store center
        ViewPortCenter = new Vector2(ViewPort.x + ViewPort.width / 2f, ViewPort.y + ViewPort.height / 2f);
    }
    /// <summary>
    /// Creates its texture and bar objects only once, reusing existing children by name, so
    /// repeated Initialize calls only update positions and enabled states.
    /// </summary>
    private void SetupBlackBars()
    {
        // create white tex 1x1
        if (mBlackBarTex == null)
        {
            // A white pixel lets each GUITexture's color alone decide the bar color.
            mBlackBarTex = new Texture2D(1, 1);
            mBlackBarTex.SetPixel(0, 0, Color.white);
            mBlackBarTex.Apply();
        }
        // create GUI textures
        if (mBlackBar1 == null)
        {
            // Reuses a child made by an earlier run or saved in the scene instead of adding a
            // duplicate.
            Transform _blackBar1 = transform.FindChild("BlackBar1");
            if (_blackBar1 != null)
            {
                mBlackBar1 = _blackBar1.GetComponent<GUITexture>();
            }
            else
            {
                GameObject _blackBar1GO = new GameObject("BlackBar1");
                _blackBar1 = _blackBar1GO.transform;
                _blackBar1GO.transform.parent = transform;
                mBlackBar1 = _blackBar1GO.AddComponent<GUITexture>();
            }
            // With zero scale a GUITexture's on-screen size comes only from its pixelInset, in
            // pixels.
            _blackBar1.localScale = new Vector3(0f, 0f, 1f);
        }
        if (mBlackBar2 == null)
        {
            Transform _blackBar2 = transform.FindChild("BlackBar2");
            if (_blackBar2 != null)
            {
                mBlackBar2 = _blackBar2.GetComponent<GUITexture>();
            }
            else
            {
                GameObject _blackBar2GO = new GameObject("BlackBar2");
                _blackBar2 = _blackBar2GO.transform;
                _blackBar2GO.transform.parent = transform;
                mBlackBar2 = _blackBar2GO.AddComponent<GUITexture>();
            }
            _blackBar2.localScale = new Vector3(0f, 0f, 1f);
        }
        // setup camera
        mBlackBarCam = GetComponent<Camera>();
        // The camera renders only the bar layer and clears only depth, so it draws the bars over
        // the existing image. Depth 50 puts it after cameras with lower depth.
        mBlackBarCam.cullingMask = 1 << BLACK_BAR_LAYER;
        mBlackBarCam.clearFlags = CameraClearFlags.Depth;
        mBlackBarCam.orthographic = true;
        mBlackBarCam.orthographicSize = 1f;
        mBlackBarCam.depth = 50f;
        mBlackBarCam.nearClipPlane = -2f;
        mBlackBarCam.farClipPlane = 2f;
        // shared appearance
        mBlackBar1.gameObject.layer = BLACK_BAR_LAYER;
        mBlackBar1.texture = mBlackBarTex;
        mBlackBar1.color = Color.black;
        mBlackBar2.gameObject.layer = BLACK_BAR_LAYER;
        mBlackBar2.texture = mBlackBarTex;
        mBlackBar2.color = Color.black;
        // individual appearance
        if (ViewPort.x > 0 || (ViewPort.width < Screen.width))
        {
            // setup left/right
            if (ViewPort.y != 0 || ViewPort.height != Screen.height)
            {
                Debug.LogError("Wrong ScreenViewPort calculation!");
            }
            // Bar 1 covers from the screen's left edge to the viewport, and bar 2 covers from the
            // viewport's right edge to the screen's right edge. In the 2560x1080 example each
            // strip is 320 pixels wide.
            Rect _pixelInset1 = new Rect(0, 0, ViewPort.x, ViewPort.height);
            mBlackBar1.pixelInset = _pixelInset1;
            mBlackBar1.enabled = true;
            Rect _pixelInset2 = new Rect(ViewPort.x + ViewPort.width, 0, Screen.width - (ViewPort.x + ViewPort.width), ViewPort.height);
            mBlackBar2.pixelInset = _pixelInset2;
            mBlackBar2.enabled = true;
            mBlackBarCam.enabled = true;
        }
        else if (ViewPort.y > 0 || (ViewPort.height < Screen.height))
        {
            // setup top/bottom
            if (ViewPort.x != 0 || ViewPort.width != Screen.width)
            {
                Debug.LogError("Wrong ScreenViewPort calculation!");
            }
            // Bar 1 spans from y = 0 up to the viewport, and bar 2 spans from the viewport's upper
            // edge to the screen height.
            Rect _pixelInset2 = new Rect(0, ViewPort.y + ViewPort.height, ViewPort.width, Screen.height - (ViewPort.y + ViewPort.height));
            mBlackBar2.pixelInset = _pixelInset2;
            mBlackBar2.enabled = true;
            Rect _pixelInset1 = new Rect(0, 0, ViewPort.width, ViewPort.y);
            mBlackBar1.pixelInset = _pixelInset1;
            mBlackBar1.enabled = true;
            mBlackBarCam.enabled = true;
        }
        else
        {
            // disable
            if (ViewPort.x != 0 || ViewPort.y != 0)
            {
                Debug.LogError("Wrong ScreenViewPort calculation!");
            }
            // When the viewport fills the screen, the bars and their camera are switched off
            // instead of being drawn with zero size.
            mBlackBar1.enabled = false;
            mBlackBar2.enabled = false;
            mBlackBarCam.enabled = false;
        }
    }
    private void DebugSetupAspectRatioAndBlackBars()
    {
    }
    /// <summary>
    /// Converts the clamped ratio into a virtual resolution whose height depends only on the ratio.
    /// The resulting scale factor lets layout code work in virtual units.
    /// </summary>
    private void SetupVirtualViewPort()
    {
        // normalize resolution and calc scale factor
        float _virtualViewPortH = 0f; // size of layout for 5:4 and 16:9
        float _screenAr = LANDSCAPE_MODE ? ViewPortAspectRatio : 1f / ViewPortAspectRatio;
        float _virtualViewPortX = 0f;
        float _virtualViewPortY = 0f;
        // For example, at 16:9 the factor is 1 and the height is 640. At 4:3 the lower branch
        // gives a factor of 1 and a height of 768. Halfway, at 1.4167, it gives 704.
        if (_screenAr > ASPECT_RATIO_MID)
        {
            // >3:2
            float _factor = (_screenAr - ASPECT_RATIO_MID) / (ASPECT_RATIO_ALLOWED_MAX - ASPECT_RATIO_MID);
            _virtualViewPortH = Mathf.Lerp(VIRTUAL_VIEWPORT_HEIGHT_AR_MAX, VIRTUAL_LAYOUTPORT_HEIGHT_BASE, _factor);
        }
        else if (_screenAr < ASPECT_RATIO_MID)
        {
            // <3:2
            float _factor = (ASPECT_RATIO_MID - _screenAr) / (ASPECT_RATIO_MID - ASPECT_RATIO_ALLOWED_MIN);
            _virtualViewPortH = Mathf.Lerp(VIRTUAL_VIEWPORT_HEIGHT_AR_MAX, VIRTUAL_VIEWPORT_HEIGHT_AR_MIN, _factor);
        }
        else
        {
            // ==3:2
            _virtualViewPortH = VIRTUAL_VIEWPORT_HEIGHT_AR_MAX;
        }
        // The other dimension follows from the viewport ratio. For example, 640 * 1.778 gives a
        // width of about 1137.8 at 16:9.
        if (LANDSCAPE_MODE)
        {
            _virtualViewPortY = _virtualViewPortH;
            _virtualViewPortX = _virtualViewPortY * ViewPortAspectRatio;
        }
        else
        {
            _virtualViewPortX = _virtualViewPortH;
            _virtualViewPortY = _virtualViewPortX / ViewPortAspectRatio;
        }
        // scale factor
        if (ScreenAspectRatio >= ViewPortAspectRatio)
        {
            // When the screen is at least as wide as the viewport, heights match and height sets
            // the scale, e.g. 1080 / 640 = 1.6875. Otherwise the screen is narrower and width sets
            // it.
            ScaleVirtualToScreenRes = (float)Screen.height / _virtualViewPortY;
        }
        else
        {
            ScaleVirtualToScreenRes = (float)Screen.width / _virtualViewPortX;
        }
        // store virtual viewport (VIEWPORT is smaller than SCREEN by virtual resolution and AR, SCREEN is the actual resolution of the device, VIEWPORT shows possible black bars normalized to virtual resolution.
        float _virtualViewPortOffsetX = 0f;
        float _virtualViewPortOffsetY = 0f;
        // The offsets are zero, so the virtual viewport always starts at the origin and only its
        // size carries information.
        VirtualViewPort = new Rect(_virtualViewPortOffsetX, _virtualViewPortOffsetY, _virtualViewPortX, _virtualViewPortY);
    }
    /// <summary>
    /// Centers a fixed 3:2 layout area inside the virtual viewport and converts its distance from
    /// each viewport edge into pixels. It must run after SetupVirtualViewPort, whose rect and scale
    /// it reads.
    /// </summary>
    private void SetupVirtualLayoutPort()
    {
        // virtual dimension of layout port
        float _vH = 0f;
        float _vW = 0f;
        if (LANDSCAPE_MODE)
        {
            // In landscape mode the layout port is 640 high and 960 wide in virtual units.
            _vH = VIRTUAL_LAYOUTPORT_HEIGHT_BASE;
            _vW = _vH * ASPECT_RATIO_3_BY_2;
        }
        else
        {
            _vW = VIRTUAL_LAYOUTPORT_HEIGHT_BASE;
            _vH = _vW * ASPECT_RATIO_3_BY_2;
        }
        // layout margins ("safe area")
        float _marginLR = LANDSCAPE_MODE ? LAYOUT_DISTANCES_ADDITIONAL[0] : LAYOUT_DISTANCES_ADDITIONAL[3];
        float _marginRR = LANDSCAPE_MODE ? LAYOUT_DISTANCES_ADDITIONAL[1] : LAYOUT_DISTANCES_ADDITIONAL[2];
        float _marginTR = LANDSCAPE_MODE ? LAYOUT_DISTANCES_ADDITIONAL[2] : LAYOUT_DISTANCES_ADDITIONAL[0];
        float _marginBR = LANDSCAPE_MODE ? LAYOUT_DISTANCES_ADDITIONAL[3] : LAYOUT_DISTANCES_ADDITIONAL[1];
        // resulting extra black bar dimensions (normalized to virtual resolution!) of keep aspect ratio, will be added to margins
        float _bbH = (VirtualViewPort.height - _vH) / 2f;
        float _bbW = (VirtualViewPort.width - _vW) / 2f;
        // resulting virtual dimension and position of layout port
        float _vX = _marginLR + _bbW;
        float _vY = _marginTR + _bbH;
        float _vW2 = _vW - _marginLR - _marginRR;
        float _vH2 = _vH - _marginTR - _marginBR;

        VirtualLayoutPort = new Rect(_vX, _vY, _vW2, _vH2);

        // With margins of 0, the 16:9 case on a 1920x1080 screen gives a left distance of
        // (int)(88.9 * 1.6875) = 150 pixels. At 1024x768 the scale is 1 and the top distance is
        // 64.
        LayoutDistLeft = (int)((_marginLR + _bbW) * ScaleVirtualToScreenRes);
        LayoutDistRight = (int)((_marginRR + _bbW) * ScaleVirtualToScreenRes);
        LayoutDistTop = (int)((_marginTR + _bbH) * ScaleVirtualToScreenRes);
        LayoutDistBottom = (int)((_marginBR + _bbH) * ScaleVirtualToScreenRes);
    }

    private void SetupTextureQuality_SD_HD_HDR()
    {
        // Starts from SD and raises the tier by viewport size. For example, 480x320 stays SD,
        // 1024x768 becomes HD, and a full 1920x1080 viewport becomes HDR.
        TextureQuality = TexQuality.SD;
        IsIpad = false;

        // check if hd texture quality should be used
        if (System.Math.Max(ViewPort.width, ViewPort.height) >= HD_MIN_WIDTH_OR_HEIGHT)
        {
            TextureQuality = TexQuality.HD;
        }

        if (System.Math.Max(ViewPort.width, ViewPort.height) >= HDR_MIN_WIDTH_OR_HEIGHT)
        {
            TextureQuality = TexQuality.HDR;
        }

        // Forces SD whenever Props.LowPerformanceDevice is true, regardless of resolution.
        if (Props.LowPerformanceDevice)
        {
            TextureQuality = TexQuality.SD;
        }

        // When a chosen tier's textures are disabled, SD tries HD then HDR, HD tries HDR then SD,
        // and HDR tries HD then SD.
        switch (TextureQuality)
        {
            case TexQuality.SD:
                {
                    // fallback if SD textures are not available
                    if (!SD_Enabled)
                    {
                        // try HD first - fallback to HDR if HD isn't available either
                        if (HD_Enabled)
                        {
                            TextureQuality = TexQuality.HD;
                            break;
                        }

                        TextureQuality = TexQuality.HDR;
                    }
                }
                break;
            case TexQuality.HD:
                {
                    // fallback if HD textures are not available
                    if (!HD_Enabled)
                    {
                        // try HDR first - fallback to SD if HDR isn't available either
                        if (HDR_Enabled)
                        {
                            TextureQuality = TexQuality.HDR;
                            break;
                        }

                        TextureQuality = TexQuality.SD;
                    }
                }
                break;
            case TexQuality.HDR:
                {
                    // fallback if HDR textures are not available
                    if (!HDR_Enabled)
                    {
                        // try HD first - fallback to SD if HD isn't available either
                        if (HD_Enabled)
                        {
                            TextureQuality = TexQuality.HD;
                            break;
                        }

                        TextureQuality = TexQuality.SD;
                    }
                }
                break;
        }

        IsHD = (TextureQuality != TexQuality.SD);
    }

    /// <summary>
    /// Requires a UIRoot on this object or a parent, since its layer and height are used right
    /// away.
    /// </summary>
    private void SetupUiRoot()
    {
        mUiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        // cache layer of UIRoot, this layer is responsible for all ext anchors
        gameObject.layer = mUiRoot.gameObject.layer;
        if (!mUiRoot.automatic)
        {
            // Scales the UI root so the layout port's pixel height maps to 640 units. For example,
            // 1024x768 gives 768 / (768 - 64 - 64) * 640 = 768, and 1920x1080 at 16:9 gives 640.
            mUiRoot.manualHeight = Mathf.RoundToInt(Screen.height / (ViewPort.height - LayoutDistTop - LayoutDistBottom) * (float)VIRTUAL_LAYOUTPORT_HEIGHT_BASE);
        }
        // Layout anchors apply the layout offsets, while screen anchors do not.
        CreateAnchor(mLayoutAnchors, 0, "LayoutTL", true, UIExtAnchor.Side.TopLeft);
        CreateAnchor(mLayoutAnchors, 1, "LayoutTR", true, UIExtAnchor.Side.TopRight);
        CreateAnchor(mLayoutAnchors, 2, "LayoutBL", true, UIExtAnchor.Side.BottomLeft);
        CreateAnchor(mLayoutAnchors, 3, "LayoutBR", true, UIExtAnchor.Side.BottomRight);
        CreateAnchor(mAnchors, 0, "ScreenTL", false, UIExtAnchor.Side.TopLeft);
        CreateAnchor(mAnchors, 1, "ScreenTR", false, UIExtAnchor.Side.TopRight);
        CreateAnchor(mAnchors, 2, "ScreenBL", false, UIExtAnchor.Side.BottomLeft);
        CreateAnchor(mAnchors, 3, "ScreenBR", false, UIExtAnchor.Side.BottomRight);
    }

    /// <summary>
    /// An existing child with the given name is stored as it is, without changing its UIExtAnchor
    /// settings. Only a newly created anchor gets its side and offset flag.
    /// </summary>
    private void CreateAnchor(Transform[] _arr, int _index, string _name, bool _layout, UIExtAnchor.Side _side)
    {
        Transform _anchor = transform.FindChild(_name);
        if (_anchor != null)
        {
            _arr[_index] = _anchor;
        }
        else
        {
            GameObject _anchorGO = new GameObject(_name);
            _anchorGO.layer = mUiRoot.gameObject.layer;
            _anchorGO.transform.parent = transform;
            UIExtAnchor _ext = _anchorGO.AddComponent<UIExtAnchor>();
            _ext.side = _side;
            _ext.useLayoutOffset = _layout;
            _arr[_index] = _anchorGO.transform;
        }
    }

    /// <summary>
    /// The component runs in edit mode too, so this also initializes objects in the editor.
    /// </summary>
    void Update()
    {
        if (!debugInitialized)
        {
            Initialize();
        }
        HandleResolutionChanges();
        HandleScreenOrientationChanges();
    }
    void HandleResolutionChanges()
    {
        // Compares against the size stored by the last Initialize, so a rotation that swaps width
        // and height also triggers re-initialization.
        if (mLastResolution.x != Screen.width || mLastResolution.y != Screen.height)
        {
            Initialize();
            if (ResolutionChanged != null)
            {
                ResolutionChanged(this, EventArgs.Empty);
            }
        }
    }
    /// <summary>
    /// Rotation is forced through Screen.orientation, and the resulting size change is handled by
    /// HandleResolutionChanges on a later frame.
    /// </summary>
    void HandleScreenOrientationChanges()
    {
        // check if change is requested
        if (mLastDeviceOrientation != Input.deviceOrientation)
        {

            // store request
            mLastDeviceOrientation = Input.deviceOrientation;

            // check if allowed
            foreach (DeviceOrientation _o in mAllowedDeviceOrientations)
            {
                // The new orientation is stored even when it is not allowed, e.g. face up, so it
                // is not rechecked until the device reports another change.
                if (mLastDeviceOrientation == _o)
                {
                    // allow change
                    switch (mLastDeviceOrientation)
                    {
                        case DeviceOrientation.LandscapeLeft:
                            Screen.orientation = ScreenOrientation.LandscapeLeft;
                            break;
                        case DeviceOrientation.LandscapeRight:
                            Screen.orientation = ScreenOrientation.LandscapeRight;
                            break;
                        case DeviceOrientation.Portrait:
                            Screen.orientation = ScreenOrientation.Portrait;
                            break;
                        case DeviceOrientation.PortraitUpsideDown:
                            Screen.orientation = ScreenOrientation.PortraitUpsideDown;
                            break;
                        default:
                            Debug.LogError("Unkown DeviceOrientation " + mLastDeviceOrientation);
                            break;
                    }
                    Debug.Log("Device Orientation change to " + mLastDeviceOrientation + " accepted.");
                    break;
                }
            }
        }
    }

    // clamping to viewport ensures e.g. touch doesn't count for black bars
    public Vector2 ClampToViewPort(Vector2 _point)
    {
        // The minus 1 keeps points on the last pixel inside. For a viewport of (320, 0, 1920,
        // 1080), x is limited to 320 to 2239, so touches on the bars map to the nearest viewport
        // edge.
        _point.x = Mathf.Clamp(_point.x, ViewPort.x, ViewPort.x + ViewPort.width - 1);
        _point.y = Mathf.Clamp(_point.y, ViewPort.y, ViewPort.y + ViewPort.height - 1);
        return _point;
    }

    // use ingame coordinates for static ingame object placement, like buttons
    // screen pixel resolution can be derived from a virtualResOffset and the dpi. offset of 1 unit should results in the same length regardless the device (aspect ratio and res) 
    public int ConvertToIntPixels(float _virtualResOffset)
    {
        // Truncates toward zero. For example, 10 virtual units at scale 1.6875 give 16 pixels.
        return (int)(ScaleVirtualToScreenRes * _virtualResOffset);
    }
    public Vector2 ConvertToIntPixels(Vector2 _virtualResOffset)
    {
        return new Vector2((int)(ScaleVirtualToScreenRes * _virtualResOffset.x), (int)(ScaleVirtualToScreenRes * _virtualResOffset.y));
    }

    public float ConvertToSubPixels(float _virtualResOffset)
    {
        return (ScaleVirtualToScreenRes * _virtualResOffset);
    }
    public Vector2 ConvertToSubPixels(Vector2 _virtualResOffset)
    {
        return new Vector2((ScaleVirtualToScreenRes * _virtualResOffset.x), (ScaleVirtualToScreenRes * _virtualResOffset.y));
    }

    /// <summary>
    /// Reads mBlackBar1 and mBlackBar2, so it needs SetupBlackBars to have run first.
    /// </summary>
    public override string ToString()
    {
        return "ResManager " + Screen.width + "x" + Screen.height + ", AR=" + ScreenAspectRatio.ToString("f4") + "\nViewPort " + ViewPort.x + ";" + ViewPort.y + " / " + ViewPort.width + ";" + ViewPort.height + " AR=" + ViewPortAspectRatio.ToString("f4") + " BlackBars: " + ((mBlackBar1.enabled || mBlackBar2.enabled) ? "enabled" : "disabled");
    }
}
