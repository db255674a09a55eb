// Stand-in for the app's server (the host behind ZalreLin/GameProtoMsg's ".../tcs/<Method>"): a plain HTTP server
// on 127.0.0.1, not a rebuild of the real one. Requests "/tcs/<Method>?k=v" (GET, or POST with the values in the
// query and/or a form body) are answered by Store in the envelope {success, code, message, data}; "/files/<name>"
// serves the blank placeholder behind every url the replies hand out. One line per request goes to stdout.
// Port: first argument, else the SOLLEVEL_SERVER_PORT environment variable, else 5080. State file: the optional second
// argument; without one the users, copies and orders live only as long as the process.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Web;

namespace SolleVel.Server
{
    public static class Program
    {
        static readonly JsonSerializerOptions jsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static Store store;

        public static void Main(string[] args)
        {
            string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SOLLEVEL_SERVER_PORT");
            int port = string.IsNullOrEmpty(portText) ? 5080 : int.Parse(portText);
            string root = $"http://127.0.0.1:{port}/";
            string dataPath = Path.Combine(AppContext.BaseDirectory, "data.json");
            store = new Store(File.ReadAllText(dataPath), root + "files/", args.Length > 1 ? args[1] : null);
            var listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            Console.WriteLine($"[server] listening on {root}tcs/ (data {dataPath})");
            // One request at a time, so the state needs no locks.
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception e)
                {
                    // The listener may already have answered (e.g. 411 for a POST without a length).
                    Console.WriteLine("[server] error " + e.Message);
                }
                finally
                {
                    ctx.Response.Close();
                }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string path = req.Url.AbsolutePath.TrimStart('/');
            var query = HttpUtility.ParseQueryString(req.Url.Query);
            if (req.HasEntityBody)
            {
                using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                    query.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
            }
            string method = path.StartsWith("tcs/") ? path.Substring(4) : path;
            Console.WriteLine($"[server] {req.HttpMethod} {method} " + string.Join(" ", query.AllKeys.Where(k => k != null).Select(k => k + "=" + query[k])));

            if (path.StartsWith("files/"))
            {
                var file = store.GetFile(path.Substring(6));
                if (file == null)
                    Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("no such file"));
                else
                    Send(ctx, 200, file.Value.type, file.Value.bytes, path.EndsWith(".apk") ? 20 : path.EndsWith(".ab") ? 10 : 1);
                return;
            }
            if (method == "api/imgcode")
            {
                Send(ctx, 200, "image/png", store.ImgCode());
                return;
            }
            object reply;
            try
            {
                if (!path.StartsWith("tcs/"))
                    throw new Fail("404", "未知接口：" + path);
                reply = new { success = true, code = "1", message = "请求成功", data = store.Call(method, query) };
            }
            catch (Fail f)
            {
                Console.WriteLine($"[server] fail {f.Code} {f.Message}");
                reply = new { success = false, code = f.Code, message = f.Message, data = (object)null };
            }
            store.Save();
            Send(ctx, 200, "application/json; charset=utf-8", JsonSerializer.SerializeToUtf8Bytes(reply, jsonOut));
        }

        /// <summary>
        /// Writes the body in the given number of pieces, 0.1 s apart: an installation package comes over about two
        /// seconds, an AR asset bundle (the big file of an AR item) over one, as over a phone's network, so that the
        /// app's download progress can be seen.
        /// </summary>
        static void Send(HttpListenerContext ctx, int status, string type, byte[] body, int pieces = 1)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = body.Length;
            int step = Math.Max(1, (body.Length + pieces - 1) / pieces);
            for (int at = 0; at < body.Length; at += step)
            {
                if (at > 0)
                    System.Threading.Thread.Sleep(100);
                ctx.Response.OutputStream.Write(body, at, Math.Min(step, body.Length - at));
            }
        }
    }

    /// <summary>
    /// A failure reply: code and message go into the envelope.
    /// </summary>
    public class Fail : Exception
    {
        public readonly string Code;

        public Fail(string code, string message) : base(message)
        {
            Code = code;
        }
    }

    /// <summary>
    /// Writes RGB PNGs: blank placeholders and the picture code drawn in a 3x5 digit font.
    /// </summary>
    public static class Png
    {
        static readonly string[] font =
        {
            "111101101101111", "010110010010111", "111001111100111", "111001111001111", "101101111001001",
            "111100111001111", "111100111101111", "111001001001001", "111101111101111", "111101111001111",
        };

        public static byte[] Blank(int w, int h, int rgb) => Encode(w, h, (x, y) => rgb);

        /// <summary>
        /// Digits at scale 4 with a one-cell margin, dark on white: "1234" gives a 68x28 picture.
        /// </summary>
        public static byte[] Code(string digits)
        {
            const int s = 4;
            return Encode((digits.Length * 4 + 1) * s, 7 * s, (x, y) =>
            {
                int cx = x / s - 1, cy = y / s - 1;
                if (cx < 0 || cy < 0 || cy > 4 || cx % 4 == 3 || cx / 4 >= digits.Length)
                    return 0xFFFFFF;
                return font[digits[cx / 4] - '0'][cy * 3 + cx % 4] == '1' ? 0x202040 : 0xFFFFFF;
            });
        }

        static byte[] Encode(int w, int h, Func<int, int, int> rgb)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < h; y++)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < w; x++)
                    {
                        int c = rgb(x, y);
                        z.WriteByte((byte)(c >> 16));
                        z.WriteByte((byte)(c >> 8));
                        z.WriteByte((byte)c);
                    }
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, w);
            BigEndian(ihdr, 4, h);
            ihdr[8] = 8; // bit depth
            ihdr[9] = 2; // colour type RGB
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[data.Length + 12];
            BigEndian(buf, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, buf, 4);
            data.CopyTo(buf, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(buf, data.Length + 8, (int)~crc);
            s.Write(buf);
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }
}
