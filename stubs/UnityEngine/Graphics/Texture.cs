// Stand-in for the Unity engine, written for this project: textures as real RGBA32 pixel buffers
// (row 0 at the bottom, as in Unity), PNG/JPG decoding and PNG encoding through the Stb packages,
// RenderTexture as a pixel buffer, and Sprite.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5,
        RGBA32 = 4
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public class Texture : Object
    {
        internal int texWidth;
        internal int texHeight;
        internal Color32[] pixels;

        public int width
        {
            get { return texWidth; }
        }

        public int height
        {
            get { return texHeight; }
        }

        public FilterMode filterMode { get; set; }

        internal void Allocate(int w, int h)
        {
            texWidth = w;
            texHeight = h;
            pixels = new Color32[w * h];
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Allocate(width, height);
            filterMode = FilterMode.Bilinear;
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != pixels.Length)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            Array.Copy(colors, pixels, pixels.Length);
        }

        // Outside the texture the edge pixel is read (clamped).
        public Color GetPixel(int x, int y)
        {
            x = Math.Clamp(x, 0, texWidth - 1);
            y = Math.Clamp(y, 0, texHeight - 1);
            return pixels[y * texWidth + x];
        }

        // Uploads to the graphics card in Unity; the pixels here are the texture already.
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        // Decodes a PNG or JPG and takes its size; false when the bytes are no picture.
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (image == null || image.Data == null)
            {
                return false;
            }
            Allocate(image.Width, image.Height);
            // The file's first row is the top of the picture; here row 0 is the bottom.
            for (int y = 0; y < image.Height; y++)
            {
                int source = (image.Height - 1 - y) * image.Width * 4;
                int target = y * image.Width;
                for (int x = 0; x < image.Width; x++, source += 4)
                {
                    pixels[target + x] = new Color32(image.Data[source], image.Data[source + 1], image.Data[source + 2], image.Data[source + 3]);
                }
            }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var data = new byte[texWidth * texHeight * 4];
            for (int y = 0; y < texHeight; y++)
            {
                int source = (texHeight - 1 - y) * texWidth;
                int target = y * texWidth * 4;
                for (int x = 0; x < texWidth; x++, target += 4)
                {
                    Color32 c = pixels[source + x];
                    data[target] = c.r;
                    data[target + 1] = c.g;
                    data[target + 2] = c.b;
                    data[target + 3] = c.a;
                }
            }
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(data, texWidth, texHeight, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            Allocate(width, height);
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth)
        {
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        // Nothing is drawn, so only the texture is kept.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null)
            {
                throw new ArgumentNullException("texture");
            }
            return new Sprite { texture = texture, name = texture.name };
        }
    }
}
