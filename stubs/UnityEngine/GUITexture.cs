// Engine stand-in: a flat screen-space texture; nothing renders here.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color;
        public Rect pixelInset;
    }
}
