// Engine stand-in: a texture of pixels kept in memory.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private int mWidth;
        private Color[] mPixels;

        public Texture2D(int _width, int _height)
        {
            mWidth = _width;
            mPixels = new Color[_width * _height];
        }

        public void SetPixel(int _x, int _y, Color _color)
        {
            mPixels[_y * mWidth + _x] = _color;
        }

        public Color GetPixel(int _x, int _y)
        {
            return mPixels[_y * mWidth + _x];
        }

        /// <summary>
        /// Uploads the set pixels to the renderer; there is no renderer here, so the pixels stay as set.
        /// </summary>
        public void Apply()
        {
        }
    }
}
