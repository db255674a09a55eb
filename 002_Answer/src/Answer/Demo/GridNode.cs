/*
 * A grid cell node for the A* search. It carries its grid index, its position, the blocker and
 * offset found by GridMgr, and an octile step cost between indices. Neighbors are fetched once
 * from GridMgr.Instance and then cached on the node.
 */
using System.Collections.Generic;

using UnityEngine;

using Answer.AStar;
using Answer.Base;

namespace Answer.Demo
{
    public class GridNode : BaseNode<GridNode>
    {
        //地格中的索引坐标
        public Vector2Int Id { get; }
        //节点的真实坐标
        public Vector2 Pos { get; set; }
        //非空时对应的障碍物
        public GridBlock Blocker { get; set; }
        //节点的安全偏移量
        public SignedVector SignedOffset { get; set;}
        //是否是起点和终点所在的主线上的节点
        public bool IsMain { get; set; }

        public GridNode(Vector2Int id, bool walkable) : base(walkable)
        {
            Id = id;
        }

        public override List<GridNode> Neighbors
        {
            get
            {
                if (_neighbors == null)
                {
                    // The list is built on first access from the singleton's current grid, so the
                    // node must belong to the search that GridMgr is currently running.
                    _neighbors = GridMgr.Instance.GetNeighbors(this);
                }
                return _neighbors;
            }
        }

        private List<GridNode> _neighbors;

        public override int GetDistance(GridNode other)
        {
            //计算其它节点相比当前节点的偏移
            Vector2Int delta = other.Id - Id;
            int dx = Mathf.Abs(delta.x);
            int dy = Mathf.Abs(delta.y);
            //斜向步数和直线步数
            int min = Mathf.Min(dx, dy);
            // For example, an index difference of (3,5) is 3 diagonal steps plus 2 straight ones:
            // 3*14 + 2*10 = 62.
            int dist = Mathf.Max(dx, dy) - min;
            //斜向按14、直线按10计算，避免开平方的计算
            return min * 14 + dist * 10;
        }
    }
}
