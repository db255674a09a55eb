/*
 * Serialized references that InviteFriendsCtrl reads: the invite list page and QR page, the two
 * tabbed scroll views, the friend row template with its content parent, and the page buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
	public class InviteFriendsView : ViewController
	{
		public RectTransform InviteListPage;
		public Button InviteBtn;
		public RectTransform FirendInfoItem;
		public Button ExplainBtn;
		public Button FirendsListBtn;
		public ScrollRect ExplainScrollView;
		public RectTransform ExplainContent;
		public Text Explain_text;
		public ScrollRect FirendInfoScrollView;
		public Image NoFirendsTips_img;
		public Image NoFirendsTips_img_0;
		public RectTransform FirendInfoContent;
		public RectTransform InviteQrCodePage;
		public RawImage QrCode_img;
		public RawImage Adv_img;
		public Button ReturnBtn;
		public Button DownloadBtn;

		void Start()
		{
        }
    }
}
