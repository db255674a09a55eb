/*
 * Drives the Mine tab and the pages reached from it by typing shell commands against the server
 * that the base class starts. It checks the screen dump, the captured log, the server's printout,
 * PlayerPrefs and the clipboard. Each test logs a seeded phone in with OpenMine or LogIn, then
 * taps buttons by name. WaitForMatch or Until cover steps whose result arrives on later frames;
 * local taps are checked on the screen the tap itself returns. Dispose puts back the application
 * version, which the About test lowers, before the base teardown deletes the data folder.
 */
using System;
using System.IO;
using System.Linq;
using SolleVel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The Mine tab and the pages that open from it, as a user taps them.</summary>
    public class MineTests : ServerTest
    {
        /// <summary>
        /// A shows as verified and has one friend, while B shows as unverified with none. B's
        /// number is the one listed among A's friends.
        /// </summary>
        const string A = "13800000001", B = "13800000002";

        /// <summary>Logs in and opens the Mine tab; its screen once the user's UID shows.</summary>
        string OpenMine(string phone)
        {
            // LogIn returns only once the store's goods are on screen, so MineBtn exists when it
            // is tapped.
            LogIn(phone);
            Shell.Execute("tap MineBtn");
            // The screen the tap returns may not be filled in yet. Waiting for the UID prefix
            // gives callers a screen that already carries the user's data.
            return WaitForMatch("MineUI/UID \"UID:");
        }

        /// <summary>The screen once it shows the text (a regular expression).</summary>
        string WaitForMatch(string pattern)
        {
            string screen = null;
            // The assignment inside the predicate makes the returned screen the one that matched,
            // not a fresh dump taken afterwards. Because the pattern is a regex, callers escape
            // brackets, as the QR code wait does.
            Until(() => System.Text.RegularExpressions.Regex.IsMatch(screen = Shell.Execute("screen"), pattern));
            return screen;
        }

        /// <summary>
        /// Both fields are always typed, even when empty, which is how the refusal cases are built.
        /// </summary>
        void Submit(string name, string id)
        {
            Shell.Execute("type NameInpt " + name);
            Shell.Execute("type IDInpt " + id);
            Shell.Execute("tap SubmitBtn");
        }

        public override void Dispose()
        {
            // Restores the version before base.Dispose, so a later test's About page reads V1.0.0
            // again.
            Application.version = "1.0.0";
            base.Dispose();
        }

        [Fact]
        public void TheMinePageShowsTheUserItsStateAndEnergy()
        {
            OpenMine(A);
            // The energy line can come after the UID, so the test waits for it and then checks the
            // header, name and label on that same screen.
            string screen = WaitForMatch("MineUI/EnergyText \"能量值：100\"");
            Assert.Contains("MineUI/Header [image 2x2]", screen);
            Assert.Contains("MineUI/UserName \"藏家甲\"", screen);
            Assert.Contains("MineUI/IsCertification \"已认证\"", screen);
        }

        [Fact]
        public void CopyPutsTheUidWithoutItsPrefixOnTheClipboard()
        {
            OpenMine(A);
            // The success hint is in the screen returned by the tap, so copying needs no extra
            // frames.
            Assert.Contains("text_hint \"复制成功！\"", Shell.Execute("tap CopyBtn"));
            // The screen shows "UID:" before the number, but the clipboard holds only the digits.
            Assert.Equal("100001", GUIUtility.systemCopyBuffer);
        }

        [Fact]
        public void EnergyShowsTheMallNoticeOncePerPhoneThenOpensTheMall()
        {
            OpenMine(B);
            // The first tap shows the mall notice, and tapping yes accepts it and opens the mall.
            Assert.Contains($"obj_select/text_content \"{SysConst.YouZanTip}\"", Shell.Execute("tap EnergyBtn"));
            Shell.Execute("tap yes");
            // The second tap shows no dialog, which proves the acceptance is remembered for this
            // phone.
            Assert.DoesNotContain("obj_select", Shell.Execute("tap EnergyBtn"));
            // Exactly two opens are expected: one after yes and one from the second tap.
            Assert.Equal(2, Log.Count(l => l == $"[OpenURL] http://127.0.0.1:{Port}/files/mall.html"));
        }

        [Fact]
        public void AccountSettingsShowTheUserAndLogOutTellsTheServerClearsTheLoginAndLoadsLogin()
        {
            OpenMine(A);
            string screen = Shell.Execute("tap SetAccountBtn");
            Assert.Contains("AccountSettingsPage/Name \"藏家甲\"", screen);
            Assert.Contains("AccountSettingsPage/Phone \"13800000001\"", screen);
            Assert.Contains("AccountSettingsPage/Header [image 2x2]", screen);
            // Logout asks for confirmation first, and yes carries it out.
            Assert.Contains("text_content \"确定要退出登录吗？\"", Shell.Execute("tap LogoutBtn"));
            Shell.Execute("tap yes");
            // The Login scene appears first; the server's line is awaited separately because the
            // server prints from its own thread.
            WaitForMatch("== screen: Login");
            Until(() => ServerText.Contains("api/logout topopenid=openid-100001"));
            // The saved login key is gone from PlayerPrefs.
            Assert.False(PlayerPrefs.HasKey("SaveLoginData"));
        }

        [Fact]
        public void ThePhoneBindingPagesOpenInTurnAndEachReturnClosesItsOwn()
        {
            OpenMine(A);
            Shell.Execute("tap SetAccountBtn");
            // The three pages stack in turn. Each return button is addressed by its page path
            // because all three share the name ReturnBtn.
            Assert.Contains("PhoneBindPage/Phone \"13800000001\"", Shell.Execute("tap SetPhoneBtn"));
            Assert.Contains("PhoneVerifyPage/NextBtn", Shell.Execute("tap SetBindBtn"));
            Assert.Contains("NewPhonePage/BindBtn", Shell.Execute("tap NextBtn"));
            // Each return removes only the topmost page, in reverse order of opening.
            Assert.DoesNotContain("NewPhonePage", Shell.Execute("tap NewPhonePage/ReturnBtn"));
            Assert.DoesNotContain("PhoneVerifyPage", Shell.Execute("tap PhoneVerifyPage/ReturnBtn"));
            string screen = Shell.Execute("tap PhoneBindPage/ReturnBtn");
            Assert.DoesNotContain("PhoneBindPage", screen);
            // After the last return, the account settings page underneath is back.
            Assert.Contains("AccountSettingsPage/LogoutBtn", screen);
        }

        [Fact]
        public void TheRealNameCheckRefusesEmptyAndWrongIdsAndFinishesForAValidOne()
        {
            LogIn(B);
            // B is unverified, so the menu shows the verify strip straight after login.
            Assert.Contains("MenuUI/IdVertifyTip/Go2IdVertifyBtn", Shell.Execute("screen"));
            Shell.Execute("tap MineBtn");
            Assert.Contains("IsCertification \"未认证\"", WaitForMatch("MineUI/UID \"UID:"));
            Assert.Contains("SubmitVertifyPage/SubmitBtn", Shell.Execute("tap SetIDBtn"));
            // Empty name, then empty id: refused without a request.
            Submit("", "110105194912310021");
            Submit("李四", "");
            // Each empty field logs its own error text.
            Assert.Contains("[error] 姓名不能为空！", Log);
            Assert.Contains("[error] 输入身份证号码或名称！", Log);
            Assert.DoesNotContain("idCardCheck", ServerText);
            // A refused id: the failed page with what was typed; each of its buttons leads back to submit.
            foreach (string back in new[] { "VerifyFailedPage/ReturnBtn", "ReVerifyBtn" })
            {
                // The server refuses this id; the valid one below differs only in its last
                // character.
                Submit("李四", "110105194912310021");
                string failed = WaitForMatch("VerifyFailedPage/IDText \"110105194912310021\"");
                Assert.Contains("VerifyFailedPage/NameText \"李四\"", failed);
                Assert.Contains("text_content \"身份证号码校验未通过\"", failed);
                // Dismisses the dialog over the failed page before its return button is tapped.
                Shell.Execute("tap yes");
                // Both ways back land on the submit form with cleared inputs, so the next round
                // starts empty.
                Assert.Contains("SubmitVertifyPage/NameInpt [input] \"\"", Shell.Execute("tap " + back));
            }
            // A valid id: the finished page, the Mine label turns verified, and the store no longer shows the strip.
            Submit("李四", "11010519491231002X");
            string done = WaitForMatch("VerifyFinishPage/ID \"11010519491231002X\"");
            Assert.Contains("VerifyFinishPage/Name \"李四\"", done);
            // The Mine label turns verified on the same screen, without reopening the tab.
            Assert.Contains("MineUI/IsCertification \"已认证\"", done);
            // Verified: the finished page at once.
            Shell.Execute("tap IdVertifyPage/ReturnBtn");
            // Once verified, SetIDBtn opens the finished page instead of the form.
            Assert.Contains("VerifyFinishPage/Name \"李四\"", Shell.Execute("tap SetIDBtn"));
            Shell.Execute("tap IdVertifyPage/ReturnBtn");
            // Back on the store, the verify strip is gone.
            Assert.DoesNotContain("IdVertifyTip", Shell.Execute("tap StoreBtn"));
        }

        [Fact]
        public void InviteShowsTheShareTextFriendsAndPosterSharesItAndSavesItToTheAlbum()
        {
            OpenMine(A);
            Shell.Execute("tap InviteFriendBtn");
            // The invite page fills in on later frames, so the test waits for the explain text
            // before tapping.
            WaitForMatch("Explain_text \"邀请好友注册星河藏馆，一起收藏数字藏品。\"");
            string friends = Shell.Execute("tap FirendsListBtn");
            Assert.Contains("FirendInfoItem(Clone)/Phone_text \"13800000002\"", friends);
            Assert.Contains("FirendInfoItem(Clone)/State/unverified \"未认证\"", friends);
            // A has a friend, so the no-friends picture is absent.
            Assert.DoesNotContain("NoFirendsTips_img", friends);

            Shell.Execute("tap InviteBtn");
            // Brackets are escaped for the regex; the wait ends once the 256 by 256 code is drawn.
            string poster = WaitForMatch(@"QrCode_img \[image 256x256\]");
            Assert.Contains("InviteQrCodePage/Adv_img [image 2x2]", poster);
            Assert.DoesNotContain("InviteListPage", poster);
            // Reads the code back from the texture itself rather than trusting the screen dump.
            var qr = (Texture2D)Player.Shell.Named("QrCode_img").Single().GetComponent<RawImage>().texture;
            // Unity returns pixels bottom row first, so rows of 256 are reversed into top-down
            // order and flattened into RGB24 bytes for ZXing.
            byte[] rgb = qr.GetPixels32().Chunk(256).Reverse().SelectMany(row => row).SelectMany(c => new[] { c.r, c.g, c.b }).ToArray();
            var code = new ZXing.BarcodeReaderGeneric().Decode(new ZXing.RGBLuminanceSource(rgb, 256, 256, ZXing.RGBLuminanceSource.BitmapFormat.RGB24));
            // The decoded link carries the user's UID, so each user shares their own invite page.
            Assert.Equal($"http://127.0.0.1:{Port}/files/invite_100001.html", code.Text);
            // Sharing starts without a further tap, and the share log line ends with the captured
            // file's name.
            Until(() => Log.Any(l => l.StartsWith("[share] platform list") && l.EndsWith("CollectionShare.png")));

            Assert.Contains("text_content \"确定要保存到相册吗？\"", Shell.Execute("tap DownloadBtn"));
            Assert.Contains("text_hint \"保存成功！\"", Shell.Execute("tap yes"));
            // The album copy lands in a folder named by SysConst.MetaBlaz inside the player's data
            // folder.
            Assert.True(File.Exists(Path.Combine(Application.DataFolder, "Album", SysConst.MetaBlaz, "CollectionShare.png")));
            // The first return leaves the poster for the friends list, and the second closes the
            // invite page.
            Assert.Contains("InviteListPage", Shell.Execute("tap InviteFriendsPage/ReturnBtn"));
            Assert.DoesNotContain("InviteFriendsPage", Shell.Execute("tap InviteFriendsPage/ReturnBtn"));
        }

        [Fact]
        public void AUserWithoutFriendsSeesTheNoFriendsPicture()
        {
            OpenMine(B);
            Shell.Execute("tap InviteFriendBtn");
            WaitForMatch("Explain_text");
            string screen = Shell.Execute("tap FirendsListBtn");
            // B has no friends, so the placeholder picture shows and no rows are made.
            Assert.Contains("NoFirendsTips_img [image]", screen);
            Assert.DoesNotContain("FirendInfoItem", screen);
        }

        [Fact]
        public void AboutShowsTheVersionChecksForUpdatesAndOpensItsInfoPage()
        {
            OpenMine(A);
            // The version line is the application version prefixed with V.
            Assert.Contains("AboutUsPage/Version \"V1.0.0\"", Shell.Execute("tap AboutBtn"));
            Assert.Contains("AboutUsInfoPage/ReturnBtn", Shell.Execute("tap AboutSolleVelBtn"));
            Assert.DoesNotContain("AboutUsInfoPage", Shell.Execute("tap AboutUsInfoPage/ReturnBtn"));
            Shell.Execute("tap VersionUpdateBtn");
            // At 1.0.0 the server reports no newer version.
            WaitForMatch("text_hint \"当前已是最新版本！\"");
            // An older build is offered the update and shows the download's progress.
            Application.version = "0.9.0";
            Shell.Execute("tap VersionUpdateBtn");
            WaitForMatch("text_content \"发现新版本");
            Shell.Execute("tap yes");
            // The regex requires a percentage starting with a nonzero digit, so the download has
            // actually advanced.
            Assert.Contains("text_progressHint \"正在更新...\"", WaitForMatch("text_progressB \"[1-9][0-9]*%\""));
            // A server that cannot be reached.
            Environment.SetEnvironmentVariable("SOLLEVEL_SERVER", "http://127.0.0.1:1/tcs/");
            Shell.Execute("tap VersionUpdateBtn");
            WaitForMatch("text_hint \"请求失败：请求服务器失败！发生未知错误。\"");
        }
    }
}
