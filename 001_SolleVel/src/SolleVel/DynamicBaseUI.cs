using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// 设备方向：横屏、竖屏、锁定(只有一种布局，不再切换)
    /// </summary>
    public enum Game_DeviceOrientation
    {
        H,
        V,
        Lock
    }

    /// <summary>
    /// Base of a UI layer that has a landscape (h_prefab) and a portrait (v_prefab) layout, one
    /// instance per type (Inst). Awake sets Inst and calls OnInit; Start enters the UI unless the
    /// subclass has its own Start (which then calls OnEnterUI itself). While entered, each frame
    /// runs OnUpdate, whose base part follows the device orientation and calls
    /// OnSwitchDeviceOrientation when it changes.
    /// </summary>
    public abstract class DynamicBaseUI<T> : MonoBehaviour where T : DynamicBaseUI<T>
    {
        public static T Inst { get; private set; }

        [SerializeField]
        protected GameObject h_prefab;
        [SerializeField]
        protected GameObject v_prefab;

        protected Game_DeviceOrientation deviceOrientation;

        private bool isEntered;

        private void Awake()
        {
            Inst = (T)this;
            // Starts from the screen's orientation; OnInit may lock it or read it again.
            deviceOrientation = ScreenOrientation();
            OnInit();
        }

        private void Start()
        {
            OnEnterUI();
        }

        private void Update()
        {
            if (isEntered)
            {
                OnUpdate();
            }
        }

        private void OnDestroy()
        {
            if (Inst == this)
            {
                Inst = null;
            }
        }

        /// <summary>
        /// 绑定横竖屏布局，选定当前方向
        /// </summary>
        protected abstract void OnInit();

        /// <summary>
        /// 方向改变后切换布局(deviceOrientation 已是新方向)
        /// </summary>
        protected abstract void OnSwitchDeviceOrientation();

        /// <summary>
        /// 读取当前设备方向
        /// </summary>
        protected virtual Game_DeviceOrientation UpdateDeviceOrientation()
        {
            return ScreenOrientation();
        }

        public virtual void OnEnterUI()
        {
            isEntered = true;
        }

        public virtual void OnExitUI()
        {
            isEntered = false;
        }

        /// <summary>
        /// 每帧：设备方向改变时切换布局
        /// </summary>
        protected virtual void OnUpdate()
        {
            if (deviceOrientation == Game_DeviceOrientation.Lock)
            {
                return;
            }
            var current = UpdateDeviceOrientation();
            if (current != deviceOrientation)
            {
                deviceOrientation = current;
                OnSwitchDeviceOrientation();
            }
        }

        private static Game_DeviceOrientation ScreenOrientation()
        {
            return Screen.width > Screen.height ? Game_DeviceOrientation.H : Game_DeviceOrientation.V;
        }
    }
}
