/*
 * Follows the same pattern for the login form: it binds widgets from a horizontal and a vertical
 * prefab and keeps one as bind. On an orientation change it copies the entered text, the error
 * text and the auto-login toggle to the other layout after a short delay. With only one prefab
 * present, orientation is locked to it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class LoginBind_H : LoginBind
    {
        public LoginBind_H(GameObject prefab) : base(prefab)
        {

        }


        public override void BindPrefab()
        {
            base.BindPrefab();

        }
    }

    public class LoginBind_V : LoginBind
    {
        public LoginBind_V(GameObject prefab) : base(prefab)
        {

        }


        public override void BindPrefab()
        {
            base.BindPrefab();
            // Find compares names exactly, so these strings, spacing and spelling included, must
            // equal the vertical prefab's object names; a mismatch makes Find return null, and the
            // next access throws.
            obj_staffMask = prefab.transform.Find("Input").Find("Tag").Find("Staff ").Find("obj_staffMask").gameObject;
            obj_agentMask = prefab.transform.Find("Input").Find("Tag").Find("Agent").Find("obj_agentMask").gameObject;
            inpt_account = prefab.transform.Find("Input").Find("Account").Find("inpt_account").GetComponent<InputField>();
            inpt_password = prefab.transform.Find("Input").Find("Passowrd").Find("inpt_password").GetComponent<InputField>();
            obj_jobId = prefab.transform.Find("Input").Find("obj_jobId").gameObject;
            inpt_jobId = prefab.transform.Find("Input").Find("obj_jobId").Find("inpt_jobId").GetComponent<InputField>();
            text_err = prefab.transform.Find("Input").Find("text_err").GetComponent<Text>();
            // The toggle and the login button sit directly under the prefab root rather than under
            // Input.
            tog_autoLogin = prefab.transform.Find("tog_autoLogin").GetComponent<Toggle>();
            btn_login = prefab.transform.Find("btn_login").GetComponent<Button>();
        }
    }

    public class LoginBind : DynamicBaseBinding
    {
        public GameObject obj_staffMask;
        public GameObject obj_agentMask;
        public InputField inpt_account;
        public InputField inpt_password;
        public GameObject obj_jobId;
        public InputField inpt_jobId;
        public Text text_err;
        public Toggle tog_autoLogin;
        public Button btn_login;

        public LoginBind(GameObject prefab) : base(prefab)
        {

        }
    }

    public abstract class LoginDynamicUI<T> : DynamicBaseUI<T> where T : LoginDynamicUI<T>
    {
        /// <summary>
        /// Every read and write goes through bind, which is h_bind, v_bind or null.
        /// </summary>
        protected LoginBind bind = null;

        protected LoginBind_H h_bind;
        protected LoginBind_V v_bind;

        protected override void OnInit()
        {
            if (this.h_prefab != null)
            {
                this.h_bind = new LoginBind_H(this.h_prefab);
            }
            if (this.v_prefab != null)
            {
                this.v_bind = new LoginBind_V(this.v_prefab);
            }
            // With no prefab bound, an error is logged and bind stays null.
            if (h_bind == null && v_bind == null)
            {
                Debug.LogError("LoginDynamicUI 未绑定任何UI对象!!");
                return;
            }
            if (h_bind == null)
            {
                this.bind = this.v_bind;
                // A single prefab locks orientation, so OnEnterUI keeps that bind.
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
            // Restarting the coroutine discards a pending switch, so only the latest orientation
            // is applied.
            if (_cor != null)
            {
                StopCoroutine(_cor);
            }
            _cor = StartCoroutine(DelaySwitch());
        }

        private IEnumerator DelaySwitch()
        {
            this.bind.SetActive(false);
                
            yield return new WaitForSeconds(0.52f);
            this.UpdateUIData((this.deviceOrientation == Game_DeviceOrientation.V ? this.v_bind : this.h_bind));
        }


        protected virtual void UpdateUIData(LoginBind targetBind)
        {
            // Values are copied from the outgoing bind before it is replaced, so the typed
            // account, password, job id, error text and toggle state carry over to the new layout.
            targetBind.inpt_account.text = this.bind.inpt_account.text;
            targetBind.inpt_password.text = this.bind.inpt_password.text;
            targetBind.inpt_jobId.text = this.bind.inpt_jobId.text;
            targetBind.text_err.text = this.bind.text_err.text;
            targetBind.tog_autoLogin.isOn = this.bind.tog_autoLogin.isOn;
            this.bind = targetBind;
            this.bind.SetActive(true);
        }

        public override void OnEnterUI()
        {
            base.OnEnterUI();
            // Unless locked, orientation is re-read on every entry, so returning to the screen
            // picks the layout that matches the device.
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
