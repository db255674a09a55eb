// Stand-in for the Unity build of ZXing.Net's BarcodeWriter, whose Write(string) returns Color32[] pixels for a
// Texture2D. The ZXing.Net package (which has no such non-generic writer) makes the real barcode matrix; this
// writer renders that matrix into Color32 pixels.
using ZXing.Common;
using ZXing.Rendering;
using UnityEngine;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Color32Renderer();
        }
    }

    /// <summary>
    /// Black for set modules, white for the rest, width*height pixels in the order Texture2D.SetPixels32 takes
    /// them: the bottom row first, so the code stands upright in the texture.
    /// </summary>
    internal class Color32Renderer : IBarcodeRenderer<Color32[]>
    {
        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var black = new Color32(0, 0, 0, 255);
            var white = new Color32(255, 255, 255, 255);
            int width = matrix.Width, height = matrix.Height;
            var pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
            {
                int row = (height - 1 - y) * width;
                for (int x = 0; x < width; x++)
                {
                    pixels[row + x] = matrix[x, y] ? black : white;
                }
            }
            return pixels;
        }
    }
}
