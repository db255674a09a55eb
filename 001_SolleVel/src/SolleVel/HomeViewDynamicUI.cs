/*
 * Same two-layout scheme as the hint base, for the home view. OnInit builds bindings from the
 * prefabs present and locks orientation when only one exists. A switch hides the current layout,
 * waits 0.52 s and swaps, and OnEnterUI re-picks the layout unless locked.
 */
using System.Collections;
using UnityEngine;

namespace SolleVel
{
    public abstract class HomeViewDynamicUI<T>:DynamicBaseUI<T>where T:HomeViewDynamicUI<T>
    {
        /// <summary>
        /// Layout all calls act on; null when neither prefab exists.
        /// </summary>
        protected HomeViewBind bind;

        protected HomeViewBind_H h_bind;

        protected HomeViewBind_V v_bind;

        /// <summary>
        /// Pending switch coroutine; null until the first switch.
        /// </summary>
        private Coroutine _cor;
        protected override void OnInit()
        {
            if (h_prefab != null)
            {
                h_bind = new HomeViewBind_H(h_prefab);
            }

            if (v_prefab != null)
            {
                v_bind = new HomeViewBind_V(v_prefab);
            }

            if (h_bind==null&&v_bind==null)
            {
                Debug.LogError("HomeViewDynamicUI 未绑定任何UI对象!!");
                return;
            }
            if (h_bind==null)
            {
                bind = v_bind;
                deviceOrientation = Game_DeviceOrientation.Lock;
                return;
            }

            if (v_bind==null)
            {
                bind = h_bind;
                deviceOrientation = Game_DeviceOrientation.Lock;
                return;
            }
            // V selects v_bind; any other orientation selects h_bind.
            deviceOrientation=UpdateDeviceOrientation();
            bind = deviceOrientation == Game_DeviceOrientation.V ? v_bind : h_bind;
        }

        /// <summary>
        /// Restarts the pending switch so only the latest one completes.
        /// </summary>
        protected override void OnSwitchDeviceOrientation()
        {
            if (_cor!=null)
            {
                StopCoroutine(_cor);
            }

            _cor = StartCoroutine(DelaySwitch());
        }
        IEnumerator DelaySwitch()
        {
            bind.SetActive(false);
            yield return new WaitForSeconds(.52f);
            UpdateUIData(deviceOrientation == Game_DeviceOrientation.V ? v_bind : h_bind);
            
        }
        

        /// <summary>
        /// Only the button group's visibility carries over to the new layout; subclasses can
        /// override this to copy more.
        /// </summary>
        protected virtual void UpdateUIData(HomeViewBind targetBind)
        {
            targetBind.obj_btngroup.SetActive(bind.obj_btngroup.activeSelf);
            bind = targetBind;
            bind.SetActive(true);
        }
        public override void OnEnterUI()
        {
            base.OnEnterUI();
            // A locked view keeps the binding chosen in OnInit.
            if (deviceOrientation!=Game_DeviceOrientation.Lock)
            {
                deviceOrientation = UpdateDeviceOrientation();
                bind= deviceOrientation == Game_DeviceOrientation.V ? v_bind : h_bind;
            }
            bind?.SetActive(true);
        }

        public override void OnExitUI()
        {
            base.OnExitUI();
            bind?.SetActive(false);
        }
    }
}
