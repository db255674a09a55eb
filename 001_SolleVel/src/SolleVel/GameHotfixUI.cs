/*
 * Binds the startup screen's widgets from a horizontal and a vertical prefab and keeps one of them
 * active as bind. With only one prefab present, that one is used and orientation is locked. With
 * both, the current orientation picks the bind, and an orientation change hides it, waits, copies
 * the visible state across and shows the other layout. Subclasses write only through bind, so they
 * work with either layout.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class HotfixBind_H : HotfixBind
    {
        public HotfixBind_H(GameObject prefab) : base(prefab)
        {

        }


        public override void BindPrefab()
        {
            base.BindPrefab();
        }
    }

    public class HotfixBind_V : HotfixBind
    {
        public HotfixBind_V(GameObject prefab) : base(prefab)
        {

        }


        public override void BindPrefab()
        {
            base.BindPrefab();
            
            // Each lookup starts from the prefab through Root, and Find matches exact child names,
            // so renaming a node in the vertical prefab breaks its binding.
            obj_Loading = prefab.transform.Find("Root").Find("obj_Loading").gameObject;
            text_LoadWord = prefab.transform.Find("Root").Find("obj_Loading").Find("text_LoadWord").GetComponent<Text>();
            obj_Progress = prefab.transform.Find("Root").Find("obj_Progress").gameObject;
            text_provalue_b = prefab.transform.Find("Root").Find("obj_Progress").Find("text_provalue_b").GetComponent<Text>();
            img_progress = prefab.transform.Find("Root").Find("obj_Progress").Find("img_progress").GetComponent<Image>();
            text_provalue_w = prefab.transform.Find("Root").Find("obj_Progress").Find("img_progress").Find("text_provalue_w").GetComponent<Text>();
          
        }
    }


    public class HotfixBind : DynamicBaseBinding
    {
        public GameObject obj_Loading;
        public Text text_LoadWord;
        public GameObject obj_Progress;
        public Text text_provalue_b;
        public Image img_progress;
        public Text text_provalue_w;
        

        public HotfixBind(GameObject prefab) : base(prefab)
        {

        }
    }

    public abstract class HotfixDynamicUI<T> : DynamicBaseUI<T> where T : HotfixDynamicUI<T>
    {
        /// <summary>
        /// bind points at h_bind or v_bind, or stays null when neither prefab exists.
        /// </summary>
        protected HotfixBind bind = null;

        protected HotfixBind_H h_bind;
        protected HotfixBind_V v_bind;

        protected override void OnInit()
        {
            if (this.h_prefab != null)
            {
                this.h_bind = new HotfixBind_H(this.h_prefab);
            }
            if (this.v_prefab != null)
            {
                this.v_bind = new HotfixBind_V(this.v_prefab);
            }
            // With no prefab, bind stays null and orientation is left unchanged; OnEnterUI and
            // OnExitUI then skip it through their null checks.
            if (h_bind == null && v_bind == null)
            {
                Debug.LogError("HotfixDynamicUI 未绑定任何UI对象!!");
                return;
            }
            if (h_bind == null)
            {
                this.bind = this.v_bind;
                // Lock makes OnEnterUI keep the only available bind instead of re-evaluating
                // orientation.
                this.deviceOrientation = Game_DeviceOrientation.Lock;
                return;
            }
            if (v_bind == null)
            {
                this.bind = this.h_bind;
                this.deviceOrientation = Game_DeviceOrientation.Lock;
                return;
            }
            // With both prefabs present, V selects the vertical bind and any other orientation the
            // horizontal one.
            this.deviceOrientation = UpdateDeviceOrientation();
            this.bind = (this.deviceOrientation == Game_DeviceOrientation.V ? this.v_bind : this.h_bind);
        }


        Coroutine _cor;
        protected override void OnSwitchDeviceOrientation()
        {
            // Stopping the pending switch means a quick series of orientation changes applies only
            // the last one.
            if (_cor != null)
            {
                StopCoroutine(_cor);
            }
            _cor = StartCoroutine(DelaySwitch());
        }

        private IEnumerator DelaySwitch()
        {
            this.bind.SetActive(false);

            // The old layout stays hidden for 0.52 seconds before the target layout is filled and
            // shown.
            yield return new WaitForSeconds(0.52f);
            this.UpdateUIData((this.deviceOrientation == Game_DeviceOrientation.V ? this.v_bind : this.h_bind));
        }


        protected virtual void UpdateUIData(HotfixBind targetBind)
        {

            // Values are read from this.bind, which still refers to the outgoing layout until the
            // assignment below.
            targetBind.obj_Loading.SetActive(this.bind.obj_Loading.activeSelf);
            targetBind.text_LoadWord.text = this.bind.text_LoadWord.text;

            targetBind.obj_Progress.SetActive(this.bind.obj_Progress.activeSelf);
            targetBind.text_provalue_b.text = this.bind.text_provalue_b.text;
            targetBind.img_progress.sprite = this.bind.img_progress.sprite;
            targetBind.text_provalue_w.text = this.bind.text_provalue_w.text;

            this.bind = targetBind;
            this.bind.SetActive(true);
        }

        public override void OnEnterUI()
        {
            base.OnEnterUI();
            // Unless locked, orientation is re-read on every entry, so returning to the screen
            // shows the layout that matches the device.
            if (this.deviceOrientation != Game_DeviceOrientation.Lock)
            {
                this.deviceOrientation = UpdateDeviceOrientation();

                this.bind = (this.deviceOrientation == Game_DeviceOrientation.V ? this.v_bind : this.h_bind);
            }
            this.bind?.SetActive(true);
        }

        public override void OnExitUI()
        {
            base.OnExitUI();
            this.bind?.SetActive(false);
        }
    }
}
