/*
 * Phone login screen. Requesting an SMS code needs a phone number and a graphic check code, and
 * after a request error further requests are blocked for about one second by a timer counted in
 * Update. Logging in needs a phone, an SMS code and the agreement toggle; success chains a
 * user-info fetch and then loads the main scene, with a loading overlay shown until that finishes
 * or an error handler closes it.
 */
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SolleVel
{
    
	public class LoginUICtrl : BaseUICtrl
    {
        LoginUIView view;
        
        /// <summary>
        /// Gate for code requests; false after a request error until Update has counted past limit
        /// seconds.
        /// </summary>
        bool canUpdate = true;
        float count;
        /// <summary>
        /// Cooldown length in seconds, compared against count.
        /// </summary>
        float limit = 1;
        protected override void OnInit(IData uiData = null)
        {
            view = View as LoginUIView;
            
            view.GetCodeBtn.onClick.AddListener(GetCodeBtnOnClick);
            view.LoginBtn.onClick.AddListener(LoginBtnOnClick);
            view.ConfirmToggle.onValueChanged.AddListener(ConfirmToggleOnValueChanged);
            view.UserAgreementBtn.onClick.AddListener(UserAgreementBtnOnClick);
            view.PrivacyPolicyBtn.onClick.AddListener(PrivacyPolicyBtnOnClick);
            
            base.OnInit(uiData);
        }

        protected override void OnOpen(IData uiData = null)
        {
            // Reopening clears any cooldown left from a previous visit.
            canUpdate = true;
            count = 0;
            base.OnOpen(uiData);
        }
        
        void GetCodeBtnOnClick()
        {
            string phone = view.PhoneInpt.text;
            if (string.IsNullOrEmpty(phone))
            {
                view.ErrorTip.Show("请输入手机号！");
                return;
            }

            string ranCode = view.CheckCodeInpt.text;
            if (string.IsNullOrEmpty(ranCode))
            {
                view.ErrorTip.Show("请输入图形验证码！");
                return;
            }

            // Checked after input validation, so empty fields still show their hints during the
            // cooldown.
            if (!canUpdate)
                return;
            
            // On success the code button starts its countdown; the texture callback refreshes the
            // graphic check-code image.
            Singleton<LoginComMsgLogic>.Inst.GetMoblieCodeAndRanCode(
                phone, ranCode,
                (CodeData data) =>
                {
                    view.GetCodeBtn.CountDown();
                }, 
                (Texture2D tex) =>
                {
                    view.GetCheckCodeBtn.SetCodeImg(tex);
                }, 
                GetMoblieCodeErrorHandle);
        }

        void GetMoblieCodeErrorHandle(string code, string value)
        {
            // Only the one listed code gets the fixed hint, other codes show the server's text;
            // every error then starts the cooldown.
            var hints = code.Equals("20100101002") ? "图形校验码有误" : value;
            view.ErrorTip.Show(hints);
            canUpdate = false;
        }
        
        /// <summary>
        /// Counts frame time only while blocked. At about 0.016 s per frame, count passes 1 after
        /// roughly 63 frames, then the gate reopens and count resets to 0.
        /// </summary>
        private void Update() 
        {
            if(!canUpdate)
            {
                count += Time.deltaTime;

                if(count > limit)
                {
                    canUpdate = true;
                    count = 0;
                }
            }
        }
        
        void UserAgreementBtnOnClick()
        {
            view.UserAgreementPage.Open();
        }

        void PrivacyPolicyBtnOnClick()
        {
            view.PrivacyPolicyPage.Open();
        }
        
        void ConfirmToggleOnValueChanged(bool value)
        {
            // Swaps the toggle's sprite to the checked or unchecked image so it matches the new
            // state.
            view.ConfirmToggle.image.sprite = value ? view.CheckImg.sprite : view.UnCheckImg.sprite;
        }
        
        void LoginBtnOnClick()
        {
            string phone = view.PhoneInpt.text;
            string vcode = view.CodeInpt.text;
            // An empty openid is sent with the login request.
            string openid = "";
            bool confirmToggle = view.ConfirmToggle.isOn;
            if (string.IsNullOrEmpty(phone))
            {
                view.ErrorTip.Show("您输入的手机号有误，请重新输入。");
                return;
            }

            if (string.IsNullOrEmpty(vcode))
            {
                view.ErrorTip.Show("您输入的验证码有误，请重新输入。");
                return;
            }

            // Checks run in order phone, code, agreement, and the first failure stops with its own
            // hint.
            if (!confirmToggle)
            {
                view.ErrorTip.Show("登录前需勾选同意！");
                return;
            }
            // The overlay is closed in the user-info success callback and in both error handlers.
            DynamicBaseUI<GameHints>.Inst.OpenLoading();
            Singleton<LoginComMsgLogic>.Inst.UserLogin(phone, vcode, openid,
                // 登录成功
                (S2C_Login_Data.S2C_Data data) =>
                {
                    string openId = data.openid;
                    Singleton<UserInfoComMsgLogic>.Inst.GetUserInfo(openId,
                        // 获取用户信息成功
                        (S2C_GetUserInfoByOpenId_Data.S2C_Data data) =>
                        {
                            DynamicBaseUI<GameHints>.Inst.CloseLoading();
                            SingletonMono<SceneLoader>.Inst.Load(SceneName.MAIN);
                        },
                        // 获取用户信息失败
                        GetUserInfoErrorHandle);
                }, 
                // 登录失败
                UserLoginErrorHandle);
        }

        void GetUserInfoErrorHandle(string code, string value)
        {
            DynamicBaseUI<GameHints>.Inst.CloseLoading();
            Debug.Log("登录失败：[" + code + "]" + value);
            view.ErrorTip.Show("登录失败：" + value);
        }
        
        void UserLoginErrorHandle(string code, string value)
        {
            DynamicBaseUI<GameHints>.Inst.CloseLoading();
            Debug.Log("登录失败：[" + code + "]" + value);
            view.ErrorTip.Show("登录失败：" + value);
        }
    }
}
