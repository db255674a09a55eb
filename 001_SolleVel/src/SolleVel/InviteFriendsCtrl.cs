/*
 * Drives the invite-friends page. On open it hides the main menu, resets to the explanation tab
 * and the invite list, and fetches share info. When that info arrives it fills the explanation
 * text, the invited-friends list and the share picture, and then draws a QR code of the share
 * path. The invite button swaps to the QR page and captures it to an image file, which is passed
 * to the share SDK; the download button later saves that same file to the gallery. Friend rows are
 * kept in mFirendList and reused across refreshes. The return button first steps back from the QR
 * page, and only closes the page when pressed from the list view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using UIKit;
using QFramework;
using ZXing;
using ZXing.QrCode;

namespace SolleVel
{
    public class InviteFriendsCtrl : BaseUICtrl
    {
        InviteFriendsView view;

        /// <summary>
        /// Listeners are bound here; each open only resets page state and requests fresh data.
        /// </summary>
        protected override void OnInit(IData uiData = null)
        {
            base.OnInit(uiData);
            view = View as InviteFriendsView;
            InitBtnEvent();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }
        protected override void OnOpen(IData uiData = null)
        {
            base.OnOpen(uiData);
            // The menu stays hidden while this page is up and is reopened by HidePage.
            UIMgr.Inst.MenuUI.Close();
            InitComState();
            RequestShareInfo();
        }

        // 边缘监听返回键
        void EgdeBackMainInvaPage()
        {
            // Back from the QR page returns to the invite list; from anywhere else it leaves the
            // page.
            if (view.InviteQrCodePage.gameObject.activeSelf)
            {
                ShowMainInvaPage(); return;
            }

            HidePage();
        }
        void ShowMainInvaPage()
        {
            SetInivateListState(true);
            SetInivateQrCodeState(false);
        }
        void HidePage()
        {
            // 回页面初始化
            ShowTableState(true);
            // The tab markers are reset here because InitComState on open resets only the scroll
            // views, not the markers.
            BtnFlagState(true);

            Close();
            UIMgr.Inst.MenuUI.Open();

        }

        void InitBtnEvent()
        {
            view.InviteBtn.onClick.RemoveAllListeners();
            view.InviteBtn.onClick.AddListener(InviteBtnClick);

            view.ExplainBtn.onClick.RemoveAllListeners();
            view.ExplainBtn.onClick.AddListener(ExplainBtnClick);

            view.FirendsListBtn.onClick.RemoveAllListeners();
            view.FirendsListBtn.onClick.AddListener(FirendsListBtnClick);

            view.ReturnBtn.onClick.RemoveAllListeners();
            view.ReturnBtn.onClick.AddListener(()=> { EgdeBackMainInvaPage(); });

            view.DownloadBtn.onClick.AddListener(() => { DownloadBtnOnClick(); });
        }

        void InviteBtnClick()
        {
            SetInivateListState(false);
            SetInivateQrCodeState(true);
            
            // The capture runs after the QR page is made active, since it snapshots
            // InviteQrCodePage.
            CaptureTargetScreen();
        }
        void ExplainBtnClick()
        {
            ShowTableState(true);
            BtnFlagState(true);
        }
        void FirendsListBtnClick()
        {
            ShowTableState(false);
            BtnFlagState(false);

            RefFirendList();
        }
        void BtnFlagState(bool state)
        {
            // Child index 1 of the two tab buttons is toggled in opposite ways, so only one tab
            // shows it at a time.
            view.ExplainBtn.transform.GetChild(1).gameObject.SetActive(state);
            view.FirendsListBtn.transform.GetChild(1).gameObject.SetActive(!state);
        }
        void InitComState()
        {
            ShowTableState(true);

            SetInivateListState(true);
            SetInivateQrCodeState(false);
        }
        void ShowTableState(bool state)
        {
            // True shows the explanation scroll view and hides the friend list; false does the
            // reverse.
            SetExplainSCVState(state);
            SetFirendInfoSCVState(!state);
        }
        void SetInivateListState(bool state)
        {
            view.InviteListPage.gameObject.SetActive(state);

        }
        void SetInivateQrCodeState(bool state)
        {
            // The download button is shown and hidden together with the QR page.
            view.DownloadBtn.gameObject.SetActive(state);
            view.InviteQrCodePage.gameObject.SetActive(state);

        }
        void SetExplainSCVState(bool state)
        {
            view.ExplainScrollView.gameObject.SetActive(state);
        }
        void SetFirendInfoSCVState(bool state)
        {
            view.FirendInfoScrollView.gameObject.SetActive(state);
        }

        void RequestShareInfo()
        {
            var openId = AppDataMgr.Inst.udMgr.userInfoData.openid;

            // The success callback ignores its argument and fills all three sections from data
            // held on AppDataMgr.Inst.udMgr.
            UserInfoComMsgLogic.Inst.GetShareInfo(openId,
                (data) =>
                {
                    SetExplainWord();
                    CreateFirendList(); 
                    SetMidSharePic();
                },
                GetShareInfoErrorHandle);
        }

        void GetShareInfoErrorHandle(string code, string value)
        {
            // Closes any loading indicator and shows a network-error hint; the page keeps its
            // current content.
            GameHints.Inst.CloseLoading();

            GameHints.Inst.OpenGameHint("网络异常,请重试！");
        }

        void SetExplainWord()
        {
            view.Explain_text.text = AppDataMgr.Inst.udMgr.shareListData.shareText;

            // Forces an immediate layout pass so the content size matches the new text.
            LayoutRebuilder.ForceRebuildLayoutImmediate(view.ExplainContent.GetComponent<RectTransform>());
        }

        void RefFirendList()
        {
            var openId = AppDataMgr.Inst.udMgr.userInfoData.openid;
            // Share info is fetched again each time the friends tab opens, and only the list is
            // rebuilt.
            UserInfoComMsgLogic.Inst.GetShareInfo(openId,
                (data) =>
                {
                    CreateFirendList();
                },
                GetShareInfoErrorHandle);
        }
        void CreateFirendList()
        {
            var FirendInfoList = AppDataMgr.Inst.udMgr.backInfoList;
            var listNum = FirendInfoList.Count;
            // The empty-list tip is shown only when backInfoList has no entries.
            view.NoFirendsTips_img.gameObject.SetActive(0 == listNum);

            // Every existing row is hidden first and only the first listNum are reactivated below,
            // so extra rows left from a longer earlier list stay hidden.
            for (int i = 0; i < view.FirendInfoContent.childCount; i++)
            {
                var tChild = view.FirendInfoContent.GetChild(i);
                tChild.gameObject.SetActive(false);
            }

            for (int i = 0; i < listNum; i++)
            {
                GameObject tObj = null;
                // Rows are reused by index and cloned from FirendInfoItem only when the list
                // grows; with 3 pooled rows and 5 friends, rows 0 to 2 are reused and 2 new ones
                // are made.
                if (mFirendList.Count > i)
                {
                    tObj = mFirendList[i];
                }else
                {
                    tObj = MonoBehaviour.Instantiate(view.FirendInfoItem.gameObject);
                    tObj.transform.SetParent(view.FirendInfoContent);
                    mFirendList.Add(tObj);
                }
                // The scale is reset because SetParent keeps the world scale by default, which can
                // change the clone's local scale.
                tObj.transform.localScale = Vector3.one;
                tObj.SetActive(true);

                // Children are found by name on each row, so the item template must contain
                // HeadPic_img, Phone_text, Time_text and State.
                RawImage headPic_img = tObj.transform.Find("HeadPic_img").GetComponent<RawImage>();
                Text phone_text = tObj.transform.Find("Phone_text").GetComponent<Text>();
                Text time_text = tObj.transform.Find("Time_text").GetComponent<Text>();
                Transform state_tran = tObj.transform.Find("State");

                FirendInfoCollect tData = FirendInfoList[i];
                headPic_img.texture = tData.headpic;
                phone_text.text = tData.si.phone;
                time_text.text = tData.si.createdAt;
                // A checkstate of 0 shows State child 0; any other value shows child 1.
                var unverified = (tData.si.checkstate == 0);
                state_tran.GetChild(0).gameObject.SetActive(unverified);
                state_tran.GetChild(1).gameObject.SetActive(!unverified);
            }
        }
        void SetMidSharePic()
        {
            var picUrl = AppDataMgr.Inst.udMgr.shareListData.shareImgUrl;
            var openId = AppDataMgr.Inst.udMgr.userInfoData.openid;
            // The QR code is generated inside this callback, only after the share image has been
            // set.
            PageFileResMgr.Inst.LoadLocalImgFile(openId, picUrl, (tex) =>
            {
                view.Adv_img.texture = tex;
                // SetNativeSize resizes the image to the loaded texture's pixel size.
                view.Adv_img.SetNativeSize();
                view.Adv_img.gameObject.SetActive(true);

                CreateQrCode();
            }, true);
        }
        /// <summary>
        /// Uses ZXing to render the text as QR pixels of the given size; the returned Color32 array
        /// is written straight into a texture of the same width and height.
        /// </summary>
        private static Color32[] Encode(string textForEncoding, int width, int height)
        {
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions
                {
                    Height = height,
                    Width = width
                }
            };
            return writer.Write(textForEncoding);

        }

        /// <summary>
        /// The parameters come as height then width, while Texture2D and Encode take width first;
        /// CreateQrCode passes 256 for both.
        /// </summary>
        public static Texture2D GetQrCode(string content, int height, int width)
        {
            var qrTex = new Texture2D(width, height);
            var encoded = Encode(content, width, height);
            qrTex.SetPixels32(encoded);
            // Apply uploads the pixels set above so the texture shows the QR code.
            qrTex.Apply();
            return qrTex;
        }
        void CreateQrCode()
        {
            var url = AppDataMgr.Inst.udMgr.shareListData.sharePath;
            var qrTex = GetQrCode(url, 256, 256);
            view.QrCode_img.texture = qrTex;
        }

        /// <summary>
        /// Path of the latest captured QR page image; CaptureTargetScreen sets it and
        /// DownloadBtnOnClick reads it.
        /// </summary>
        public string imgPath;
        void CaptureTargetScreen()
        {
            // Return and download are hidden while the capture runs and shown again in its
            // callback.
            view.ReturnBtn.gameObject.SetActive(false);
            view.DownloadBtn.gameObject.SetActive(false);

            SingletonMono<RectTranCapture>.Inst.Capture(view.InviteQrCodePage, (picPath) =>
            {
                imgPath = picPath;
                view.DownloadBtn.gameObject.SetActive(true);
                view.ReturnBtn.gameObject.SetActive(true);

                ShareSDKCtrl.Inst.ShareImgContent(picPath);
            });
        }

        void DownloadBtnOnClick()
        {
            // Asks for confirmation, then saves only if the captured file exists, so nothing is
            // saved before a capture has finished.
            DynamicBaseUI<GameHints>.Inst.OpenSelectHint("确定要保存到相册吗？",
                () =>
                {
                    if (File.Exists(imgPath))
                    {
                        NativeGallery.SaveImageToGallery(imgPath, SysConst.MetaBlaz, Path.GetFileName(imgPath), (b, p) =>
                        {
                            // The result flag from the gallery call chooses the success or failure
                            // hint.
                            var tipStr = b ? "保存成功！" : "保存失败！";
                            DynamicBaseUI<GameHints>.Inst.OpenGameHint(tipStr);
                        });
                    }
                });
        }
        /// <summary>
        /// Friend rows created so far, indexed to match positions in backInfoList; entries are only
        /// ever added.
        /// </summary>
        List<GameObject> mFirendList = new List<GameObject>();
    }
}
