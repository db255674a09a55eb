using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Answer.Demo;
using Answer.PathPlanning;
using RenderHeads.Media.AVProVideo;
using RenderHeads.Media.AVProVideo.Demos;

namespace Player
{
    /// <summary>The scenes: each a short list of root objects and components, filled by Wiring.</summary>
    public static partial class Scenes
    {
        public static void RegisterAll()
        {
            SceneManager.Register("PathDemo", PathDemoScene);
            SceneManager.Register("PlanningTest", PlanningTestScene);
            SceneManager.Register("NativeMediaOpen", NativeMediaOpenScene);
            RegisterApp();
            RegisterExamples();
        }

        // The app's scenes (Scenes.App.cs) and the app's scripts that start on their own (Scenes.Examples.cs).
        static partial void RegisterApp();
        static partial void RegisterExamples();

        static Transform Place(Transform parent, string name, float x, float z)
        {
            Transform t = Wiring.Child(parent, name).transform;
            t.position = new Vector3(x, 0, z);
            return t;
        }

        // Start and target 12 m apart on z, two round obstacles on the straight line between them.
        static void PathDemoScene()
        {
            GameObject root = Wiring.Root("PathDemo");
            var demo = root.AddComponent<PathDemo>();
            demo.start = Place(root.transform, "start", 0, 0);
            demo.target = Place(root.transform, "target", 0, 12);
            demo.obstacle = Wiring.Child(root.transform, "obstacle").transform;
            Place(demo.obstacle, "obstacle0", 0, 4);
            Place(demo.obstacle, "obstacle1", 0.3f, 8);
            Wiring.Fill(root);
        }

        // Two drawn routes; the target lies beside the second, the start beside the first.
        static void PlanningTestScene()
        {
            GameObject root = Wiring.Root("PlanningTest");
            var test = root.AddComponent<PlanningTest>();
            test.start = Place(root.transform, "start", -1, 0);
            test.target = Place(root.transform, "target", 6, 9);
            Transform a = Wiring.Child(root.transform, "route0").transform, b = Wiring.Child(root.transform, "route1").transform;
            Place(a, "p0", 0, 0); Place(a, "p1", 0, 5); Place(a, "p2", 5, 5);
            Place(b, "p0", 5, 5); Place(b, "p1", 5, 10); Place(b, "p2", 10, 10);
            test.pathGroups = new[] { a, b };
            Wiring.Fill(root);
        }

        static void NativeMediaOpenScene()
        {
            GameObject root = Wiring.Root("NativeMediaOpen", typeof(NativeMediaOpen));
            Wiring.Fill(root);
            root.GetComponent<NativeMediaOpen>().player.m_VideoPath = "AVProVideoSamples/BigBuckBunny_720p30.mp4";
        }
    }
}
