using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh player for each test: its own data folder, the scenes registered, the log captured.</summary>
    public abstract class PlayerTest : IDisposable
    {
        protected readonly Player.Shell Shell;
        protected readonly List<string> Log = new List<string>();
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));

        protected PlayerTest()
        {
            Environment.SetEnvironmentVariable("UNITY_DATA_DIR", DataDir);
            PlayerPrefs.Reload();
            Engine.Reset();
            // As in a new process, the app's plain singletons (data managers, caches) are made again on first use.
            foreach (Type t in typeof(Singleton<>).Assembly.GetTypes())
                if (t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(Singleton<>))
                    b.GetField("inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            Player.Scenes.RegisterAll();
            Shell = new Player.Shell();
            Engine.Output = Log.Add;
        }

        /// <summary>Runs frames of virtual time.</summary>
        protected void Run(float seconds, float dt = 0.05f)
        {
            for (float t = 0; t < seconds; t += dt) Shell.Frame(dt);
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}

namespace Tests
{
    /// <summary>A player talking to its own server stand-in on a free loopback port; the server's printout is kept.</summary>
    public abstract class ServerTest : PlayerTest
    {
        static readonly System.IO.StringWriter ServerOut = new System.IO.StringWriter();
        protected readonly int Port;

        protected ServerTest()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            Port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            lock (ServerOut) ServerOut.GetStringBuilder().Clear();
            System.Console.SetOut(System.IO.TextWriter.Synchronized(ServerOut));
            new System.Threading.Thread(() => SolleVel.Server.Program.Main(new[] { Port.ToString() })) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("SOLLEVEL_SERVER", $"http://127.0.0.1:{Port}/tcs/");
            Until(() => ServerText.Contains("listening on http://127.0.0.1:" + Port));
        }

        protected static string ServerText { get { lock (ServerOut) return ServerOut.ToString(); } }

        /// <summary>The last value the server printed after the prefix (an issued picture or SMS code).</summary>
        protected static string LastPrinted(string prefix) =>
            System.Text.RegularExpressions.Regex.Matches(ServerText, System.Text.RegularExpressions.Regex.Escape(prefix) + @"(\S+)")
                .Select(m => m.Groups[1].Value).LastOrDefault();

        /// <summary>Logs a seeded user in on the Login page as a user does, and waits for the store's goods.</summary>
        protected void LogIn(string phone)
        {
            // A second login in one test waits for the new page's picture code and the new SMS code.
            int codes = ServerText.Split("] imgcode ").Length, sms = ServerText.Split($"] sms {phone} ").Length;
            Shell.Execute("scene Login");
            Until(() => ServerText.Split("] imgcode ").Length > codes);
            Shell.Execute("type PhoneInpt " + phone);
            Shell.Execute("type CheckCodeInpt " + LastPrinted("imgcode "));
            Shell.Execute("tap GetCodeBtn");
            Until(() => ServerText.Split($"] sms {phone} ").Length > sms);
            Shell.Execute("type CodeInpt " + LastPrinted($"sms {phone} "));
            Shell.Execute("tap ConfirmToggle");
            Shell.Execute("tap LoginBtn");
            Until(() => Shell.Screen().Contains("GoodsItemTemplate(Clone)/EnterBtn"));
        }

        /// <summary>Runs frames in real time until the condition holds (HTTP replies come back on the frame loop).</summary>
        protected void Until(Func<bool> done, double seconds = 30)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed.TotalSeconds > seconds) throw new TimeoutException("condition not met in time");
                System.Threading.Thread.Sleep(10);
                Shell.Frame(0.02f);
            }
        }

        /// <summary>The screen once it shows the text.</summary>
        protected string WaitFor(string text)
        {
            string screen = null;
            Until(() => (screen = Shell.Execute("screen")).Contains(text));
            return screen;
        }
    }
}
