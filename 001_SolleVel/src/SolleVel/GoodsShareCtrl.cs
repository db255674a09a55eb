/*
 * Share panel for one goods item. OnOpen shows the goods image and name, captures the Content area
 * to a picture through RectTranCapture, keeps the file path and passes it to ShareSDKCtrl for
 * sharing. The download button asks for confirmation, then saves that file to the gallery and
 * reports the result.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class GoodsShareCtrl : BaseUICtrl
    {
        GoodsShareView view;

        //发布分享图的路径
        public string imgPath;
        protected override void OnInit(IData uiData = null)
        {
            view = View as GoodsShareView;
            view.ReturnBtn.onClick.AddListener(()=> { Close(); });
            view.DownloadBtn.onClick.AddListener(DownloadBtnOnClick);
            base.OnInit(uiData);
        }

        /// <summary>
        /// 提醒用户下载到相册
        /// </summary>
        private void DownloadBtnOnClick()
        {
            DynamicBaseUI<GameHints>.Inst.OpenSelectHint("确定要保存到相册吗？", () =>
            {
                // imgPath is set only by the capture callback; until then it is null, File.Exists
                // returns false and confirming does nothing.
                if (System.IO.File.Exists(imgPath))
                {
                    // Saved under the SysConst.MetaBlaz album with the captured file's own name.
                    NativeGallery.SaveImageToGallery(imgPath, SysConst.MetaBlaz, System.IO.Path.GetFileName(imgPath), (bool b, string p) =>
                    {
                        string str = b ? "保存成功！" : "保存失败！";
                        DynamicBaseUI<GameHints>.Inst.OpenGameHint(str);
                    });
                }
            }, null);
        }

        /// <summary>
        /// 分享出预览图
        /// </summary>
        /// <param name="uiData"></param>
        protected override void OnOpen(IData uiData = null)
        {
            GoodsShareData goodsShareData = uiData as GoodsShareData;
            view.GoodsImg.texture = goodsShareData.tex;
            view.NameText.text = goodsShareData.name;

            SingletonMono<RectTranCapture>.Inst.Capture(view.Content, (string picPath) => {
                imgPath = picPath;//给下载图片提供数据
                ShareSDKCtrl.Inst.ShareImgContent(picPath);
            });

            base.OnOpen(goodsShareData);
        }

    }
    
}
