/*
 * Captures the on-screen area of a RectTransform as an image. Capture starts a coroutine that
 * waits for the frame to finish rendering. It then copies that pixel rectangle from the screen
 * into a texture, saves it as a PNG in the persistent data folder, and passes the file path to an
 * optional callback.
 */
using System;
using System.Collections;
using System.IO;
using GF;
using UnityEngine;

namespace SolleVel
{
    public class RectTranCapture : SingletonMono<RectTranCapture>
    {
        public void Capture(RectTransform rectT, Action<string> callback = null)
        {
            StartCoroutine(TakeScreenShot(rectT, callback));
        }

        public IEnumerator TakeScreenShot(RectTransform rectT, Action<string> callback = null)
        {
            // ReadPixels reads the current render target, so waiting until end of frame makes the
            // finished frame available.
            yield return new WaitForEndOfFrame();

            Vector3[] corners = new Vector3[4];
            // Corners come bottom-left, top-left, top-right, bottom-right and are used directly as
            // screen pixels; x values 100.7 and 500.2 truncate to a width of 500 - 100 = 400.
            rectT.GetWorldCorners(corners);

            float posX = corners[0].x;
            float posY = corners[0].y;

            int width = (int)corners[3].x - (int)corners[0].x;
            int height = (int)corners[1].y - (int)corners[0].y;

            Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
            texture.ReadPixels(new Rect(posX, posY, width, height), 0, 0);
            texture.Apply();

            var bytes = texture.EncodeToPNG();
            Destroy(texture);
            // Because the file name is fixed, each capture overwrites the previous one.
            var path = Application.persistentDataPath + "/CollectionShare.png";
            File.WriteAllBytes(path, bytes);

            callback?.Invoke(path);
        }
    }
}
