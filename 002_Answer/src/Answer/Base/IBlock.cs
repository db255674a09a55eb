using UnityEngine;

namespace Answer.Base
{
    //障碍物的形状接口
    public interface IBlock
    {
        //中心点
        Vector2 Center { get; }

        //点是否在障碍物内
        bool ContainsPoint(Vector2 point);

        //点到障碍物表面的有向距离，在内部为负
        SignedVector GetDistance(Vector2 point);

        //两个障碍物表面之间的有向距离
        SignedVector GetDistance(IBlock other);

        //两个障碍物是否重叠
        bool IsOverlap(IBlock other);
    }
}
