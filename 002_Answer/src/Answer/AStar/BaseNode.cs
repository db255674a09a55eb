/*
 * Base types for a generic A* search. Each node knows whether it is walkable, its neighbours and
 * its distance to another node, and it carries the per-search G, H, Parent and State that
 * Pathfinding writes. SearchResult wraps the outcome.
 */
using System.Collections.Generic;

namespace Answer.AStar
{
    //节点在一次搜索中的状态
    public enum NodeState
    {
        None,
        Open,
        Closed,
        Path,
    }

    //搜索方向，值为GridMgr前几个方向的数量
    public enum SearchDir
    {
        Forward = 3,
        NoBackward = 5,
        All = 8,
    }

    //A*节点的基类
    public abstract class BaseNode<T> where T : BaseNode<T>
    {
        protected BaseNode(bool walkable)
        {
            Walkable = walkable;
        }

        public bool Walkable { get; }

        public NodeState State { get; set; }

        //起点到该节点的代价
        public int G { get; internal set; }

        //该节点到终点的估计代价
        public int H { get; internal set; }

        /// <summary>
        /// Pathfinding picks the lowest F and breaks ties by the lower H.
        /// </summary>
        public int F => G + H;

        public T Parent { get; internal set; }

        public abstract List<T> Neighbors { get; }

        public abstract int GetDistance(T other);
    }

    //搜索结果
    public class SearchResult<T>
    {
        public SearchResult(bool isFind, List<T> path)
        {
            IsFind = isFind;
            // A null path becomes an empty list, so Path is never null.
            Path = path ?? new List<T>();
        }

        public bool IsFind { get; }

        public List<T> Path { get; }
    }
}
