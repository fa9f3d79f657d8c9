// Engine stand-in: whether the on-screen keyboard turns with the device.
namespace UnityEngine
{
    public static class TouchScreenKeyboard
    {
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown = true;
    }
}
