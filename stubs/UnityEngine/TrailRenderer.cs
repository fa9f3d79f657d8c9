// Engine stand-in: a trail behind a moving object; nothing renders here.
namespace UnityEngine
{
    public class TrailRenderer : Behaviour
    {
    }
}
