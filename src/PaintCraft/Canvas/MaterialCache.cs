using System.Collections.Generic;
using UnityEngine;

namespace PaintCraft.Canvas
{
    /// <summary>
    /// One material per shader for the coloring page, dropped when the page closes.
    /// </summary>
    public static class MaterialCache
    {
        private static Dictionary<string, Material> cache = new Dictionary<string, Material>();

        public static Material GetMaterial(string shaderName)
        {
            Material material;
            if (!cache.TryGetValue(shaderName, out material) || material == null)
            {
                material = new Material(Shader.Find(shaderName));
                cache[shaderName] = material;
            }
            return material;
        }

        public static void CleanCache()
        {
            foreach (Material material in cache.Values)
            {
                Object.Destroy(material);
            }
            cache.Clear();
        }
    }
}
