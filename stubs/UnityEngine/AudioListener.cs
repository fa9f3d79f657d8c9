// Engine stand-in: the ears of the scene; no sound plays here.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
