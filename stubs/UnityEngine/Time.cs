// Engine stand-in: the frame's time, set by the host for each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
