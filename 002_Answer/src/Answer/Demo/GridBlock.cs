/*
 * Wraps a scene Transform as a grid cell: the constructor halves the given size into Extent and
 * builds a RoundBlock from the transform's 2D position via MathUtility.Vec3ToVec2.
 * SetReferenceFrame re-reads that position, stores its offset from origin measured along dir and
 * nor, and rebuilds Value, so Value follows a moved transform only when that method runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Answer.Base;

namespace Answer.Demo
{
    /// <summary>
    /// 网格格位的数据类型
    /// </summary>
    public class GridBlock
    {
        // 记录选中物
        public Transform Obstacle { get; private set; }

        // 半径
        public float Extent { get; private set; }

        // 参考系坐标
        public float RelativeY { get; private set; }
        public float RelativeX { get; private set; }
        
        // 计算
        public IBlock Value { get; private set; }

        // 邻居
        public List<GridBlock> Neighbors { get; private set; } = new List<GridBlock>();

        public GridBlock(Transform obstacle, float size)
        {
            Obstacle = obstacle;
            Extent = size * 0.5f;
            var posXZ = MathUtility.Vec3ToVec2(Obstacle.position, true);
            Value = new RoundBlock(posXZ, Extent);
        }

        /// <summary>
        /// 设置参考方向
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="dir">方向向量</param>
        /// <param name="nor">垂直方向</param>
        public void SetReferenceFrame(Vector2 origin, Vector2 dir, Vector2 nor)
        {
            var pos = MathUtility.Vec3ToVec2(Obstacle.position, true);
            var dt = pos - origin;

            // Each dot product is the offset's component along that axis; with origin (0,0), dir
            // (0,1), nor (1,0) and a position of (3,4), RelativeY is 4 and RelativeX is 3.
            RelativeY = Vector2.Dot(dt, dir);
            RelativeX = Vector2.Dot(dt, nor);

            Value = new RoundBlock(pos, Extent);
        }
    }
}
