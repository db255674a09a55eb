using SolleVel;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The Mine tab with its pages nested as their views list them (account settings → phone bind → verify → new
        /// phone; the real-name host with its three pages; about → about info; invite). A page's own widgets whose names
        /// a page inside it also uses are made first, so that each view finds its own; and what the invite page reads
        /// by index or path.
        /// </summary>
        static partial void BuildMine(Transform main)
        {
            Transform mine = Wiring.Child(main, "MineUI", typeof(MineUICtrl)).transform;
            Wiring.Child(mine, "Header", typeof(RawImage));
            string account = "AccountSettingsPage", bind = account + "/PhoneBindPage", verify = bind + "/PhoneVerifyPage";
            (string path, System.Type page)[] pages =
            {
                (account, typeof(AccountSettingsCtrl)), (bind, typeof(PhoneBindCtrl)), (verify, typeof(PhoneVerifyCtrl)),
                (verify + "/NewPhonePage", typeof(NewPhoneCtrl)), ("IdVertifyPage", typeof(IdVertifyCtrl)),
                ("IdVertifyPage/SubmitVertifyPage", typeof(SubmitVertifyCtrl)), ("IdVertifyPage/VerifyFailedPage", typeof(VertifyFailedCtrl)),
                ("IdVertifyPage/VerifyFinishPage", typeof(VertifyFinishCtrl)), ("AboutUsPage", typeof(AboutUsCtrl)),
                ("AboutUsPage/AboutUsInfoPage", typeof(AboutUsInfoCtrl)), ("InviteFriendsPage", typeof(InviteFriendsCtrl)),
            };
            foreach (var (path, page) in pages)
                Wiring.Child(mine, path, page);
            foreach (string page in new[] { account, bind, verify, "IdVertifyPage", "AboutUsPage" })
                Wiring.Child(mine, page + "/ReturnBtn", typeof(Button));
            Wiring.Child(mine, account + "/Phone", typeof(Text));
            Wiring.Child(mine, bind + "/Phone", typeof(Text));
            foreach (var (name, widget) in new[] { ("CodeInpt", typeof(InputField)), ("GetCodeBtn", typeof(SolleVel.UI.GetCodeBtn)),
                         ("obj_ErrorTip", typeof(SolleVel.UI.ErrorTip)) })
                Wiring.Child(mine, verify + "/" + name, widget);

            // The invite page: the list (two tabs, each button's child 1 its selected mark; the friends' rows copy an
            // inactive row whose State shows child 0 for not verified) and the poster.
            Transform list = Wiring.Child(mine, "InviteFriendsPage/InviteListPage").transform;
            foreach (string tab in new[] { "ExplainBtn", "FirendsListBtn" })
                Wiring.Child(Wiring.Child(list, tab, typeof(Button)).transform, "Selected", typeof(Image));
            list.Find("FirendsListBtn/Selected").gameObject.SetActive(false);
            Wiring.Child(list, "InviteBtn", typeof(Button));
            Wiring.Child(list, "ExplainScrollView/ExplainContent/Explain_text", typeof(Text));
            Wiring.Child(list, "FirendInfoScrollView/NoFirendsTips_img/NoFirendsTips_img_0", typeof(Image));
            Transform row = Wiring.Child(list, "FirendInfoScrollView/FirendInfoContent/FirendInfoItem").transform;
            Wiring.Child(row, "HeadPic_img", typeof(RawImage));
            Wiring.Child(row, "Phone_text", typeof(Text));
            Wiring.Child(row, "Time_text", typeof(Text));
            Wiring.Child(row, "State/unverified", typeof(Text)).GetComponent<Text>().text = "未认证";
            Wiring.Child(row, "State/verified", typeof(Text)).GetComponent<Text>().text = "已认证";
            row.gameObject.SetActive(false);
            Wiring.Child(mine, "InviteFriendsPage/InviteQrCodePage/Adv_img", typeof(RawImage));
            Wiring.Child(mine, "InviteFriendsPage/InviteQrCodePage/QrCode_img", typeof(RawImage));
        }
    }
}
