/*
 * Forwards a click on this object's collider to touchAction, passing the object's world position.
 */
using System;
using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// AR 地面标记，需要碰撞体；点击标记时把标记所在的位置（地面上的点）传给 touchAction
    /// </summary>
    public class FlagTouch : MonoBehaviour
    {
        public Action<Vector3> touchAction;

        private void OnMouseDown()
        {
            touchAction?.Invoke(transform.position);
        }
    }
}
