// Engine stand-in: a sound, known here by its length in seconds; no sound plays here.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }
}
