/*
 * Builds a waypoint path from start to end that follows drawn polylines. PathPlanning holds
 * SegmentGroups, and each group keeps its points in a linked list, numbered in the order they were
 * added. PathPlanning picks the group whose polyline passes nearest the end. That group snaps
 * start and end to list nodes, walks forward or backward by comparing their numbers, and adds
 * projections onto the neighbouring segments at both ends. With no usable group the result is just
 * start and end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Answer.PathPlanning
{
    /// <summary>
    /// 路径规划[目标: 就是输出一条从start到end], 最后有PlanningTest脚本示例怎么使用
    /// [逻辑]
    /// 1.给策划用于绘制路线并组合成路线点组 public void AddPosList
    /// 2.选择离目标点最近的路线段, 规划前期 public LinkedListNode<SiteData> FindNearSegment
    /// 3.给出最短路径
    /// </summary>
    public class PathPlanning
    {
        /// <summary>
        /// 获取最短线路
        /// </summary>
        /// <param name="start">角色</param>
        /// <param name="end">点击处</param>
        /// <returns></returns>
        public List<Vector3> GetShortestPath(Vector3 start, Vector3 end)
        {
            int count = Groups.Count;
            if (count <= 0)
            {
                List<Vector3> posList = new List<Vector3>();
                posList.Add(start);
                posList.Add(end);
                return posList;
            }

            SegmentGroup nearGroup = null;
            LinkedListNode<SiteData> nearSite = null;
            // A group with fewer than two points reports float.MaxValue, which never passes the
            // strict comparison below, so it is never chosen; if every group is like that,
            // nearGroup stays null and the straight line is returned.
            float distSqr = float.MaxValue;

            // 先选出离目标点最近的线段
            for (int i = 0; i < count; i++)
            {
                var group = Groups[i];
                float tmpDistSqr;
                var tmp = group.FindNearSegment(end, out tmpDistSqr);
                if (tmpDistSqr < distSqr)
                {
                    distSqr = tmpDistSqr;
                    nearGroup = group;
                    nearSite = tmp;
                }
            }

            if (nearGroup == null)
            {
                List<Vector3> posList = new List<Vector3>();
                posList.Add(start);
                posList.Add(end);
                return posList;
            }

            // nearSite is a node of nearGroup's own list, so that group's walk can reach it.
            return nearGroup.GetShortestPath(start, end, nearSite);
        }
        
        /// <summary>
        /// 组集合
        /// </summary>
        public List<SegmentGroup> Groups = new List<SegmentGroup>();
    }

    /// <summary>
    /// 路线章节组
    /// 主要用于确定方向, 所有路段点都为正方向设定的, 所以查找最查路径时, 使用方向向量判断离点位最近的角度
    /// </summary>
    public class SegmentGroup
    {
        /// <summary>
        /// Next Index to hand out, starting at 0 and never reset, so indexes rise along the list;
        /// GetShortestPath compares them to choose the walking direction.
        /// </summary>
        private int _count = 0;         // 用于增加顺序, 以确定方向

        /// <summary>
        /// 绘制线 通过每个路段点  point
        /// </summary>
        /// <param name="list"></param>
        public void AddPosList(List<Vector3> list)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                AddPos(list[i]);
            }
        }

        /// <summary>
        /// 添加线段上的点  point
        /// </summary>
        /// <param name="pos"></param>
        public void AddPos(Vector3 pos)
        {
            BrokenLine.AddLast(new SiteData() { Index = _count, Pos = pos });
            _count++;
        }

        /// <summary>
        /// 找出离端点最近的线段
        /// </summary>
        /// <param name="point">检测点</param>
        /// <param name="distSqr">离最近线段的距离(距离有些是最近点是投影点)</param>
        /// <returns></returns>
        public LinkedListNode<SiteData> FindNearSegment(Vector3 point, out float distSqr)
        {
            // Scans each consecutive pair of nodes and returns the nearer endpoint node of the
            // closest segment rather than the segment itself; with fewer than two nodes the loop
            // does not run, distSqr stays float.MaxValue and First (null for an empty list) is
            // returned.
            distSqr = float.MaxValue;
            var curr = BrokenLine.First;
            var find = curr;

            // 遍历所有线段
            while (curr != null && curr.Next != null)
            {
                float tmpDisSqr = 0;
                var vCurr = point - curr.Value.Pos;
                var vNext = point - curr.Next.Value.Pos;
                var distCurr = vCurr.sqrMagnitude;
                var distNext = vNext.sqrMagnitude;
                LinkedListNode<SiteData> tmp = null;
                Vector3 v;
                var dirDistV = curr.Next.Value.Pos - curr.Value.Pos;                // 线段方向, 如果投影, 需要这个方向的

                // 选择距离最近的端点
                if (distCurr < distNext)
                {
                    tmp = curr;
                    tmpDisSqr = distCurr;
                    v = vCurr;
                }
                else
                {
                    tmp = curr.Next;
                    tmpDisSqr = distNext;
                    v = vNext;
                    dirDistV = -dirDistV;                                           // 取反向线段, 因为vNext就取反向了
                }

                // 判断方向是否相同(是否需要向量计算), 如果相同进行投影计算出最近的点
                if (Vector3.Dot(dirDistV, v) > 0)
                {
                    Vector3 project = Vector3.Project(v, dirDistV.normalized) + tmp.Value.Pos;
                    tmpDisSqr = (point - project).sqrMagnitude;
                }

                // 比较输出值
                if (tmpDisSqr < distSqr)
                {
                    distSqr = tmpDisSqr;
                    find = tmp;
                }

                curr = curr.Next;
            }
            
            return find;
        }

        /// <summary>
        /// 只找出最近的点, 输出序列号
        /// </summary>
        /// <param name="point"></param>
        /// <param name="distSqr"></param>
        /// <returns></returns>
        public LinkedListNode<SiteData> FindNearSite(Vector3 point, out float distSqr)
        {
            // Plain nearest-node search over every point, ties keeping the earlier one; an empty
            // list returns null with float.MaxValue.
            distSqr = float.MaxValue;
            var curr = BrokenLine.First;
            var find = curr;
            
            while (curr != null)
            {
                var dist = (point - curr.Value.Pos).sqrMagnitude;

                if (dist < distSqr)
                {
                    distSqr = dist;
                    find = curr; 
                }

                curr = curr.Next;
            }

            return find;
        }

        /// <summary>
        /// 获取最短路径输出
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="endSite"></param>
        /// <returns></returns>
        public List<Vector3> GetShortestPath(Vector3 start, Vector3 end, LinkedListNode<SiteData> endSite)
        {
            // 如果找不到节点, 就直接返回start->end
            if (endSite == null)
            {
                var posList = new List<Vector3>();
                posList.Add(start);
                posList.Add(end);
                return posList;
            }

            // The start snaps to a node by the same segment rule as the end.
            var startSite = FindNearSegment(start, out var _);

            if (startSite == null)
            {
                var posList = new List<Vector3>();
                posList.Add(start);
                posList.Add(end);
                return posList;
            }

            var WayPoints = new List<Vector3>() { start };
            var startData = startSite.Value;
            var endData = endSite.Value;
            
            // SiteData has no overloaded ==, so this checks whether both ends snapped to the same
            // node, where the walk would be empty.
            if (startData == endData)
            {
                var posList = new List<Vector3>();
                posList.Add(start);
                posList.Add(end);
                return posList;
            }

            // A rising Index means walking Next, else Previous; e.g. start at index 4 and end at
            // index 1 walks backward.
            var isFrontPath = startData.Index < endData.Index;

            // If start lies ahead of its node along the walk, its projection onto the next segment
            // replaces the node, which is then never added because the loop below begins past it.
            // Otherwise the segment behind is tried, its projection added when start is within 60
            // degrees of it, and then the node itself.
            if (GetNext(startSite, isFrontPath) != null)
            {
                var dirV = GetNext(startSite, isFrontPath).Value.Pos - startData.Pos;
                var v = start - startData.Pos;
                // 同一方向就投影
                if (Vector3.Dot(dirV, v) > 0)
                {
                    var project = Vector3.Project(v, dirV.normalized) + startData.Pos;
                    WayPoints.Add(project);
                }
                else
                {
                    if (GetNext(startSite, !isFrontPath) != null)
                    {
                        // 如果后面的角度小于60度, 那投影点就有拐赢的可能, 需要检测

                        dirV = GetNext(startSite, !isFrontPath).Value.Pos - startData.Pos;
                        // Vector3.Angle gives an unsigned angle in degrees, from 0 to 180.
                        if (Vector3.Angle(dirV, v) < 60)
                        {
                            var project = Vector3.Project(v, dirV.normalized) + startData.Pos;
                            WayPoints.Add(project);
                        }
                    }
                    
                    WayPoints.Add(startData.Pos);
                }
                
            }
            else
            {
                WayPoints.Add(startData.Pos);                            
            }

            // Adds every node strictly between startSite and endSite in walk order, reusing
            // startSite as the cursor; the null check stops at the list end if endSite is not
            // reached.
            while ((startSite = GetNext(startSite, isFrontPath)) != endSite)
            {
                if (startSite == null)
                {
                    break;
                }
                
                WayPoints.Add(startSite.Value.Pos);
            }

            // 添加最后那点
            if (GetNext(endSite, !isFrontPath) != null)
            {
                var dirV = GetNext(endSite, !isFrontPath).Value.Pos - endData.Pos;
                var v = end - endData.Pos;
                // 同一方向就投影
                if (Vector3.Dot(dirV, v) > 0)
                {
                    var project = Vector3.Project(v, dirV.normalized) + endData.Pos;
                    WayPoints.Add(project);
                }
                else
                {
                    WayPoints.Add(endData.Pos);
                    if (GetNext(endSite, isFrontPath) != null)
                    {
                        // 如果后面的角度小于60度, 那投影点就有拐赢的可能, 需要检测
                        dirV = GetNext(endSite, isFrontPath).Value.Pos - endData.Pos;
                        if (Vector3.Angle(dirV, v) < 60)
                        {
                            var project = Vector3.Project(v, dirV.normalized) + endData.Pos;
                            WayPoints.Add(project);
                        }
                    }
                    
                }
            }

            // end is always appended last, so every result begins with start and ends with end.
            WayPoints.Add(end);
            return WayPoints;
        }

        /// <summary>
        /// 遍历数组处理位置
        /// </summary>
        /// <param name="curr"></param>
        /// <param name="isNext"></param>
        /// <returns></returns>
        private static LinkedListNode<SiteData> GetNext(LinkedListNode<SiteData> curr, bool isNext)
        {
            // Returns Next for true and Previous for false; either is null past the end of the
            // list.
            if (!isNext)
            {
                return curr.Previous;
            }
            
            return curr.Next;
        }
            
        private LinkedList<SiteData> BrokenLine { get; } = new LinkedList<SiteData>();

    }

    /// <summary>
    /// 点的位置相关信息数据
    /// </summary>
    public class SiteData
    {
        /// <summary>
        /// Set from _count by AddPos, so it matches list order and decides the walk direction.
        /// </summary>
        public int Index { get; set; }
        public Vector3 Pos { get; set; }
    }
}
