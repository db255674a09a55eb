// Stand-in for Unity's textures and sprites (Texture, Texture2D, TextureFormat, Sprite): a texture is a size and its
// pixels, kept as Unity keeps them (rows from the bottom up). LoadImage decodes PNG/JPG (StbImageSharp), EncodeToPNG
// encodes (StbImageWriteSharp). There is no renderer: ReadPixels of the screen gives white pixels.
using System;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color32[width * height];
        }

        // Replaces size and pixels with the decoded PNG or JPG; false (texture unchanged) when the bytes are no image.
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = img.Width;
            height = img.Height;
            pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int s = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color32(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24 && format != TextureFormat.RGB565;
            int n = alpha ? 4 : 3;
            var data = new byte[width * height * n];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 p = pixels[y * width + x];
                    int d = ((height - 1 - y) * width + x) * n;
                    data[d] = p.r; data[d + 1] = p.g; data[d + 2] = p.b;
                    if (alpha) data[d + 3] = p.a;
                }
            using var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(data, width, height,
                alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
            return ms.ToArray();
        }

        public Color32[] GetPixels32() => (Color32[])pixels.Clone();

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length < pixels.Length)
                throw new ArgumentException($"SetPixels32 called with invalid number of pixels in the array ({colors.Length} for {width}x{height})");
            Array.Copy(colors, pixels, pixels.Length);
        }

        // Copies a screen rectangle to (destX, destY); the stand-in draws nothing, so the screen is white.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int tx = destX + x, ty = destY + y;
                    if (tx >= 0 && ty >= 0 && tx < width && ty < height) pixels[ty * width + tx] = new Color32(255, 255, 255, 255);
                }
        }

        // Uploads the pixels to the graphics card in Unity; here the pixels are the texture, nothing is left to do.
        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        // The sprite shows its texture (the stand-in keeps no sub-rectangle or pivot: nothing is drawn).
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }
}
