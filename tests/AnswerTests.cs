/*
 * Checks three scenes through what they log and the A* search on small hand-built grids. Scene
 * tests load a scene, trigger drawing with Engine.Draw and read the gizmo or GUI lines from Log.
 * Point parses a drawn position out of such a line. The grid tests build Cell nodes that share one
 * dictionary, so each cell finds its neighbours by key when asked. Each test then checks the path
 * TryFindPath returns.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Answer.AStar;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class AnswerTests : PlayerTest
    {
        static Vector3 Point(string line)
        {
            // Takes the first "(x, y, z)" group in the line. For "[gizmo sphere red] (0.5, 0, 12)"
            // this gives (0.5, 0, 12).
            var m = Regex.Match(line, @"\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
            // Invariant culture makes "0.5" parse the same whatever the machine's locale.
            float F(int i) => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
            return new Vector3(F(1), F(2), F(3));
        }

        [Fact]
        public void PathDemoFindsAPathAroundTheObstacles()
        {
            SceneManager.LoadScene("PathDemo");
            // The scene's first log line must be "True" followed by digits.
            Assert.Matches(@"^True\d+$", Log.First());
            // Clears the load output so that only the lines from the draw below are read.
            Log.Clear();
            Engine.Draw();
            List<Vector3> path = Log.Where(l => l.StartsWith("[gizmo sphere red]")).Select(Point).ToList();
            Assert.True(path.Count > 2);
            // The path must start within 0.5 of the origin and end within 0.5 of (0, 0, 12).
            Assert.True((path[0] - new Vector3(0, 0, 0)).magnitude < 0.5f && (path[^1] - new Vector3(0, 0, 12)).magnitude < 0.5f);
            // Every path point keeps more than 0.46 from both obstacles.
            foreach (var obstacle in new[] { new Vector3(0, 0, 4), new Vector3(0.3f, 0, 8) })
                Assert.All(path, p => Assert.True((p - obstacle).magnitude > 0.46f));
            // At least one point leaves the x = 0 line, so the route bends around the obstacles
            // instead of running straight.
            Assert.Contains(path, p => p.x != 0);
        }

        [Fact]
        public void PlanningTestDrawsTheRoutesAndTheShortestPathAlongThem()
        {
            SceneManager.LoadScene("PlanningTest");
            Engine.Draw();
            // Exactly four white lines are expected: the routes drawn by the scene.
            Assert.Equal(4, Log.Count(l => l.StartsWith("[gizmo line white]")));
            List<string> blue = Log.Where(l => l.StartsWith("[gizmo line blue]")).ToList();
            Assert.NotEmpty(blue);
            // The end point after "->" on the last blue line must be (6, 0, 9).
            Assert.Equal(new Vector3(6, 0, 9), Point(blue[^1].Split("->")[1]));
        }

        [Fact]
        public void NativeMediaOpenShowsTheButtonAndThePath()
        {
            Shell.Execute("scene NativeMediaOpen");
            Assert.Contains("[GUI button] Open Video File", Log);
            Assert.Contains("[GUI label] Currently Playing: AVProVideoSamples/BigBuckBunny_720p30.mp4", Log);
        }

        // A square grid for the A* rules: walls are unwalkable cells.
        class Cell : BaseNode<Cell>
        {
            public readonly int X, Y;
            public readonly Dictionary<(int, int), Cell> Grid;
            public Cell(int x, int y, bool walkable, Dictionary<(int, int), Cell> grid) : base(walkable) { X = x; Y = y; Grid = grid; }
            /// <summary>
            /// The four side neighbours, looked up by key. Coordinates outside the grid give null
            /// and are dropped. Walls are still returned here, so the test expects the search
            /// itself to skip unwalkable cells.
            /// </summary>
            public override List<Cell> Neighbors =>
                new[] { (1, 0), (-1, 0), (0, 1), (0, -1) }.Select(d => Grid.GetValueOrDefault((X + d.Item1, Y + d.Item2))).Where(c => c != null).ToList();
            /// <summary>
            /// Ten per step on each axis, so from (0, 1) to (2, 1) the distance is 20.
            /// </summary>
            public override int GetDistance(Cell o) => 10 * (System.Math.Abs(o.X - X) + System.Math.Abs(o.Y - Y));
        }

        /// <summary>
        /// Row index is y and character index is x. A '#' makes a wall. Each cell holds the
        /// dictionary while it is still being filled, which works because neighbours are looked up
        /// only when asked for.
        /// </summary>
        static Dictionary<(int, int), Cell> Grid(params string[] rows)
        {
            var g = new Dictionary<(int, int), Cell>();
            for (int y = 0; y < rows.Length; y++)
                for (int x = 0; x < rows[y].Length; x++) g[(x, y)] = new Cell(x, y, rows[y][x] != '#', g);
            return g;
        }

        [Fact]
        public void AStarGoesAroundUnwalkableNodesAndReportsAnUnreachableTarget()
        {
            // A 3×3 grid with a wall in the centre. A route from (0, 1) to (2, 1) must go around
            // it, for example through (0, 0), (1, 0), (2, 0) and (2, 1). That is four cells
            // without the start, and the target comes first.
            var g = Grid("...", ".#.", "...");
            SearchResult<Cell> found = Pathfinding.TryFindPath(g[(0, 1)], g[(2, 1)]);
            Assert.True(found.IsFind);
            Assert.Equal(4, found.Path.Count);
            Assert.Same(g[(2, 1)], found.Path[0]);
            Assert.DoesNotContain(g[(1, 1)], found.Path);
            Assert.DoesNotContain(g[(0, 1)], found.Path);
            Assert.All(found.Path, c => Assert.Equal(NodeState.Path, c.State));

            // Column x = 2 is a wall in both rows, so (3, 0) cannot be reached. A non-null path is
            // still expected, and it must begin at (1, 0).
            var walled = Grid("..#.", "..#.");
            SearchResult<Cell> lost = Pathfinding.TryFindPath(walled[(0, 0)], walled[(3, 0)]);
            Assert.False(lost.IsFind);
            Assert.NotNull(lost.Path);
            Assert.Same(walled[(1, 0)], lost.Path[0]);
        }
    }
}
