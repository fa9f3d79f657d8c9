// Engine stand-in: a bundle of streamed assets; none are streamed here.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
    }
}
