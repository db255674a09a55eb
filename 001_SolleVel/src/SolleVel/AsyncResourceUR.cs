/*
 * Reads a path through UnityWebRequest and returns an AssetBundle, a Texture2D or text. Each
 * public reader builds the matching request and hands it to Read. Read disposes any earlier
 * request, polls every 20 ms until the request ends and reports success. The reader then takes the
 * content from the kept request, or returns null on failure.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

namespace SolleVel
{
    /// <summary>
    /// 异步读取本地文件（UnityWebRequest 读 PathUtil 给出的读取路径）
    /// 读取失败返回 null
    /// </summary>
    public class AsyncResourceUR : IDisposable
    {
        private UnityWebRequest mRequest;

        public async Task<AssetBundle> ReadAssetBundle(string path)
        {
            if (!await Read(UnityWebRequestAssetBundle.GetAssetBundle(path)))
            {
                return null;
            }
            // The content is taken from mRequest, so the request must still be alive here; a
            // Dispose or another read in between would release it.
            return DownloadHandlerAssetBundle.GetContent(mRequest);
        }

        public async Task<Texture2D> ReadTexture2D(string path)
        {
            if (!await Read(UnityWebRequestTexture.GetTexture(path)))
            {
                return null;
            }
            return DownloadHandlerTexture.GetContent(mRequest);
        }

        public async Task<string> ReadFileText(string path)
        {
            if (!await Read(UnityWebRequest.Get(path)))
            {
                return null;
            }
            return mRequest.downloadHandler.text;
        }

        /// <summary>
        /// 发出请求并等待结束，成功返回 true
        /// </summary>
        private async Task<bool> Read(UnityWebRequest request)
        {
            mRequest?.Dispose();
            mRequest = request;
            UnityWebRequestAsyncOperation operation = mRequest.SendWebRequest();
            while (!operation.isDone)
            {
                await Task.Delay(20);
            }
            // Only a non-empty error string counts as failure.
            if (!string.IsNullOrEmpty(mRequest.error))
            {
                Debug.LogWarning("读取失败 " + mRequest.url + " " + mRequest.error);
                return false;
            }
            return true;
        }

        public void Dispose()
        {
            mRequest?.Dispose();
            mRequest = null;
        }
    }
}
