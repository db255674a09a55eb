using System.IO;
using NatSuite.Recorders;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	// Generate Id:4ff3e2e3-6a5e-4b28-9dc8-71f1b7f9a606
	public class CollectionShareCtrl : BaseUICtrl
	{
		private CollectionShareView view;
		/// <summary>
		/// Empty until the capture callback runs.
		/// </summary>
		public string imgPath;

		protected override void OnInit(IData uiData = null)
		{
			view = View as CollectionShareView;

			view.ReturnBtn.onClick.AddListener(Close);
			view.DownloadBtn.onClick.AddListener(DownloadBtnOnClick);

			base.OnInit(uiData);
		}

		/// <summary>
		/// Saving needs a confirmation first, and it only happens once a captured picture file
		/// exists; before the capture finishes, confirming does nothing.
		/// </summary>
		private void DownloadBtnOnClick()
		{
			DynamicBaseUI<GameHints>.Inst.OpenSelectHint("确定要保存到相册吗？", () =>
			{
				if (File.Exists(imgPath))
				{
					NativeGallery.SaveImageToGallery(imgPath, SysConst.MetaBlaz, Path.GetFileName(imgPath),
						(b, p) =>
						{
							var str = b ? "保存成功！" : "保存失败！";
							DynamicBaseUI<GameHints>.Inst.OpenGameHint(str);
						}
					);
				}
			});
		}

		protected override void OnOpen(IData uiData = null)
		{
			var p = uiData as CollectionShareData;
			view.CollectionImg.texture = p.tex;
			view.CreaterName.text = p.createrName;
			view.TopName.text = p.name;
			view.OwnerName.text = p.ownerName;
			view.NumberingValue.text = p.seqno;
			view.NameText.text = p.name;

			// The capture runs after the texts above are set, so the picture holds this item's
			// data; the file path it gives is kept for saving later, and until then there is none.
			imgPath = null;
			SingletonMono<RectTranCapture>.Inst.Capture(view.Content, (picPath) =>
			{
				imgPath = picPath;
				ShareSDKCtrl.Inst.ShareImgContent(picPath);
			});

			base.OnOpen(p);
		}
	}
}
