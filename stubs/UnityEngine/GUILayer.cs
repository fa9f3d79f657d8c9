// Engine stand-in: the camera's layer for GUITextures; nothing renders here.
namespace UnityEngine
{
    public class GUILayer : Behaviour
    {
    }
}
