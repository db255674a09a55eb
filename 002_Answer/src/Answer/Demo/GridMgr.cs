/*
 * Finds an obstacle-avoiding path between two 3D points on the flat x-z plane. FindPath lays a
 * grid along the start-to-end line and splits its rows into intervals that obstacles can reach.
 * Within each interval, A* runs between the center-column nodes at its ends; nodes are created
 * lazily by GetNode, and CheckWalkable judges them against the blocks held in _tempBlocks.
 * SimplifyPath thins the joined path, GetSearchResult bends it into arcs around blockers, and
 * heights are interpolated back into 3D. The Show methods draw whatever the last FindPath left
 * behind.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Answer.AStar;
using Answer.Base;

namespace Answer.Demo
{
    /// <summary>
    /// GridNode.Neighbors calls back into Instance, so every search has to run on this shared
    /// instance.
    /// </summary>
    public class GridMgr
    {
        /// <summary>
        /// This is an instance field, used only to derive the cell diagonal.
        /// </summary>
        public readonly float Sqrt2 = Mathf.Sqrt(2);

        private static GridMgr _instance;
        public static GridMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GridMgr();
                }

                return _instance;
            }
        }

        //起点和终点的高度
        private float _height0;
        /// <summary>
        /// Heights of the start and the end. Every output point interpolates between them, while
        /// the gizmos draw at the start height.
        /// </summary>
        private float _height1;

        //四边形生成区域的起点
        private Vector2 _origin;
        //四边形生成区域的终点
        private Vector2 _endpoint;
        //四边形生成区域的方向和法线
        private Vector2 _dir;
        /// <summary>
        /// _dir is the unit vector from start to end, and _nor is _dir rotated 90 degrees
        /// counterclockwise in the (x, z) plane. Grid rows step along _dir and columns step along
        /// _nor.
        /// </summary>
        private Vector2 _nor;

        //四边形生成区域的深度
        private int _depth;
        //四边形生成区域的宽度
        private int _breadth;
        //四边形生成区域的单位
        private float _unit;
        /// <summary>
        /// This reciprocal of the cell size turns world distances into row or column counts.
        /// </summary>
        private float _unitInverse;
        //四边形生成区域的距离
        private float _dist;
        //对角线长度的平方
        private float _2unitSqr;
        //对角线长度
        private float _unitDiagonal;

        //最小安全距离的一半和三分之一
        private float _safeDist_2;
        private float _safeDist_3;
        /// <summary>
        /// _safeDist is rebuilt from three thirds and equals SafeDistance up to float rounding. It
        /// is the gap below which two obstacles count as neighbors.
        /// </summary>
        private float _safeDist;

        //只是为中间过程存储而添加的变量，没有特殊含义
        private List<GridBlock> _tempBlocks;
        /// <summary>
        /// _tempBlocks points at the blocks of the interval being searched and is what
        /// CheckWalkable tests against. _path holds the joined and then simplified nodes, and
        /// _v2List and _v3List hold the last output, with ShowPath reading _v2List. _result turns
        /// false once any interval fails.
        /// </summary>
        private List<GridNode> _path;
        private List<Vector2> _v2List;
        private List<Vector3> _v3List;
        private bool _result;

        #region 设置

        //搜索的方向模式
        public SearchDir SearchDir { get; set; } = SearchDir.NoBackward;
        //最小安全距离
        public float SafeDistance { get; set; } = 0.6f;
        //障碍物的尺寸（直径）
        public float ObstacleSize { get; set; } = 0.92f;
        //生成区域的偏移
        public float Drift { get; set; } = 3.0f;

        //使用弧线替代部分离散的折线段
        public bool UseArc { get; set; } = true;

        #endregion

        #region 障碍物

        //扁平空间内的障碍物集合
        private readonly List<GridBlock> _allBlocks = new List<GridBlock>();

        /// <summary>
        /// This appends to the list; obstacles already present are kept.
        /// </summary>
        public void SetObstacleList(List<Transform> obstacleList)
        {
            for (int i = 0, imax = obstacleList.Count; i < imax; ++i)
            {
                AddObstacle(obstacleList[i]);
            }
        }

        public void ClearObstacleList()
        {
            _allBlocks.Clear();
        }

        public void AddObstacle(Transform obstacle)
        {
            // Each obstacle is wrapped with ObstacleSize as it stands at the time of adding.
            _allBlocks.Add(new GridBlock(obstacle, ObstacleSize));
        }

        public void RemoveObstacle(Transform obstacle)
        {
            // Only the first block wrapping this Transform is removed.
            int index = _allBlocks.FindIndex(a => a.Obstacle == obstacle);
            if (index > -1)
            {
                _allBlocks.RemoveAt(index);
            }
        }

        #endregion

        #region 主流程

        //寻找一条路径
        public SearchResult<Vector3> FindPath(Vector3 start, Vector3 end)
        {
            //起点/终点的高度
            _height0 = start.y;
            _height1 = end.y;
            //坐标平移到x0z平面，方便计算
            _origin = MathUtility.Vec3ToVec2(start);
            // The y component is dropped because the search runs in x-z. Heights come back only
            // through interpolation in GetSearchResult.
            _endpoint = MathUtility.Vec3ToVec2(end);

            //初始化缓存
            InitCache();
            //初始化地格数据
            InitGridData();
            //起点和终点过近时直接返回
            if (_depth == 0)
            {
                //起点和终点在安全距离内
                return new SearchResult<Vector3>(true, new List<Vector3>() { start, end });
            }
            //更新关键节点索引
            InitIntervals();
            //使用A*算法搜索最短路径
            TryFindPath();
            //求出最后检索结果
            return GetSearchResult();
        }

        //所有已知点的缓存
        private readonly Dictionary<Vector2Int, GridNode> _nodeDic = new Dictionary<Vector2Int, GridNode>();

        /// <summary>
        /// Nodes and intervals from the previous search are discarded, so the lazily built grid
        /// reflects the new start, end and obstacles.
        /// </summary>
        private void InitCache()
        {
            _intervalList.Clear();
            _nodeDic.Clear();
            _path = null;
        }

        //初始化地格数据
        private void InitGridData()
        {
            //跨度（长和宽）和方向（计算地格继承障碍物的朝向）
            Vector2 span = _endpoint - _origin;
            // Worked example: with start and end 6 apart and SafeDistance 0.6, depth is
            // round(2*6/0.6)=20 rows, unit is 0.3, breadth is round(3/0.3)=10 columns on each
            // side, and the diagonal is 0.424. When the points are under 0.15 apart, depth rounds
            // to 0 and FindPath returns the straight pair before any grid value is used.
            _dist = span.magnitude;
            _dir = span.normalized;
            _nor = new Vector2(-_dir.y, _dir.x);
            //地格深度
            _depth = Mathf.RoundToInt(2 * _dist / SafeDistance);
            //地格尺寸
            _unit = _dist / _depth;
            _unitInverse = 1 / _unit;
            //地格宽度
            _breadth = Mathf.RoundToInt(Drift * _unitInverse);
            //对角线长度的平方
            _2unitSqr = _unit * _unit * 2;
            //对角线长度
            _unitDiagonal = _unit * Sqrt2;
            //1/2和1/3的安全距离
            _safeDist_2 = SafeDistance / 2;
            // These are the thresholds used by CheckWalkable: a gap under a third of SafeDistance
            // blocks a node, and a gap under half pushes it away.
            _safeDist_3 = SafeDistance / 3;
            _safeDist = _safeDist_3 * 3;
        }

        //地格深度方向上的关键节点，表示当前障碍物会对那些地格产生影响，之间是没有影响的部分，可以提高后续的检索效率
        private readonly List<Interval> _intervalList = new List<Interval>();

        /// <summary>
        /// A span of grid rows from Min to Max, both inclusive, together with the obstacles that
        /// can reach it. An interval with no blocks is searched as open ground, because
        /// CheckWalkable then accepts every in-grid node.
        /// </summary>
        internal class Interval
        {
            public int Min { get; set; }
            public int Max { get; set; }
            public List<GridBlock> Blocks { get; private set; }

            public Interval(int min, int max, GridBlock block = null)
            {
                Min = min;
                Max = max;
                Blocks = new List<GridBlock>();
                if (block != null)
                {
                    Blocks.Add(block);
                }
            }
        }

        //计算障碍物影响的深度区间
        private void InitIntervals()
        {
            //近视安全表示障碍物真实表面，提高障碍物会对该值有ObstacleSize大小的影响，而暗示无障碍安全的区域可以延伸ObstacleSize*0.5的长度
            float implicitSafeDist = (SafeDistance + ObstacleSize) * 0.5f;
            //障碍物数量
            int blockCount = _allBlocks.Count;
            //每一个障碍物
            for (int b0 = 0; b0 < blockCount; ++b0)
            {
                // Neighbor lists are rebuilt on every search, so moved obstacles get fresh
                // pairings. Two blocks pair when the gap reported by GetDistance is under
                // SafeDistance, and each pair is recorded on both sides.
                GridBlock block0 = _allBlocks[b0];
                //清空缓存的邻域列表
                block0.Neighbors.Clear();
                //更新相邻障碍物，便于之后的优化和计算
                for (int b1 = b0 + 1; b1 < blockCount; ++b1)
                {
                    GridBlock block1 = _allBlocks[b1];
                    if (block0.Value.GetDistance(block1.Value).Distance < _safeDist)
                    {
                        block0.Neighbors.Add(block1);
                        block1.Neighbors.Add(block0);
                    }
                }
            }
            // This pass places each block in the grid's frame and turns its position along the
            // line into a range of rows.
            for (int b0 = 0; b0 < blockCount; ++b0)
            {
                GridBlock block0 = _allBlocks[b0];
                //该障碍物
                for (int b2 = b0 + 1; b2 < blockCount; ++b2)
                {
                    GridBlock block1 = _allBlocks[b2];
                    if (block0.Value.GetDistance(block1.Value).Distance < _safeDist)
                    {
                        block0.Neighbors.Add(block1);
                        block1.Neighbors.Add(block0);
                    }
                }
                //构建坐标系，实现障碍物的局部表达
                block0.SetReferenceFrame(_origin, _dir, _nor);
                //障碍物范围与地格范围的重合部分
                if (Mathf.Abs(block0.RelativeX) > Drift + implicitSafeDist)
                {
                    // Blocks farther sideways than Drift plus the reach cannot touch any column
                    // and are ignored. With defaults the reach is (0.6+0.92)/2 = 0.76, so the
                    // limit is 3.76.
                    continue;
                }
                // With RelativeY 2.0, reach 0.76 and unitInverse 3.33, min is floor(4.13)=4 and
                // max is ceil(9.2)=10. Indices are not clamped here and may fall below 0 or above
                // depth.
                int min = Mathf.FloorToInt((block0.RelativeY - implicitSafeDist) * _unitInverse);
                int max = Mathf.CeilToInt((block0.RelativeY + implicitSafeDist) * _unitInverse);
                // Only ranges that overlap rows 0..depth are kept.
                if (max >= 0 && min <= _depth)
                {
                    _intervalList.Add(new Interval(min, max, block0));
                }
            }

            int count = _intervalList.Count;
            //无障碍物
            if (count == 0)
            {
                // With no reachable obstacle, the whole line becomes one open interval from row 0
                // to depth.
                _intervalList.Add(new Interval(0, _depth));
                return;
            }
            //按初始索引大小排序
            _intervalList.Sort((a, b) => a.Min.CompareTo(b.Min));
            //合并相邻的区间
            Interval last = _intervalList[0];
            for (int i = 1; i < count; ++i)
            {
                Interval curr = _intervalList[i];
                // After sorting by Min, an interval stays separate only when its Min exceeds the
                // previous Max by at least twice the reach. With reach 0.76, [4,10] and [11,15]
                // merge into [4,15], since 11-10=1 is below 1.52.
                if (curr.Min - last.Max >= implicitSafeDist * 2)
                {
                    last = curr;
                    continue;
                }
                // A merge takes the later interval's Max and its blocks, then removes it. Stepping
                // i and count back makes the next entry be read from the same index.
                last.Max = curr.Max;
                last.Blocks.AddRange(curr.Blocks);
                _intervalList.RemoveAt(i);
                --count;
                --i;
            }
            //补齐首尾的区间
            last = _intervalList[count - 1];
            // A short tail is folded into the last interval; otherwise a blockless interval covers
            // the remaining rows up to depth. The head is treated the same way from row 0.
            if (_depth - last.Max < implicitSafeDist * 2)
            {
                last.Max = _depth;
            }
            else
            {
                _intervalList.Add(new Interval(last.Max + 1, _depth));
            }
            Interval first = _intervalList[0];
            if (first.Min < implicitSafeDist * 2)
            {
                first.Min = 0;
            }
            else
            {
                _intervalList.Insert(0, new Interval(0, first.Min - 1));
            }
        }

        //尝试在起点到终点之间搜索一条路径
        private void TryFindPath()
        {
            //设置成一开始寻径成功的，中间迭代如果失败会设置为FALSE
            _result = true;
            // _path collects each interval's segment in row order. Rows lying between separate
            // intervals get no search, so the path runs straight from one interval's end node to
            // the next interval's start node.
            _path = new List<GridNode>();
            //计算每个区域的寻径
            for (int i = 0, cnt = _intervalList.Count; i < cnt; i++)
            {
                Interval interval = _intervalList[i];
                // CheckWalkable reads _tempBlocks, so this must be set before the search creates
                // the interval's nodes. Nodes already cached from an earlier interval keep the
                // walkability computed back then.
                _tempBlocks = interval.Blocks;
                GridNode node0 = GetNode(new Vector2Int(0, interval.Min));
                GridNode node1 = GetNode(new Vector2Int(0, interval.Max));
                // IsMain lets SimplifyPath always keep these center-column ends and drop their
                // blocker.
                node0.IsMain = true;
                node1.IsMain = true;
                SearchResult<GridNode> result = Pathfinding.TryFindPath(node0, node1);
                List<GridNode> path = result.Path;
                // Appending node0 and then reversing puts node0 first, so the segments join in
                // travel order.
                path.Add(node0);
                path.Reverse();
                _path.AddRange(path);
                //发生错误，中断搜索
                if (!result.IsFind)
                {
                    // A failed interval still contributes its partial segment. The remaining
                    // intervals are then skipped and the result is reported as not found.
                    _result = false;
                    break;
                }
            }
            //简化寻径结果
            _path = SimplifyPath(_path);
        }

        //简化寻径结果
        private static List<GridNode> SimplifyPath(List<GridNode> partPath)
        {
            // With fewer than two nodes there is nothing to thin.
            int count = partPath.Count;
            if (count < 2)
            {
                return partPath;
            }

            //前一个节点
            GridNode prev = partPath[0];
            //当前节点
            GridNode curr = partPath[1];
            //路经节点
            List<GridNode> result = new List<GridNode> { prev };
            //击中过障碍物的标记，绕行之后可以直走的地方先不这么走，是为了让绕行轨迹保持一定长度
            bool hit = false;

            //从第三个开始逐个检查
            for (int i = 0; i < count - 2; ++i)
            {
                // Each middle node is judged by the step into it and the step out of it, while the
                // first and last nodes are always kept. newline is true when the two steps are
                // parallel, meaning their cross product is zero: (0,1) then (0,1) gives 0==0,
                // while (0,1) then (1,1) gives 0 versus 1.
                GridNode next = partPath[i + 2];
                //当前绕行方向
                Vector2Int d0 = curr.Id - prev.Id;
                //下一个绕行方向
                Vector2Int d1 = next.Id - curr.Id;
                //绕行方向的变化过程有没有换行（起点先不考虑是否换行）
                bool newline = d0.x * d1.y == d1.x * d0.y;

                //处理第3个及以后的节点
                if (curr.IsMain)
                {
                    //起点或终点线上的点，保留
                    curr.Blocker = null;
                    // Clearing Blocker makes GetSearchResult emit this node as a plain point
                    // instead of part of an arc.
                    result.Add(curr);
                }
                else if (curr.SignedOffset.Distance < 0)
                {
                    //该点被障碍物包围，没有反弹空间，直到找到非包围的节点才跳出包围
                    if (newline && hit)
                    {
                        //多点共线
                        curr.Blocker = null;
                        // A negative Distance marks a node pulled toward its blocker. In a
                        // straight run following another straight step, the node is dropped, and
                        // its blocker is cleared on the cached node, which the next iteration
                        // reads back as prev.
                        curr.SignedOffset = default;
                    }
                    else
                    {
                        result.Add(curr);
                    }
                }
                //否则该点是为了不碰上障碍物而偏移的节点，但会造成偏差
                else if (curr.SignedOffset.Distance > 0)
                {
                    //实际修正坐标
                    curr.Pos += curr.SignedOffset.Value;
                    result.Add(curr);
                }
                //多点共线且不会碰上障碍物，直接跳过（起点和终点都是共线了，但起点和终点有固定性，不可能跳过）
                else if (!newline || prev.Blocker != null || next.Blocker != null)
                {
                    // A zero-offset node survives if the path bends there or if it borders a
                    // blocked node. Only straight runs between unblocked nodes are dropped.
                    result.Add(curr);
                }
                //更新记录
                prev = curr;
                curr = next;
                // hit tells the next node whether this step pair was straight. prev advances even
                // when curr was dropped.
                hit = newline;
            }

            //添加终点
            curr = partPath[count - 1];
            // The loop only handles middle nodes, so the last node is added here unconditionally.
            result.Add(curr);

            return result;
        }

        //求出最终的搜索结果
        private SearchResult<Vector3> GetSearchResult()
        {
            //2D坐标序列
            _v2List = new List<Vector2>();
            //当前弧线的圆点
            Vector2 center = new Vector2();
            //当前弧线的终点
            Vector2 endArc = new Vector2();
            //上一个节点相对圆心的偏移
            Vector2 last = new Vector2();
            //当前弧线的起点角度
            float startAngle = 0;
            //当前弧线的终点的总角度
            float totalAngle = 0;
            //当前弧线的半径
            float radius = 0;
            //当前节点
            GridNode item = null;
            // Consecutive nodes that share a Blocker are gathered into one arc around that
            // blocker's center. center, startAngle and radius come from the run's first node,
            // totalAngle sums the signed turns between successive nodes, and endArc is the run's
            // latest node. lastBlock is the blocker of the open run, or null when there is none.
            GridBlock lastBlock = null;
            //添加当前弧线上的点
            void AddPoints()
            {
                // AddPoints flushes and clears the open run. At that moment, item is the node that
                // ended the run, or the last node once the loop is over.
                if (lastBlock != null)
                {
                    // A run turning under 5 degrees is too short for an arc and emits only its
                    // last node.
                    if (Math.Abs(totalAngle) >= 5)
                    {
                        float delta = 10;
                        if (totalAngle < 0)
                        {
                            // GetArcPoints needs a non-negative total angle, so a clockwise turn
                            // is passed as a positive total with a negative step.
                            totalAngle = -totalAngle;
                            delta = -delta;
                        }
                        // With clockwiseAngle 0, the arc's axes match the plane's, so startAngle
                        // measured from +x lines up with the first node. A run turning +40 degrees
                        // gives 5 points 10 degrees apart at the run's smallest radius.
                        var list = MathUtility.GetArcPoints(center, radius, clockwiseAngle: 0f, startAngle, totalAngle: totalAngle, delta: delta);
                        if (list.Count > 0)
                        {
                            //修正衔接处可能出现的点重复
                            if (_v2List.Count > 0)
                            {
                                Vector2 p0 = list[0];
                                Vector2 p1 = _v2List[_v2List.Count - 1];
                                // If the previous output point is within one cell diagonal of the
                                // arc start, it is removed so the joint has no near-duplicate.
                                if ((p0 - p1).sqrMagnitude < _2unitSqr)
                                {
                                    _v2List.Remove(p1);
                                }
                            }
                            _v2List.AddRange(list);
                            // item.Pos is appended when it lies more than one cell from the arc's
                            // last point (squared distance above unit squared), which reconnects
                            // the line to the node that ended the run.
                            if ((list[list.Count - 1] - item.Pos).sqrMagnitude > _2unitSqr * 0.5f)
                            {
                                _v2List.Add(item.Pos);
                            }
                        }
                        else
                        {
                            _v2List.Add(item.Pos);
                        }
                    }
                    else
                    {
                        // For a small turn, only the run's last node position is emitted.
                        _v2List.Add(endArc);
                    }

                    //重置标记
                    totalAngle = 0;
                    lastBlock = null;
                }
            }
            for (int i = 0, cnt = _path.Count; i < cnt; i++)
            {
                item = _path[i];
                if (!UseArc)
                {
                    _v2List.Add(item.Pos);
                    continue;
                }

                // Blocker is the obstacle that CheckWalkable tied this node to; SimplifyPath
                // clears it for the center-column ends.
                GridBlock currBlock = item.Blocker;
                if (currBlock == lastBlock)
                {
                    if (currBlock == null)
                    {
                        _v2List.Add(item.Pos);
                    }
                    else
                    {
                        //相同的障碍物，计算终点偏移的角度
                        endArc = item.Pos;
                        Vector2 curr = endArc - center;
                        // The turn accumulates step by step, so a run wrapping past 180 degrees
                        // keeps a total beyond 180 instead of changing sign. radius keeps the
                        // smallest node distance, so the arc stays at or inside every node of the
                        // run.
                        totalAngle += MathUtility.GetSignedAngle(last, curr);
                        last = curr;
                        radius = Mathf.Min(radius, curr.magnitude);
                    }
                    continue;
                }

                // A change of blocker closes the previous run before this node is handled.
                AddPoints();

                //不同的障碍物
                if (currBlock != null)
                {
                    center = currBlock.Value.Center;
                    endArc = item.Pos;
                    last = endArc - center;
                    // The start angle is measured counterclockwise from +x, which matches how
                    // GetEllipticalArcPoints places angle 0 at center plus (radius, 0).
                    startAngle = MathUtility.GetSignedAngle(Vector2.right, last);
                    totalAngle = 0;
                    radius = last.magnitude;
                }
                else
                {
                    // A node with no blocker goes straight into the output.
                    _v2List.Add(item.Pos);
                }

                lastBlock = currBlock;
            }
            // This flushes a run that reaches the end of the path.
            AddPoints();
            //3D坐标系列
            _v3List = new List<Vector3>();
            //转换坐标数据
            for (int i = 0, cnt = _v2List.Count; i < cnt; i++)
            {
                Vector2 point = _v2List[i];
                // Projecting onto the start-to-end line gives a fraction, 0 at the start and 1 at
                // the end; Mathf.Lerp clamps it, so points behind the start or past the end keep
                // the end heights. A point 3 along a 6-long line gets the average height.
                float separate = Vector3.Dot(point - _origin, _dir) / _dist;
                _v3List.Add(MathUtility.Vec2ToVec3(point, Mathf.Lerp(_height0, _height1, separate)));
            }
            //生成搜索结果
            return new SearchResult<Vector3>(_result, _v3List);
        }

        #endregion

        #region 业务工具

        //用索引查找节点，找不到时则创建到缓存里
        private GridNode GetNode(Vector2Int id, GridNode root = null)
        {
            // Each node is created once per search and then reused, so the root of the first
            // request decides the stored blocker and offset.
            if (_nodeDic.TryGetValue(id, out GridNode node))
            {
                return node;
            }
            Vector2 pos = GetPos(id, out bool able);
            GridBlock block = null;
            SignedVector offset = default;
            // Out-of-grid nodes are unwalkable and skip CheckWalkable through short-circuiting, so
            // they keep no blocker and a zero offset. Pos stays the grid position; any push is
            // applied later in SimplifyPath.
            able = able && CheckWalkable(pos, ref block, ref offset, root);
            node = new GridNode(id, able) { Pos = pos, Blocker = block, SignedOffset = offset };
            _nodeDic.Add(id, node);
            return node;
        }

        /// 找符合规则的相邻节点
        public List<GridNode> GetNeighbors(GridNode root)
        {
            List<GridNode> neighbors = new List<GridNode>();
            // This uses the first (int)SearchDir entries of _dirs, which are ordered forward,
            // forward diagonals, sideways, then backward. A value of 5 would allow every move
            // except the three backward ones. Neighbors outside the grid are still returned, as
            // unwalkable nodes.
            for (int i = 0, count = (int)SearchDir; i < count; i++)
            {
                neighbors.Add(GetNode(root.Id + _dirs[i], root));
            }

            return neighbors;
        }

        //节点的相邻索引坐标
        private readonly Vector2Int[] _dirs = new Vector2Int[]
        {
            Vector2Int.up,
            Vector2Int.up + Vector2Int.left,
            Vector2Int.up + Vector2Int.right,
            Vector2Int.left, Vector2Int.right,
            Vector2Int.down,
            Vector2Int.down + Vector2Int.left,
            Vector2Int.down + Vector2Int.right,
        };

        //返回索引坐标对应的二维坐标
        private Vector2 GetPos(Vector2Int id, out bool able)
        {
            //检测该索引坐标是否有效
            able = (id.x >= -_breadth && id.x <= _breadth && id.y >= 0 && id.y <= _depth);
            //计算索引坐标对应的二维坐标
            return _origin + (_dir * id.y + _nor * id.x) * _unit;
        }

        //检查是否可以安全经过该点
        private bool CheckWalkable(Vector2 pos, ref GridBlock blocker, ref SignedVector signedOffset, GridNode root = null)
        {
            //所有与该点形成绕行关系的障碍物的缓存
            List<GridBlock> blocks = new List<GridBlock>();
            //所有与该点重合或无法绕行关系的障碍物产生的偏移量，是偏移量的累加
            Vector2 sumOffset = Vector2.zero;
            //记录与该点形成绕行关系的障碍物，该障碍物任然需要和该点保持最大限度的距离，而不是最小限度
            for (int i = 0, imax = _tempBlocks.Count; i < imax; ++i)
            {
                GridBlock item = _tempBlocks[i];
                // Only the current interval's blocks are tested. With SafeDistance 0.6: a gap
                // under 0.2 blocks the node, a gap under 0.3 needs a push, and a gap under 0.3
                // plus a cell diagonal makes the block a candidate for the checks below.
                var sigVec = item.Value.GetDistance(pos);
                Vector2 dir = sigVec.Direction;
                float dist = sigVec.Distance;
                //算出与当前点的距离 小于1/3安全距离时，该节点不可通行
                if (dist < _safeDist_3)
                {
                    return false;
                }
                //小于1/2安全距离时，需要计算偏移量
                if (dist < _safeDist_2)
                {
                    // The push moves the node away from the block by its shortfall against half
                    // the safe distance. A gap of 0.25 gives a push of 0.05 along the outward
                    // direction.
                    Vector2 vec = (_safeDist_2 - dist) * dir;
                    //前后求出的偏移量冲突时，直接判断为不安全
                    if (sumOffset.x * vec.x < 0 || sumOffset.y * vec.y < 0)
                    {
                        // Pushes that oppose each other in x or in y mean the node is squeezed
                        // between blocks.
                        return false;
                    }
                    //还需要检测偏移量后的位置与其它障碍物是否冲突，障碍物与障碍物之间的判断会在点的距离中自动处理，此处剔除能碰撞上障碍物的点即可
                    Vector2 realpos = pos + (SafeDistance - dist) * dir;
                    // The probe point lies SafeDistance minus the gap outward (0.35 for a gap of
                    // 0.25) and is tested only against this block's neighbors.
                    for (int j = 0, jmax = item.Neighbors.Count; j < jmax; ++j)
                    {
                        if (item.Neighbors[j].Value.ContainsPoint(realpos))
                        {
                            return false;
                        }
                    }
                    //取得偏移量
                    sumOffset.x = MathUtility.GetAbsMax(vec.x, sumOffset.x);
                    sumOffset.y = MathUtility.GetAbsMax(vec.y, sumOffset.y);
                }
                //不能判定不安全的障碍物
                if (dist < _safeDist_2 + _unitDiagonal)
                {
                    // Candidates include the blocks already pushing the node and those up to one
                    // cell diagonal beyond that band.
                    blocks.Add(item);
                }
            }
            //与障碍物的最小间距
            float minOffset = float.MaxValue;
            //为0时需要计算偏移量
            if (sumOffset == Vector2.zero)
            {
                //尽量沿着主路径走，沿着偏移轨迹走会偏离方向，如果要弥补偏差则可能会碰上障碍物
                if (root?.Blocker != null && blocks.Contains(root.Blocker))
                {
                    //形成了主绕行关系，却没有冲突的偏移量时
                    GridBlock item = root.Blocker;
                    // Nothing pushes this node but the root's blocker is near, so half of the
                    // slack beyond half the safe distance is recorded toward that blocker. A gap
                    // of 0.5 gives 0.1, which keeps the path following the same obstacle.
                    var sigVec = item.Value.GetDistance(pos);
                    Vector2 dir = sigVec.Direction;
                    minOffset = (sigVec.Distance - _safeDist_2) * 0.5f;
                    blocker = item;
                    sumOffset = dir * minOffset;
                }
                else
                {
                    //尽量找到一条偏移轨迹，之后可以优化为尽量与上一个节点的偏移量（每次计算之后的结果与第一次计算之后的结果之间的差值）及其之前累计的偏移量相差不多
                    minOffset = _unit * 0.5f;
                    // Otherwise a candidate is chosen as follows: the first gap must be under half
                    // a cell, and each later gap must beat half of the last chosen gap. With unit
                    // 0.3, gaps of 0.1 and then 0.04 both qualify, and the second one wins.
                    for (int i = 0, imax = blocks.Count; i < imax; ++i)
                    {
                        GridBlock item = blocks[i];
                        var sigVec = item.Value.GetDistance(pos);
                        Vector2 dir = sigVec.Direction;
                        float gap = sigVec.Distance - _safeDist_2;
                        if (gap < minOffset)
                        {
                            //取最近的值
                            minOffset = gap * 0.5f;
                            blocker = item;
                            sumOffset = dir * minOffset;
                        }
                    }
                }
                //不安全点需要偏移节点到靠近障碍物的合理位置上
                if (blocker != null)
                {
                    // The reverse flag makes Distance negative, which marks a pull toward the
                    // blocker that SimplifyPath never adds to Pos. When no candidate is chosen,
                    // the node keeps a default offset and no blocker.
                    signedOffset = new SignedVector(sumOffset, true);
                }
                return true;
            }

            //偏移量过大，超过1/2单位地格大小时视为不合理的偏移
            if (sumOffset.sqrMagnitude > _2unitSqr)
            {
                // A push longer than one cell diagonal, for example over 0.424 when unit is 0.3,
                // is rejected.
                return false;
            }

            //安全的偏移位置
            pos += sumOffset;
            //重新计算偏移量后与障碍物的距离，要处理边界的临界值问题
            for (int i = 0, imax = blocks.Count; i < imax; ++i)
            {
                // The pushed position is rechecked against every candidate. Any candidate still
                // closer than half the safe distance makes the node unwalkable; otherwise the
                // closest one becomes the blocker, and since minOffset is still at its maximum,
                // the first candidate always sets it.
                GridBlock item = blocks[i];
                SignedVector sigVec = item.Value.GetDistance(pos);
                float dist = sigVec.Distance - _safeDist_2;
                //不满足安全距离时为无效的偏移量
                if (dist < 0)
                {
                    return false;
                }
                if (dist < minOffset)
                {
                    minOffset = dist;
                    blocker = blocks[i];
                }
            }
            // A positive Distance tells SimplifyPath to move the node by this push. A zero push
            // never reaches this point.
            signedOffset = new SignedVector(sumOffset);
            return true;
        }

        #endregion

        #region 绘图

        //显示最终得出的路径
        public void ShowPath()
        {
            // There is nothing to draw before the first search.
            if (_v2List == null)
            {
                return;
            }
            //索引路径
            int count;
            if ((count = _v2List.Count) > 0)
            {
                //上一个位置
                Vector2 prev = new Vector2();
                for (int i = 0; i < count; ++i)
                {
                    Gizmos.color = Color.red;
                    Vector2 curr = _v2List[i];
                    // Points are drawn at the start height, not at the interpolated output
                    // heights.
                    DrawPoint(curr, _unit);
                    if (i > 0)
                    {
                        Gizmos.color = Color.black;
                        DrawLine(prev, curr);
                    }
                    prev = curr;
                }
            }
        }

        //显示搜索过的节点
        public void ShowSearch()
        {
            foreach (var item in _nodeDic)
            {
                Color color;
                GridNode node = item.Value;
                // Each cached node is colored by the A* state it was left in.
                switch (node.State)
                {
                    case NodeState.None:
                        color = Color.black;
                        break;
                    case NodeState.Open:
                        color = Color.yellow;
                        break;
                    case NodeState.Closed:
                        color = Color.white;
                        break;
                    case NodeState.Path:
                        color = Color.blue;
                        break;
                    default:
                        color = Color.black;
                        break;
                }
                Gizmos.color = color;
                DrawPoint(node.Pos, _unit);
            }
        }

        //显示生成节点的区域
        public void ShowGrid()
        {
            for (int i = -_breadth; i <= _breadth; ++i)
            {
                Vector2 sep = _nor * _unit * i;
                // The center column and its two neighbors are highlighted.
                if (i >= -1 && i <= 1)
                {
                    Gizmos.color = Color.yellow;
                }
                else
                {
                    Gizmos.color = Color.grey;
                }
                // Column lines run from start to end, offset sideways by whole cells.
                Gizmos.DrawLine(MathUtility.Vec2ToVec3(_origin + sep, _height0), MathUtility.Vec2ToVec3(_endpoint + sep, _height0));
            }
            Vector2 left = _origin - _nor * _unit * _breadth;
            Vector2 right = _origin + _nor * _unit * _breadth;
            for (int i = 0; i <= _depth; ++i)
            {
                Vector2 sep = _dir * _unit * i;
                Gizmos.DrawLine(MathUtility.Vec2ToVec3(left + sep, _height0), MathUtility.Vec2ToVec3(right + sep, _height0));
            }
        }

        //显示安全路线区域
        public void ShowTrack()
        {
            Gizmos.color = Color.blue;
            //近视安全表示障碍物真实表面，提高障碍物会对该值有ObstacleSize大小的影响，而暗示无障碍安全的区域可以延伸ObstacleSize*0.5的长度
            float implicitSafeDist = (SafeDistance + ObstacleSize) * 0.5f;
            for (int i = 0, imax = _allBlocks.Count; i < imax; ++i)
            {
                GridBlock val = _allBlocks[i];
                // This draws each obstacle's reach circle, of radius (SafeDistance +
                // ObstacleSize)/2, as 36 segments through the arc callback.
                MathUtility.GetArcPoints(val.Value.Center, implicitSafeDist, clockwiseAngle: 0f, startAngle: 0f, totalAngle: 360, delta: 10f, DrawLine);
            }
        }

        private void DrawLine(Vector2 from, Vector2 to)
        {
            Gizmos.DrawLine(MathUtility.Vec2ToVec3(from, _height0), MathUtility.Vec2ToVec3(to, _height0));
        }

        private void DrawPoint(Vector2 point, float diameter)
        {
            // The sphere radius is 0.375 of the cell size, which leaves gaps between adjacent
            // points.
            Gizmos.DrawSphere(MathUtility.Vec2ToVec3(point, _height0), diameter * 0.375f);
        }

        #endregion
    }
}
