// Engine stand-in: a camera's settings; nothing renders here.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
    }
}
