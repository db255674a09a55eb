/*
 * Login requests: fetching a phone verification code, logging in, and downloading the image
 * captcha. Each method builds a request message, sends it, and routes the reply either to the
 * caller's error handler or to its success callback. A successful login is first stored in the
 * app's LoginDataMgr. A phone code request refreshes the captcha image through GetImgCode after
 * any reply it receives.
 */
using System;
using UnityEngine;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// 登录的逻辑层
    /// </summary>
    public class LoginComMsgLogic : Singleton<LoginComMsgLogic>
    {
        /// <summary>
        /// 获取手机验证码
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="succAction"></param>
        /// <param name="errAction"></param>
        [Obsolete("参数更改，不能使用这个函数，请使用函数 GetMoblieCodeAndRanCode")]
        public void GetMoblieCode(string phone, Action<CodeData> succAction, ErrCodeEventHandle errAction = null) {
            // Kept only for the Obsolete marker: it logs a warning and never calls succAction or
            // errAction.
            Debug.LogWarning("参数更改，不能使用这个函数，请使用函数 GetMoblieCodeAndRanCode");
        }
        /// <summary>
        /// 获取手机验证码 
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="rancode"></param>
        /// <param name="succAction"></param>
        /// <param name="imgCall"></param>
        /// <param name="errAction"></param>
        public void GetMoblieCodeAndRanCode(string phone,string rancode,Action<CodeData> succAction , Action<Texture2D> imgCall,ErrCodeEventHandle errAction = null) {
            C2S_Vcode_Msg msg = new C2S_Vcode_Msg(new C2S_Vcode_Data(phone, rancode));
            // GetImgCode runs in the null, failure and success branches alike, so the captcha is
            // replaced after each reply; the transport error handler below does not fetch a new
            // one.
            msg.Send((data) => {
                if (data == null) {
                    GetImgCode(imgCall);
                    return;  
                } 
                if (!data.success) {
                    GetImgCode(imgCall);
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                GetImgCode(imgCall);
                // Only phone and code are copied from the reply into CodeData.
                var single = new CodeData() {
                    phone = data.data.phone,
                    code = data.data.code
                };
                succAction?.Invoke(single);
            }, (code,value)=> {
                errAction?.Invoke(code, value);
            });
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="vcode"></param>
        /// <param name="opendId"></param>
        /// <param name="succAction"></param>
        /// <param name="errAction"></param>
        public void UserLogin(string phone, string vcode,string opendId, Action<S2C_Login_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null) {
            var msg = new C2S_Login_Msg(new C2S_Login_Data(vcode, phone, opendId));
            msg.Send((data) => {
                if (data == null) return;
                if (!data.success) {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                // Stored before succAction runs, so the callback can already read
                // ldMgr.userLoginData.
                Singleton<AppDataMgr>.Inst.ldMgr.SetData(data.data);
                succAction?.Invoke(data.data);
            }, errAction);
        }

        /// <summary>
        /// 每次进入获取图片验证码 引导页，签到页面，登录页面，注册界面
        /// </summary>
        public void GetImgCode(System.Action<Texture2D> finishAction) {
            C2S_ImgCode_Msg msg = new C2S_ImgCode_Msg(new C2S_ImgCode_Data());
            // The current timestamp is appended as the data query value, giving each fetch a
            // distinct url.
            var url = string.Format("{0}?data={1}",msg.GetRequestUri(),FunUtils.DateTimeToStamp(DateTime.Now));
            // Every captcha is written to the same file, replacing the previous one.
            var savePath = PathUtil.GetPersistentDataPath(CommondConst.noralres,"ImgCode");
            FunUtils.AsyncDownLoadRes(url, savePath, () => {
                
                // If the download leaves no file, only a warning is logged and finishAction is
                // never called.
                if (FileUtil.ExistsFile(savePath)) {
                    FunUtils.AsyncLoadTextureRes(savePath, (tex) => {
                        finishAction?.Invoke(tex);
                    });
                }
                else
                {
                    Debug.LogWarning("文件 " + savePath + " 不存在");
                }
            });
        }
    }
}
