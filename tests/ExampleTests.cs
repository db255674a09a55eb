/*
 * Checks two example scenes through the shell and the log, advancing time with Run between steps.
 */
using System.Linq;
using QFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class ExampleTests : PlayerTest
    {
        [Fact]
        public void EventReceiverLogsHelloWorldUntilItIsDestroyed()
        {
            SceneManager.LoadScene("EventExample");
            // Gives the sender time to raise at least one event.
            Run(0.2f);
            Assert.Contains("Hello World!", Log);
            Object.Destroy(Player.Shell.Named("Receiver").Single());
            // Lets the destroy take effect before the log is cleared, so no line from before the
            // destroy is counted.
            Run(0.1f);
            Log.Clear();
            Run(0.5f);
            // The sender is still active, yet the log stays empty, so the destroyed receiver is
            // what stopped the messages.
            Assert.True(Player.Shell.Named("Sender").Single().GetComponent<EventSenderExample>().isActiveAndEnabled);
            Assert.Empty(Log);
        }

        [Fact]
        public void GameLoginRefusesAgentsAndTakesStaffHome()
        {
            Shell.Execute("scene GameLogin");
            // In agent mode the staff switch shows and the job-ID input is hidden; logging in is
            // refused and the state stays None.
            Shell.Execute("tap obj_agentMask");
            Assert.Contains("GameLogin/v_prefab/Input/Tag/Staff /obj_staffMask [button]", Shell.Screen());
            Assert.DoesNotContain("inpt_jobId", Shell.Screen());
            Assert.Contains("Input/text_err \"您无权登录，请切回员工类型登录\"", Shell.Execute("tap btn_login"));
            Assert.Equal(SolleVel.LoginState.None, SolleVel.GameLoginData.State);

            Shell.Execute("tap obj_staffMask");
            // Switching to staff shows the job-ID input.
            Assert.Contains("Input/obj_jobId/inpt_jobId [input]", Shell.Screen());
            Shell.Execute("tap btn_login");
            // Lets the login finish before the screen is read.
            Run(0.1f);
            string screen = Shell.Screen();
            Assert.Contains("== screen: Home ==", screen);
            Assert.Equal(SolleVel.LoginState.Login, SolleVel.GameLoginData.State);
            // The Home screen must show all four bottom buttons.
            foreach (string b in new[] { "btn_home", "btn_setting", "btn_shop", "btn_collection" })
                Assert.Contains("Home/v_prefab/Bottom/obj_btngroup/" + b + " [button]", screen);
        }
    }
}
