// Engine stand-in: whether the on-screen keyboard turns with the device.
namespace UnityEngine
{
    public static class TouchScreenKeyboard
    {
        public static bool autorotateToLandscapeLeft;
        public static bool autorotateToLandscapeRight;
        public static bool autorotateToPortrait;
        public static bool autorotateToPortraitUpsideDown;
    }
}
