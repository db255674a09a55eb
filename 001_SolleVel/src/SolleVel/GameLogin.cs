/*
 * Runs the login screen: it can restore the last saved account into the form, switch between
 * internal and external user types, and move to the Home scene on LoginGame. The last login and a
 * penalty timestamp are kept as files under persistentDataPath. GameLoginData holds the chosen
 * type, login state, user data and head texture as static fields that other scenes can read.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SolleVel
{
    public class GameLogin : LoginDynamicUI<GameLogin>
    {
        UserLoginData _lastLoginData;
        public static string LastDataUrl
        {
            get
            {
                return Application.persistentDataPath + "/lastUser.t";
            }
        }

        long _penaltyTime; //惩罚时间
        public static string PenaltyTimeUrl
        {
            get
            {
                return Application.persistentDataPath + "/penaltyTime.t";
            }
        }
        int _loginCount;
        /// <summary>
        /// Seconds left until _penaltyTime. For a penalty at 1000 and a current stamp of 940 it is
        /// 60, and it goes negative once that time has passed.
        /// </summary>
        long loginCd { get { return _penaltyTime - GetTimeStamp(); } }

        private void Start()
        {
            OnEnterUI();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
        }

        public override void OnEnterUI()
        {
            base.OnEnterUI();
        }
        private void ReadLastLoginData()
        {
            // userType 0 restores the job id and selects the internal type, and any other value
            // selects external. A missing file selects internal, while a file that reads back as
            // null leaves the form unchanged.
            if (IOUtil.ExistsFile(LastDataUrl))
            {
                _lastLoginData = IOUtil.ReadFileJson<UserLoginData>(LastDataUrl);
                if (_lastLoginData != null)
                {
                    bind.inpt_account.text = _lastLoginData.account;
                    bind.inpt_password.text = _lastLoginData.password;
                    
                    bind.tog_autoLogin.isOn = _lastLoginData.autoLogin;
                    if (_lastLoginData.userType == 0)
                    {
                        bind.inpt_jobId.text = _lastLoginData.jobId;
                        SwitchTypeToInternal();
                    }
                    else
                    {
                        SwitchTypeToExternal();
                    }
                }
            }
            else
            {
                SwitchTypeToInternal();
            }
        }

        private void SaveLastLoginData()
        {
            if (_lastLoginData != null)
            {
                IOUtil.WriteFile(LastDataUrl, _lastLoginData);
            }
        }

        private void ReadPenaltyTimeData()
        {
            if (IOUtil.ExistsFile(PenaltyTimeUrl))
            {
                // long.Parse throws if the file holds anything but an integer; a missing file
                // leaves _penaltyTime at 0.
                _penaltyTime = long.Parse(IOUtil.ReadFile(PenaltyTimeUrl));
            }
        }

        private void SavePenaltyTimeData()
        {
            IOUtil.WriteFile(PenaltyTimeUrl, _penaltyTime.ToString());
        }

        public void LoginGame()
        {
            // The State flag stops a second call from starting another scene load while one is
            // under way.
            if (GameLoginData.State == LoginState.Login)
            {
                return;
            }
            // External users are refused with a message and State is left unchanged, so they can
            // try again after switching type.
            if(GameLoginData.Type == LoginType.External)
            {
                SetErrData("您无权登录，请切回员工类型登录");
                return;
            }
            GameLoginData.State = LoginState.Login;
            StartCoroutine(OpenModuleCoreScene());
        }

        private void LoginToGame()
        {
           
        }

        private IEnumerator OpenModuleCoreScene()
        {
            // Single mode replaces the loaded scenes; the loop yields each frame until the load
            // finishes.
            var async = SceneManager.LoadSceneAsync("Home", LoadSceneMode.Single);
            while (!async.isDone)
            {
                yield return 1;
            }
        }

        private void SetErrData(string data)
        {
            bind.text_err.text = data;
            // Passing null clears the message and hides the text object.
            bind.text_err.gameObject.SetActive(data != null);
        }

        public void SwitchTypeToInternal()
        {
            GameLoginData.Type = LoginType.Internal;
            // The internal type hides the staff mask and shows the agent mask and the job id
            // field; SwitchTypeToExternal does the reverse, and both clear any error.
            bind.obj_staffMask.SetActive(false);
            bind.obj_agentMask.SetActive(true);
            bind.obj_jobId.SetActive(true);
            SetErrData(null);
        }

        public void SwitchTypeToExternal()
        {
            GameLoginData.Type = LoginType.External;
            bind.obj_staffMask.SetActive(true);
            bind.obj_agentMask.SetActive(false);
            bind.obj_jobId.SetActive(false);
            SetErrData(null);
        }

        public long GetTimeStamp()
        {
            // Seconds since 1970-01-01 taken from local time through DateTime.Now, so the value
            // shifts with the device's time zone.
            return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
        }
    }

    /// <summary>
    /// Static fields outlive scene loads, and every reader shares the same values.
    /// </summary>
    public static class GameLoginData
    {
        public static LoginType Type;
        public static LoginState State;
        public static UserLoginData Data;

        public static Texture2D Head;
    }
    public class UserLoginData
    {
        /// <summary>
        /// 0内部员工1外部员工
        /// </summary>
        public int userType;
        /// <summary>
        /// 工号or本土合作伙伴账号
        /// </summary>
        public string account;
        /// <summary>
        /// 密码
        /// </summary>
        public string password;
        /// <summary>
        /// 工号or本土合作伙伴账号
        /// </summary>
        public string jobId;
        /// <summary>
        /// 自动登录
        /// </summary>
        public bool autoLogin;
    }
}
