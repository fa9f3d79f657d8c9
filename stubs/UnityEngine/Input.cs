// Engine stand-in: keys pressed and released by the host for the next frame, and the device's
// orientation.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static HashSet<KeyCode> sDown = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> sUp = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> sNextDown = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> sNextUp = new HashSet<KeyCode>();

        /// <summary>
        /// Stays LandscapeLeft unless the host sets it, whereas Unity reports the device's actual
        /// orientation.
        /// </summary>
        public static DeviceOrientation deviceOrientation { get; internal set; } = DeviceOrientation.LandscapeLeft;

        public static bool GetKeyDown(KeyCode _key)
        {
            return sDown.Contains(_key);
        }

        public static bool GetKeyUp(KeyCode _key)
        {
            return sUp.Contains(_key);
        }

        internal static void NextFrame()
        {
            HashSet<KeyCode> _down = sDown;
            HashSet<KeyCode> _up = sUp;
            sDown = sNextDown;
            sUp = sNextUp;
            _down.Clear();
            _up.Clear();
            sNextDown = _down;
            sNextUp = _up;
        }
    }
}
