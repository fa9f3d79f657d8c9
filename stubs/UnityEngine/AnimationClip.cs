// Engine stand-in: an animation clip, known here by its length in seconds.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }
}
