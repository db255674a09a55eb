/*
 * Tests the Login scene against the test server by counting the server's printed lines. Printed
 * counts a line prefix in ServerText. SendSms types the phone and a picture code, then waits for
 * the fresh picture code that follows each SMS reply. The tests cover the picture-code cooldown,
 * the 60-second SMS countdown, the agreement toggle and pages, and the order of the login
 * requests. They also check a second start from saved preferences and each input error message.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The Login scene (LoginUICtrl as the player wires it) against the server stand-in.</summary>
    public class LoginTests : ServerTest
    {
        const string Phone = "13800000001";

        /// <summary>
        /// The text is escaped so that characters such as "." or "[" are matched literally.
        /// </summary>
        static int Printed(string what) => Regex.Matches(ServerText, Regex.Escape("[server] " + what)).Count;

        void OpenLogin()
        {
            Shell.Execute("scene Login");
            // The picture code has loaded once its button shows a 68×28 image.
            Until(() => Shell.Screen().Contains("GetCheckCodeBtn [button] [image 68x28]"));
        }

        /// <summary>Asks for an SMS code and waits for the new picture code that follows the reply.</summary>
        void SendSms(string picture)
        {
            Shell.Execute("type PhoneInpt " + Phone);
            Shell.Execute("type CheckCodeInpt " + picture);
            // Counts the picture codes printed so far; a new one marks that the SMS reply has
            // arrived.
            int before = Printed("imgcode ");
            Shell.Execute("tap GetCodeBtn");
            Until(() => Printed("imgcode ") > before);
        }

        [Fact]
        public void ThePictureCodeLoadsAtStartAndAgainOnATapAfterItsOneSecondCooldown()
        {
            OpenLogin();
            RawImage img = Player.Shell.Named("GetCheckCodeBtn").Single().GetComponent<RawImage>();
            Texture first = img.texture;
            Shell.Execute("tap GetCheckCodeBtn");
            // A tap within the first second requests nothing, so the count stays at 1.
            Assert.Equal(1, Printed("imgcode "));
            // After 1.1 seconds the cooldown is over. The next tap loads a second picture, and the
            // texture changes.
            Run(1.1f);
            Shell.Execute("tap GetCheckCodeBtn");
            Until(() => img.texture != first);
            Assert.Equal(2, Printed("imgcode "));
        }

        [Fact]
        public void TheRightPictureCodeSendsAnSmsCodeAndGetCodeBtnCountsDown60Seconds()
        {
            OpenLogin();
            // The last picture code the server printed is the right one.
            SendSms(LastPrinted("[server] imgcode "));
            Assert.NotNull(LastPrinted($"[server] sms {Phone} "));
            // The countdown starts at 59 seconds.
            Assert.Contains("GetCodeBtn/Text \"59秒后重发\"", Shell.Screen());
            Run(58);
            // At 58 more seconds (about 59 in all) the button is still disabled. After another 1.2
            // seconds it is enabled again and shows its normal text.
            Assert.Contains("GetCodeBtn [button disabled]", Shell.Screen());
            Run(1.2f);
            // Removing carriage returns keeps the two-line match independent of line endings.
            Assert.Contains("GetCodeBtn [button]\nLogin/LoginUI/GetCodeBtn/Text \"获取验证码\"", Shell.Screen().Replace("\r", ""));
        }

        [Fact]
        public void TheAgreementToggleSwapsItsSpriteAndTheAgreementPagesOpenAndClose()
        {
            Shell.Execute("scene Login");
            // Each tap flips the toggle and swaps its sprite between Check and UnCheck.
            Assert.Contains("ConfirmToggle [toggle on] Check", Shell.Execute("tap ConfirmToggle"));
            Assert.Contains("ConfirmToggle [toggle off] UnCheck", Shell.Execute("tap ConfirmToggle"));
            foreach (string page in new[] { "UserAgreement", "PrivacyPolicy" })
            {
                // Each agreement page opens with a return button, and tapping that button closes
                // the page.
                Assert.Contains($"LoginUI/{page}Page/ReturnBtn [button]", Shell.Execute($"tap {page}Btn"));
                Assert.DoesNotContain($"{page}Page/", Shell.Execute($"tap {page}Page/ReturnBtn"));
            }
        }

        [Fact]
        public void LoggingInSendsLoginThenUserInfoAndOpensMain()
        {
            LogIn(Phone);
            Assert.StartsWith("== screen: Main ==", Shell.Screen());
            // The login request must be made before the user-info request.
            Assert.True(ServerText.IndexOf("GET api/login ") < ServerText.IndexOf("GET api/getUserInfoByOpenid openid=openid-100001"));
        }

        [Fact]
        public void ASecondStartWithTheSavedLoginGoesStraightToMain()
        {
            LogIn(Phone);
            // A second start: a fresh engine, the preferences read again from the same data folder.
            Engine.Reset();
            PlayerPrefs.Reload();
            Shell.Execute("scene Login");
            Until(() => Shell.Screen().StartsWith("== screen: Main =="));
            // The second start reaches Main without a second login request.
            Assert.Equal(1, Printed("GET api/login "));
        }

        [Fact]
        public void EachMissingOrWrongEntryShowsItsMessage()
        {
            OpenLogin();
            Assert.Contains("ErrorTip/Text \"请输入手机号！\"", Shell.Execute("tap GetCodeBtn"));
            Shell.Execute("type PhoneInpt " + Phone);
            Assert.Contains("ErrorTip/Text \"请输入图形验证码！\"", Shell.Execute("tap GetCodeBtn"));
            // Each tip hides three seconds after it was shown, even over a newer one: let these two hide first.
            Run(3);
            // An "x" before the real picture code makes it wrong.
            SendSms("x" + LastPrinted("[server] imgcode "));
            Assert.Contains("ErrorTip/Text \"图形校验码有误\"", Shell.Screen());

            // Typing with no text clears the phone, so login stops at the phone check. Adding the
            // phone, then a code and then the agreement each moves it to the next check.
            Shell.Execute("type PhoneInpt");
            Assert.Contains("ErrorTip/Text \"您输入的手机号有误，请重新输入。\"", Shell.Execute("tap LoginBtn"));
            Shell.Execute("type PhoneInpt " + Phone);
            Assert.Contains("ErrorTip/Text \"您输入的验证码有误，请重新输入。\"", Shell.Execute("tap LoginBtn"));
            Shell.Execute("type CodeInpt 000000");
            Assert.Contains("ErrorTip/Text \"登录前需勾选同意！\"", Shell.Execute("tap LoginBtn"));
            Shell.Execute("tap ConfirmToggle");
            Shell.Execute("tap LoginBtn");
            // With everything filled in, the server rejects the code 000000.
            Until(() => Shell.Screen().Contains("ErrorTip/Text \"登录失败：短信验证码错误\""));
        }
    }
}
