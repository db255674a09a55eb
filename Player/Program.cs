// The player: Unity's part and no more. It registers the scenes, runs the frame loop in real time and reads typed
// commands from standard input between frames (see Shell), printing the screen as text after each.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var shell = new Shell();
            Scenes.RegisterAll();
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string l;
                while ((l = Console.ReadLine()) != null) lines.Add(l);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            string first = args.Length > 0 ? args[0] : "Launch";
            Console.WriteLine(shell.Execute("scene " + first));
            var clock = Stopwatch.StartNew();
            double last = 0;
            while (!shell.Quit)
            {
                if (lines.TryTake(out string line, 30))
                {
                    Console.WriteLine("> " + line);
                    Console.WriteLine(shell.Execute(line));
                    last = clock.Elapsed.TotalSeconds;
                    continue;
                }
                if (lines.IsCompleted) break;
                double now = clock.Elapsed.TotalSeconds;
                shell.Frame((float)(now - last));
                last = now;
            }
            return 0;
        }
    }
}
