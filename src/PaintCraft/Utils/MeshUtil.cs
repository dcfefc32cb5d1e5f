using UnityEngine;

namespace PaintCraft.Utils
{
    public static class MeshUtil
    {
        /// <summary>
        /// A width by height quad centred on the origin, with the texture over all of it.
        /// </summary>
        public static Mesh CreatePlaneMesh(int width, int height)
        {
            float halfWidth = width / 2f;
            float halfHeight = height / 2f;
            Mesh mesh = new Mesh();
            mesh.vertices = new Vector3[]
            {
                new Vector3(-halfWidth, -halfHeight, 0), new Vector3(-halfWidth, halfHeight, 0),
                new Vector3(halfWidth, halfHeight, 0), new Vector3(halfWidth, -halfHeight, 0)
            };
            mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
            mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
            return mesh;
        }
    }
}
