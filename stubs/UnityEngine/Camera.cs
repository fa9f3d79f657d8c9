// Engine stand-in: a camera's settings; nothing renders here.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask;
        public CameraClearFlags clearFlags;
        public bool orthographic;
        public float orthographicSize;
        public float depth;
        public float nearClipPlane;
        public float farClipPlane;
    }
}
