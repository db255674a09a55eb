// Stand-in for UnityEngine.Networking (UnityWebRequest, its download and upload handlers, UnityWebRequestTexture,
// UnityWebRequestAssetBundle) and UnityEngine.WWWForm: real HTTP through System.Net.Http, file:// urls read from
// disk. A request runs on a background task; it completes on the frame loop (Engine.Post), so `completed` callbacks
// and waiting coroutines go on on the main thread, as in Unity. Errors read as Unity's do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mimeType)> fields = new List<(string, byte[], string, string)>();
        bool containsFiles;
        readonly string boundary = "----UnityFormBoundary" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            containsFiles = true;
            fields.Add((fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
        }

        // Fields only: url-encoded; with binary data: multipart/form-data.
        internal string ContentType => containsFiles ? "multipart/form-data; boundary=" + boundary : "application/x-www-form-urlencoded";

        internal byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                void Write(string s) { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                if (!containsFiles)
                {
                    for (int i = 0; i < fields.Count; i++)
                        Write((i > 0 ? "&" : "") + Uri.EscapeDataString(fields[i].name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(fields[i].data)));
                    return ms.ToArray();
                }
                foreach (var f in fields)
                {
                    Write("--" + boundary + "\r\n");
                    if (f.fileName == null)
                        Write($"Content-Type: text/plain; charset=\"utf-8\"\r\nContent-Disposition: form-data; name=\"{f.name}\"\r\n\r\n");
                    else
                        Write($"Content-Type: {f.mimeType}\r\nContent-Disposition: form-data; name=\"{f.name}\"; filename=\"{f.fileName}\"\r\n\r\n");
                    ms.Write(f.data, 0, f.data.Length);
                    Write("\r\n");
                }
                Write("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Unity's enum also has DataProcessingError, which this stub lacks.
        /// </summary>
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        /// <summary>
        /// Only GET and POST are defined here; Unity also defines PUT, HEAD, CREATE and DELETE.
        /// </summary>
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        CancellationTokenSource cts;
        long received, total;

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public Result result { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }
        public ulong downloadedBytes => (ulong)Interlocked.Read(ref received);
        public float downloadProgress
        {
            get
            {
                if (isDone) return 1f;
                long t = Interlocked.Read(ref total);
                return t > 0 ? Mathf.Clamp01((float)Interlocked.Read(ref received) / t) : 0f;
            }
        }

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            byte[] body = formData?.data;
            UploadHandler up = body == null || body.Length == 0 ? null : new UploadHandlerRaw(body) { contentType = formData.ContentType };
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), up);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            Uri uri = new Uri(url);
            result = Result.InProgress;
            cts = new CancellationTokenSource();
            CancellationToken ct = cts.Token;
            Task.Run(async () =>
            {
                try { await Run(uri, op, ct); }
                finally
                {
                    downloadHandler?.Complete(result == Result.Success);
                    Engine.Post(() => { isDone = true; op.Finish(); });
                }
            });
            return op;
        }

        async Task Run(Uri uri, UnityWebRequestAsyncOperation op, CancellationToken ct)
        {
            try
            {
                if (uri.IsFile)
                {
                    byte[] bytes = await File.ReadAllBytesAsync(uri.LocalPath, ct);
                    Interlocked.Exchange(ref total, bytes.Length);
                    downloadHandler?.ReceiveData(bytes, bytes.Length);
                    Interlocked.Exchange(ref received, bytes.Length);
                    responseCode = 200;
                    result = Result.Success;
                    return;
                }
                using var msg = new HttpRequestMessage(new HttpMethod(method), uri);
                if (uploadHandler != null)
                {
                    msg.Content = new ByteArrayContent(uploadHandler.data);
                    if (uploadHandler.contentType != null) msg.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                using HttpResponseMessage resp = await client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead, ct);
                responseCode = (long)resp.StatusCode;
                Interlocked.Exchange(ref total, resp.Content.Headers.ContentLength ?? 0);
                using (Stream s = await resp.Content.ReadAsStreamAsync(ct))
                {
                    var buf = new byte[81920];
                    int n;
                    while ((n = await s.ReadAsync(buf, 0, buf.Length, ct)) > 0)
                    {
                        downloadHandler?.ReceiveData(buf, n);
                        Interlocked.Add(ref received, n);
                        op.progressValue = downloadProgress;
                    }
                }
                if (resp.IsSuccessStatusCode) result = Result.Success;
                else
                {
                    result = Result.ProtocolError;
                    error = $"HTTP/{resp.Version.Major}.{resp.Version.Minor} {(int)resp.StatusCode} {resp.ReasonPhrase}";
                }
            }
            catch (OperationCanceledException)
            {
                result = Result.ConnectionError;
                error = "Request aborted";
            }
            catch (HttpRequestException e) when (e.InnerException is SocketException se &&
                (se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.TryAgain || se.SocketErrorCode == SocketError.NoData))
            {
                result = Result.ConnectionError;
                error = "Cannot resolve destination host";
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is UnauthorizedAccessException)
            {
                result = Result.ConnectionError;
                error = "Cannot connect to destination host";
            }
        }

        // A request still running is aborted; the download handler is released with it.
        public void Dispose()
        {
            // The upload handler is left alone here, unlike Unity, which by default disposes both
            // handlers with the request.
            if (!isDone) cts?.Cancel();
            downloadHandler?.Dispose();
        }
    }

    public abstract class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public abstract class DownloadHandler : IDisposable
    {
        public bool isDone { get; private set; }
        public string text => Encoding.UTF8.GetString(GetData());
        protected virtual byte[] GetData() => throw new NotSupportedException("Raw data access is not supported");

        // Called on the request's background task with each block of the body, then once at the end.
        internal abstract void ReceiveData(byte[] buffer, int count);
        internal virtual void Complete(bool success) { isDone = true; }
        public virtual void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
        readonly MemoryStream body = new MemoryStream();
        internal override void ReceiveData(byte[] buffer, int count) { lock (body) body.Write(buffer, 0, count); }
        protected override byte[] GetData() { lock (body) return body.ToArray(); }
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;
        FileStream file;
        public DownloadHandlerFile(string path)
        {
            this.path = path;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        }
        internal override void ReceiveData(byte[] buffer, int count)
        {
            file ??= new FileStream(path, FileMode.Create, FileAccess.Write);
            file.Write(buffer, 0, count);
        }
        internal override void Complete(bool success)
        {
            file ??= new FileStream(path, FileMode.Create, FileAccess.Write);
            file.Dispose();
            base.Complete(success);
        }
        public override void Dispose() => file?.Dispose();
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        readonly MemoryStream body = new MemoryStream();
        bool success;
        Texture2D tex;

        // The body decoded as PNG/JPG once the request has succeeded; null otherwise.
        public Texture2D texture
        {
            get
            {
                if (tex != null || !isDone || !success) return tex;
                var t = new Texture2D(2, 2);
                lock (body) if (t.LoadImage(body.ToArray())) tex = t;
                return tex;
            }
        }
        public static Texture2D GetContent(UnityWebRequest www) => ((DownloadHandlerTexture)www.downloadHandler).texture;

        internal override void ReceiveData(byte[] buffer, int count) { lock (body) body.Write(buffer, 0, count); }
        internal override void Complete(bool success) { this.success = success; base.Complete(success); }
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly MemoryStream body = new MemoryStream();
        bool success;
        AssetBundle bundle;
        /// <summary>
        /// The url and crc are ignored, so no CRC check is ever made on the body, unlike Unity,
        /// which checks a non-zero crc.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { }

        // The bundle read from the body once the request has succeeded; null otherwise.
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && isDone && success) lock (body) bundle = AssetBundle.LoadFromMemory(body.ToArray());
                return bundle;
            }
        }
        public static AssetBundle GetContent(UnityWebRequest www) => ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle;

        internal override void ReceiveData(byte[] buffer, int count) { lock (body) body.Write(buffer, 0, count); }
        internal override void Complete(bool success) { this.success = success; base.Complete(success); }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) =>
            new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) =>
            new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAssetBundle(uri, 0), null);
    }
}
