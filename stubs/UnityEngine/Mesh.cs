// Engine stand-in: mesh data kept in memory.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
        public Vector3[] normals;
        public Vector2[] uv;

        /// <summary>
        /// Reorders the data for a renderer's vertex cache; there is no renderer here.
        /// </summary>
        public void Optimize()
        {
        }
    }
}
