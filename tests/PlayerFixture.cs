using System;
using System.Collections.Generic;
using System.IO;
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
