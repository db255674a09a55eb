/*
 * Runs A* over any graph of BaseNode subclasses and stores G, H, Parent and State on the nodes
 * themselves. Open nodes sit in a list that is scanned in full for the lowest F, with ties going
 * to the lower H. seen and closed are new sets on each call, so values an earlier search left on a
 * node are overwritten when that node is touched again. The returned path follows Parent links
 * back from the target, or from the closest node reached when the target cannot be reached.
 */
using System.Collections.Generic;

namespace Answer.AStar
{
    public static class Pathfinding
    {
        /// <summary>
        /// A* from start to target. The path runs target first and leaves the start out; when the target
        /// is not reached it leads to the reached node closest to the target.
        /// </summary>
        public static SearchResult<T> TryFindPath<T>(T start, T target) where T : BaseNode<T>
        {
            //每次搜索都重新初始化碰到的节点，节点缓存会被多次搜索共用
            List<T> open = new List<T>();
            HashSet<T> seen = new HashSet<T>();
            HashSet<T> closed = new HashSet<T>();
            // The start gets G 0 and no parent, and Trace stops when it reaches the start.
            Touch(start, 0, start.GetDistance(target), null, seen);
            open.Add(start);
            T best = start;
            while (open.Count > 0)
            {
                T current = open[0];
                foreach (T node in open)
                {
                    if (node.F < current.F || (node.F == current.F && node.H < current.H))
                    {
                        current = node;
                    }
                }
                open.Remove(current);
                closed.Add(current);
                current.State = NodeState.Closed;
                // best is the closed node with the smallest H, and it ends the partial path if
                // open runs out.
                if (current.H < best.H)
                {
                    best = current;
                }
                if (current == target)
                {
                    return new SearchResult<T>(true, Trace(start, target));
                }
                foreach (T next in current.Neighbors)
                {
                    // Closed nodes are never reopened, and unwalkable neighbours never enter open.
                    if (!next.Walkable || closed.Contains(next))
                    {
                        continue;
                    }
                    // Cost through current; for example, current G 10 plus a step of 14 gives 24.
                    int g = current.G + current.GetDistance(next);
                    if (!seen.Contains(next))
                    {
                        Touch(next, g, next.GetDistance(target), current, seen);
                        open.Add(next);
                    }
                    else if (g < next.G)
                    {
                        // A cheaper route to a node already seen replaces its G and Parent; its H
                        // stays the same.
                        next.G = g;
                        next.Parent = current;
                    }
                }
            }
            return new SearchResult<T>(false, Trace(start, best));
        }

        private static void Touch<T>(T node, int g, int h, T parent, HashSet<T> seen) where T : BaseNode<T>
        {
            seen.Add(node);
            node.G = g;
            node.H = h;
            node.Parent = parent;
            node.State = NodeState.Open;
        }

        //从终点沿父节点回溯到起点，不含起点
        private static List<T> Trace<T>(T start, T end) where T : BaseNode<T>
        {
            List<T> path = new List<T>();
            // When end is start the loop runs zero times and the path is empty.
            for (T node = end; node != start; node = node.Parent)
            {
                node.State = NodeState.Path;
                path.Add(node);
            }
            return path;
        }
    }
}
