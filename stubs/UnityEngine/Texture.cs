// Engine stand-in: the base of textures.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
