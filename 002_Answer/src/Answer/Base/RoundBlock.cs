/*
 * Circular obstacle in the 2D plane. It answers point containment, signed gaps to points and to
 * other circles, and overlap with other circles. The IBlock overloads accept only other
 * RoundBlocks and throw for any other block type.
 */
using System;
using UnityEngine;

namespace Answer.Base
{
    /// 圆形的障碍物
    public class RoundBlock : IBlock
    {
        //圆心
        public Vector2 Center { get; set; }
        //半径
        public float Radius { get; set; }

        public RoundBlock(Vector2 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public bool ContainsPoint(Vector2 point)
        {
            // The comparison is strict, so a point exactly on the rim is not contained.
            return (point - Center).magnitude < Radius;
        }

        public SignedVector GetDistance(Vector2 point)
        {
            // The gap to the rim is negative inside the circle. Direction points from the center
            // toward the point, and it is zero when the point sits on the center.
            Vector2 offset = point - Center;
            return new SignedVector
                   (
                       offset.magnitude - Radius,
                       offset.normalized
                    );
        }

        public bool IsOverlap(IBlock other)
        {
            if (other is RoundBlock round)
            {
                return IsOverlap(round);
            }
            throw new Exception("暂时不支持与该类型障碍物的计算");
        }

        public SignedVector GetDistance(IBlock other)
        {
            if (other is RoundBlock round)
            {
                return GetDistance(round);
            }
            throw new Exception("暂时不支持与该类型障碍物的计算");
        }

        public bool IsOverlap(RoundBlock other)
        {
            //计算相交
            Vector2 temp = other.Center - Center;
            float dist = Radius + other.Radius;
            return temp.magnitude < dist;
        }

        public SignedVector GetDistance(RoundBlock other)
        {
            //计算相交
            Vector2 temp = other.Center - Center;
            // This is the gap between the rims along the center line and is negative when the
            // circles overlap; centers 2 apart with radii 0.46 each give 1.08. Direction points
            // from this center toward the other.
            float dist = Radius + other.Radius;
            return new SignedVector
                (
                    temp.magnitude - dist,
                    temp.normalized
                );
        }
    }
}
