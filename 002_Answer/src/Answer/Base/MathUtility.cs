/*
 * Small geometry helpers on Unity vectors: a signed distance-and-direction value, signed angles
 * between 2D vectors, conversion between 3D world positions and a flat 2D plane, and sampling
 * points along circular or elliptical arcs. GetArcPoints forwards to GetEllipticalArcPoints with
 * equal radii. Both return the sampled points and can also report each consecutive pair through a
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Answer.Base
{
    /// <summary>
    /// Pairs a signed distance with a direction, and a negative Distance marks overlap. Value is
    /// distance times direction in the first constructor, but it is the raw input vector in the
    /// second.
    /// </summary>
    public readonly struct SignedVector
    {
        //不包含方向的距离
        public float Distance { get; }
        //不包含距离的方向
        public Vector2 Direction { get; }
        //带方向的距离
        public Vector2 Value { get; }
        //距离为负时表示重叠
        public bool IsOverlap => Distance < 0;

        public SignedVector(float distance, Vector2 direction)
        {
            // A negative distance flips Value against Direction. For example, distance -0.2 with
            // direction (1,0) gives Value (-0.2,0).
            Value = distance * direction;
            Distance = distance;
            Direction = direction;
        }

        public SignedVector(Vector2 value, bool isReverse = false)
        {
            Value = value;
            Distance = value.magnitude;
            Direction = value.normalized;
            // Only Distance and Direction are negated here, and Value keeps the vector as passed.
            // A reversed (0.3,0.4) has Distance -0.5, Direction (-0.6,-0.8) and Value (0.3,0.4).
            if (isReverse)
            {
                Distance = -Distance;
                Direction = -Direction;
            }
        }
    }

    /// <summary>
    /// 数学计算的工具集合
    /// </summary>
    public static class MathUtility
    {
        //得到from转动到to的角度，同平面时逆时针是正角，顺时针是负角，因为unity使用的是左手系，所以左手时大拇指指向自己表示正角，右手时朝向自己表示正角
        public static float GetSignedAngle(Vector2 from, Vector2 to)
        {
            // Vector2.Angle gives the unsigned angle in 0..180 degrees. The sign comes from the
            // cross product's z, which is from.x*to.y - from.y*to.x. From (1,0) to (0,1) gives z=1
            // and +90, and to (0,-1) gives -90. Parallel or opposite vectors give z=0 and fall
            // through to the negated angle, so opposite vectors yield -180.
            float angle = Vector2.Angle(from, to);
            var cross = Vector3.Cross(from, to).z;
            if (cross > 0) return angle;
            return -angle;
        }
        //a为正时返回较大的数，否则返回较小的数
        public static float GetAbsMax(float a, float b)
        {
            // Zero counts as non-positive. With a=-0.2 and b=0.1 the result is -0.2; with a=0.3
            // and b=0.1 it is 0.3. When both share a sign, the one with the larger magnitude wins.
            if (a <= 0) return Mathf.Min(a, b);
            return Mathf.Max(a, b);
        }

        //3维向量转成2维向量，去掉高度的维度
        public static Vector2 Vec3ToVec2(Vector3 pos, bool useZorY = true)
        {
            // With useZorY true, the default, the y height is dropped and z becomes the second
            // component; with false, z is dropped instead.
            if (!useZorY) return new Vector2(pos.x, pos.y);
            return new Vector2(pos.x, pos.z);
        }
        //2维向量转成3维向量，并给高度一个初始值
        public static Vector3 Vec2ToVec3(Vector2 pos, float height = 0f, bool useZorY = true)
        {
            // This reverses Vec3ToVec2: by default the second component goes back to z and height
            // fills y.
            if (!useZorY) return new Vector3(pos.x, pos.y, height);
            return new Vector3(pos.x, height, pos.y);
        }

        //得到顺时针clockwiseAngle度角（为正时正顺时针转，为负时反时针转）的一段半径长度为radius的弧线上每delta度的二维点，每个两点之间的连线都会触发一个segmentCall回调
        public static List<Vector2> GetArcPoints(Vector2 center, float radius, float clockwiseAngle = 0f, float startAngle = 0f, float totalAngle = 360f, float delta = 10f, Action<Vector2, Vector2> segmentCall = null)
        {
            // A circle is the ellipse with both radii equal to radius.
            return GetEllipticalArcPoints(center, radius, radius, clockwiseAngle, startAngle, totalAngle, delta, segmentCall);
        }

        //三角函数计算椭圆弧形上的点
        //得到顺时针clockwiseAngle度角（为正时正顺时针转，为负时反时针转）的一段半径长度为xRadius和yRadius的椭圆（贴在平面上）的弧线上每delta度的二维点，每个两点之间的连线都会触发一个segmentCall回调
        public static List<Vector2> GetEllipticalArcPoints(Vector2 center, float xRadius, float yRadius, float clockwiseAngle = 0f, float startAngle = 0f, float totalAngle = 360f, float delta = 10f, Action<Vector2, Vector2> segmentCall = null)
        {
            //角度转弧度
            float a = clockwiseAngle * Mathf.Deg2Rad;
            //椭圆住长轴方向
            Vector2 dx = new Vector2(Mathf.Cos(a), Mathf.Sin(a));
            //椭圆住短轴方向，与长轴垂直
            Vector2 dy = new Vector2(-Mathf.Sin(a), Mathf.Cos(a));

            //修正delta为合理的单位每次移动的角度
            int segments = Mathf.RoundToInt(totalAngle / Mathf.Abs(delta));
            // The sign of delta picks the sweep direction, and its size is stretched so that
            // segments steps cover totalAngle exactly: totalAngle 93 with delta 10 gives 9 steps
            // of 10.33 degrees. A negative totalAngle makes segments negative, so the loop
            // produces no points; this is why AddPoints in GridMgr flips the total and negates
            // delta instead.
            delta = delta > 0 ? totalAngle / segments : -totalAngle / segments;
            //角度转弧度
            startAngle *= Mathf.Deg2Rad;
            delta *= Mathf.Deg2Rad;
            //实现路经点
            List<Vector2> pathList = new List<Vector2>(segments);
            Vector2 prevPoint = new Vector2();
            // The loop runs segments+1 times, so both arc ends are included. A full 360-degree
            // circle at 10 degrees gives 37 points, the last one equal to the first up to
            // rounding.
            for (int i = 0; i <= segments; ++i)
            {
                //椭圆的长轴和短轴
                float vx = xRadius * Mathf.Cos(startAngle);
                float vy = yRadius * Mathf.Sin(startAngle);
                //移动当前椭圆的偏移角度后得出的相对于中心点的真正偏移量
                Vector2 point = center + (dx * vx) + (dy * vy);
                //回调
                if (i != 0 && segmentCall != null)
                {
                    // The callback fires once per consecutive pair, segments times in all.
                    // ShowTrack passes DrawLine here to draw circles.
                    segmentCall.Invoke(prevPoint, point);
                }
                //保存计算出的坐标点
                pathList.Add(point);
                //移动到下一个线段的位置
                startAngle += delta;
                prevPoint = point;
            }
            return pathList;
        }
    }
}
