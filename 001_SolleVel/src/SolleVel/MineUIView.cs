/*
 * Serialized references for the profile page and the sub-pages nested in it. MineUICtrl reads the
 * header fields and the main buttons directly, and hands the page controllers for account
 * settings, ID verification, invite friends and about us to its UISwitcher. The remaining fields
 * belong to the account, phone binding, phone verification, ID submission and about sub-pages, and
 * MineUICtrl does not read them.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
	public class MineUIView : ViewController
	{
        public RawImage Header;
        public Text IsCertification;
        public Text UserName;
        public Text UID;
        public Button CopyBtn;
        public Text OwnCollectionCount;
        public Button EnergyBtn;
        public Text EnergyText;
        public Button OrderBtn;
        public Button SetAccountBtn;
        public Button SetIDBtn;
        public Button InviteFriendBtn;
        public Button MsgCenterBtn;
        public Button AboutBtn;
        public AccountSettingsCtrl AccountSettingsPage;
        public Button ReturnBtn;
        public Button SetHeaderBtn;
        public Button SetNameBtn;
        public Text Name;
        public Button SetPhoneBtn;
        public Text Phone;
        public Button UnRegisterAccountBtn;
        public Button LogoutBtn;
        public PhoneBindCtrl PhoneBindPage;
        public Button SetBindBtn;
        public PhoneVerifyCtrl PhoneVerifyPage;
        public InputField CodeInpt;
        public SolleVel.UI.GetCodeBtn GetCodeBtn;
        public Button NextBtn;
        public SolleVel.UI.ErrorTip obj_ErrorTip;
        public NewPhoneCtrl NewPhonePage;
        public InputField PhoneInpt;
        public Button BindBtn;
        public IdVertifyCtrl IdVertifyPage;
        public RectTransform VertifyFinishPage;
        public Text ID;
        public SubmitVertifyCtrl SubmitVertifyPage;
        public InputField NameInpt;
        public InputField IDInpt;
        public Button SubmitBtn;
        public RectTransform VertifyFailedPage;
        public Text NameText;
        public Text IDText;
        public Button ReVerifyBtn;
        public AboutUsCtrl AboutUsPage;
        public Text Version;
        public Button VersionUpdateBtn;
        public Button AboutSolleVelBtn;
        public AboutUsInfoCtrl AboutUsInfoPage;
        /// <summary>
        /// Opened by InviteFriendBtnOnClick through the switcher.
        /// </summary>
        public InviteFriendsCtrl InviteFriendsPage;

        void Start()
        {
           
        }
    }
}
