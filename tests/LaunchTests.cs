using System;
using Xunit;

namespace Tests
{
    /// <summary>The launch screen (GameHotfix): network check, version check, then Login.</summary>
    public class LaunchTests : ServerTest
    {
        [Fact]
        public void LaunchWithoutNetworkOffersARetryThatReachesLoginWithItsPictureCode()
        {
            Shell.Execute("net off");
            string screen = Shell.Execute("scene Launch");
            Shell.Execute("net on");
            Assert.Contains("obj_select/text_content \"请检查设备网络情况后重试\"", screen);
            Assert.Contains("yes/text_yes \"重试\"", screen);
            Shell.Execute("tap yes");
            Until(() => Shell.Execute("screen").Contains("Login/LoginUI/GetCheckCodeBtn [button] [image 68x28]"));
        }

        [Theory]
        [InlineData("nope/", "未知接口：nope/api/version/latest")]
        [InlineData(null, "请求服务器失败！发生未知错误。")]
        public void AFailedVersionCheckShowsItsMessage(string path, string message)
        {
            // A path the server does not serve gets its failure reply; port 1 has no server at all.
            Environment.SetEnvironmentVariable("SOLLEVEL_SERVER", path == null ? "http://127.0.0.1:1/tcs/" : $"http://127.0.0.1:{Port}/{path}");
            Shell.Execute("scene Launch");
            Until(() => Shell.Execute("screen").Contains($"obj_hint/Image/text_hint \"{message}\""));
        }
    }
}
