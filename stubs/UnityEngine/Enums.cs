// Engine stand-in: the engine's enums that the game uses.
namespace UnityEngine
{
    public enum KeyCode
    {
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54
    }

    public enum DeviceOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4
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
        Skybox,
        Depth
    }
}
