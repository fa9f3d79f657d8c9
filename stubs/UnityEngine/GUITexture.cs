// Engine stand-in: a flat screen-space texture; nothing renders here.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }
}
