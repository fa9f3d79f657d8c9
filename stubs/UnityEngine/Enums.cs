// Engine stand-in: the engine's enums that the game uses.
namespace UnityEngine
{
    /// <summary>
    /// Six keys only, numbered from 0, unlike Unity's KeyCode values.
    /// </summary>
    public enum KeyCode
    {
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6
    }

    public enum DeviceOrientation
    {
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight
    }

    public enum ScreenOrientation
    {
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public enum SystemLanguage
    {
        English,
        German,
        Unknown
    }

    public enum CameraClearFlags
    {
        Depth
    }
}
