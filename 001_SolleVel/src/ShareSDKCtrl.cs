/*
 * Wraps the ShareSDK component on the same GameObject for sharing a local image. Awake publishes
 * the instance through Inst. Start fetches ShareSDK and MobSDK and submits the policy grant
 * result, so ShareImgContent needs Start to have run first. A missing file is only logged; an
 * existing one opens the platform list with the app title set as the share title.
 */
using cn.sharesdk.unity3d;
using UnityEngine;
using System.IO;
using System;


public class ShareSDKCtrl : MonoBehaviour {
    static ShareSDKCtrl inst;

    private ShareSDK ssdk;
    MobSDK mobsdk;
    private Action sharecallback;
    public static ShareSDKCtrl Inst { get { return inst; } }

    #region 周期方法

    /// <summary>
    /// 声明自己对象
    /// </summary>
    private void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// 初始化调用分享组件
    /// </summary>
    private void Start()
    {
        ssdk = this.gameObject.GetComponent<ShareSDK>();
        mobsdk = this.gameObject.GetComponent<MobSDK>();
        Debug.Log("mobsdk submitPolicyGrantResult======> " + mobsdk.submitPolicyGrantResult(true).ToString());
    }
    #endregion


    /// <summary>
    /// 分享目录图片
    /// </summary>
    /// <param name="imgPath">路径</param>
    public void ShareImgContent(string imgPath)
    {
        ShareContent content = new ShareContent();
        content.SetTitle(SolleVel.SysConst.MetaBlaz);

        if (File.Exists(imgPath))
        {
            Debug.Log("开始分享图片：" + imgPath);
            content.SetImagePath(imgPath);
            content.SetShareType(ContentType.Image);
            ssdk.ShowPlatformList(null, content, 100, 100);
        }
        else
        {
            Debug.Log("该图片不存在：" + imgPath);
        }
    }


}
