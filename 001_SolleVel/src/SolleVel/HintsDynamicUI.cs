/*
 * Base for hint layers that may own two layouts, one built from h_prefab and one from v_prefab,
 * and route every widget call through the current bind. OnInit builds a binding for each prefab
 * present; with only one, orientation is locked to it. A switch hides the current layout, waits
 * 0.52 s, copies its visible state into the layout matching deviceOrientation and shows that
 * instead. OnEnterUI re-picks the layout unless locked.
 */
using System.Collections;
using UnityEngine;

namespace SolleVel
{
    public abstract class HintsDynamicUI<T>:DynamicBaseUI<T>where T:HintsDynamicUI<T>
    {
        /// <summary>
        /// Current layout; stays null when neither prefab exists, which the null-conditional calls
        /// in enter and exit tolerate.
        /// </summary>
        protected HintsBind bind=null;
        protected HintsBind_H h_bind = null;
        protected HintsBind_V v_bind = null;
        /// <summary>
        /// Pending switch coroutine, kept so a newer switch can cancel it.
        /// </summary>
        private Coroutine _cor;
        protected override void OnInit()
        {
            if (h_prefab != null)
            {
                h_bind = new HintsBind_H(h_prefab);
            }

            if (v_prefab != null)
            {
                v_bind = new HintsBind_V(v_prefab);
            }
            if (h_bind == null && v_bind == null)
            {
                Debug.LogError("HintsDynamicUI 未绑定任何UI对象!!");
                return;
            }


            if (h_bind == null)
            {
                bind = v_bind;
                deviceOrientation = Game_DeviceOrientation.Lock;
                return;
            }

            if (v_bind == null)
            {
                bind = h_bind;
                deviceOrientation = Game_DeviceOrientation.Lock;
                return;
            }

            // With both layouts, V selects v_bind and every other value selects h_bind.
            deviceOrientation=UpdateDeviceOrientation();
            bind = deviceOrientation == Game_DeviceOrientation.V ? v_bind : h_bind;
        }

        /// <summary>
        /// A second switch within 0.52 s stops the first; the one that finishes copies from the
        /// still-current bind.
        /// </summary>
        protected override void OnSwitchDeviceOrientation()
        {
            if (_cor!=null)
            {
                StopCoroutine(_cor);
            }

            _cor = StartCoroutine(DelaySwitch());
        }

        /// <summary>
        /// The target is chosen after the wait, so it reflects deviceOrientation at that moment.
        /// </summary>
        IEnumerator DelaySwitch()
        {
            bind.SetActive(false);
            yield return new WaitForSeconds(.52f);
            UpdateUIData(deviceOrientation == Game_DeviceOrientation.V ? v_bind : h_bind);
        }
        
        /// <summary>
        /// Copies visibility flags, texts, the progress sprite and the preview texture from the old
        /// layout, then makes the target current and shows it. Callbacks and other fields live on
        /// the component, so they survive the swap.
        /// </summary>
        protected virtual void UpdateUIData(HintsBind targetBind)
        {
            targetBind.obj_popup.SetActive(bind.obj_popup.activeSelf);
            targetBind.obj_copyCode.SetActive(bind.obj_copyCode.activeSelf);
            targetBind.text_code.text = bind.text_code.text;
            targetBind.obj_select.SetActive(bind.obj_select.activeSelf);
            targetBind.text_content.text = bind.text_content.text;
            targetBind.obj_no.SetActive(bind.obj_no.activeSelf);
            targetBind.text_yes.text = bind.text_yes.text;
            targetBind.obj_progress.SetActive(bind.obj_progress.activeSelf);
            targetBind.text_progressB.text = bind.text_progressB.text;
            targetBind.img_progress.sprite = bind.img_progress.sprite;
            targetBind.text_progressW.text = bind.text_progressW.text;
            targetBind.text_progressHint.text = bind.text_progressHint.text;
            targetBind.obj_closeProgress.SetActive(bind.obj_closeProgress.activeSelf);
            targetBind.obj_inputPop.SetActive(bind.obj_inputPop.activeSelf);
            targetBind.text_inputTitle.text = bind.text_inputTitle.text;
            targetBind.inpt_inputContent.text = bind.inpt_inputContent.text;
            targetBind.text_inputHints.text = bind.text_inputHints.text;
            targetBind.text_inputConfirm.text = bind.text_inputConfirm.text;
            targetBind.obj_hint.SetActive(bind.obj_hint.activeSelf);
            targetBind.text_hint.text = bind.text_hint.text;
            targetBind.obj_loading.SetActive(bind.obj_loading.activeSelf);
            targetBind.obj_movie.SetActive(bind.obj_movie.activeSelf);
            targetBind.rimg_moviePreview.texture = bind.rimg_moviePreview.texture;
            targetBind.obj_playerIcon.SetActive(bind.obj_playerIcon.activeSelf);
            targetBind.text_movieProgress.text = bind.text_movieProgress.text;
            bind = targetBind;
            bind.SetActive(true);
        }
        public override void OnEnterUI()
        {
            base.OnEnterUI();
            // When locked, the binding chosen in OnInit is kept.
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
