/*
 * Editor gizmo demo that rebuilds a PathPlanning on every OnDrawGizmos call: each pathGroups
 * transform becomes one SegmentGroup whose points are its children in hierarchy order, joined by
 * white lines, and the path from start to target is drawn in blue with a small sphere at each
 * leg's midpoint.
 */
using UnityEngine;

namespace Answer.PathPlanning
{
    /// <summary>
    /// 测试脚本
    /// </summary>
    public class PlanningTest : MonoBehaviour
    {
        [Header("【实体对象】")]
        public Transform start;
        public Transform target;
        public Transform[] pathGroups;

        public void OnDrawGizmos()
        {
            Gizmos.color = Color.white;
            
            var planning = new PathPlanning();
            
            for (int i = 0, count = pathGroups.Length; i < count; i++)
            {
                var iTf = pathGroups[i];
                SegmentGroup group = new SegmentGroup();
                // Only read once j is above zero, so its zero starting value is never drawn.
                Vector3 lastP = Vector3.zero;
                
                for (int j = 0, jCount = iTf.childCount; j < jCount; j++)
                {
                    Vector3 pos = iTf.GetChild(j).position;
                    group.AddPos(pos);
                    
                    if (j != 0)
                    {
                        Gizmos.DrawLine(lastP, pos);
                    }
                    
                    lastP = pos;
                }

                planning.Groups.Add(group);
            }

            var path = planning.GetShortestPath(start.position, target.position);
            
            Gizmos.color = Color.blue;

            // Stops one short of Count because each leg needs the following point.
            for (var i = 0; i < path.Count - 1; i++)
            {
                Vector3 from = path[i];
                Vector3 to = path[i + 1];
                var mid = Vector3.Lerp(from, to, 0.5f);
                Gizmos.DrawLine(from, to);
                Gizmos.DrawSphere(mid, 0.25f);
            }
        }
    }

}
