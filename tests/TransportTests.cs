/*
 * Calls the app's request logic directly, with no UI, and runs frames with Until until the success
 * or the error callback fires, since replies are delivered on the frame loop. Each callback that
 * should not run throws, so a reply on the wrong path fails the test with its contents.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SolleVel;
using UnityEngine;
using Xunit;
using ZalreLin;

namespace Tests
{
    /// <summary>The app's requests through WSNetMgr and GameProtoMsg.Complete to the server stand-in and back.</summary>
    public class TransportTests : ServerTest
    {
        [Fact]
        public void GoodsListReturnsTheDataFileGoodsAndAFileUrlDownloadsIntoTheDataFolder()
        {
            S2C_GoodsList_Data.S2C_Data page = null;
            // Asks for page 1 with size 10 and empty filters; the error callback throws so that a
            // failure shows its code and message.
            Singleton<MallComMsgLogic>.Inst.GetGoodsList(d => page = d, (c, m) => throw new Exception(c + " " + m), "1", "10", "", "");
            Until(() => page != null);
            // data.json beside the test assembly is compared with the page: ids, names and integer
            // prices must match in order, and totalCount must equal the number of goods.
            var goods = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")))["goods"];
            Assert.Equal(goods.Select(g => (string)g["id"] + (string)g["name"] + (int)g["price"]),
                page.list.Select(g => g.id + g.name + g.price));
            Assert.Equal(goods.Count(), page.totalCount);

            string saved = PathUtil.GetPersistentDataPath("goods", "cover.png");
            bool done = false;
            // Downloads the first goods' img into the persistent path; the file must resolve under
            // the data folder and decode as an image.
            FunUtils.AsyncDownLoadRes(page.list[0].img, saved, () => done = true);
            Until(() => done);
            Assert.StartsWith(Application.DataFolder, Path.GetFullPath(saved));
            Assert.True(new Texture2D(2, 2).LoadImage(File.ReadAllBytes(saved)));
        }

        [Fact]
        public void AWrongLoginCodeReachesTheErrorHandlerWithTheReplyCodeAndMessage()
        {
            string code = null, message = null;
            // 000000 is not the issued SMS code, so the error handler receives the reply's code
            // and message.
            Singleton<LoginComMsgLogic>.Inst.UserLogin("13800000001", "000000", "", d => throw new Exception("logged in"), (c, m) => (code, message) = (c, m));
            Until(() => code != null);
            Assert.Equal(("10003", "短信验证码错误"), (code, message));
        }

        [Fact]
        public void AnUnreachableServerReachesTheErrorHandlerWithTheNetworkText()
        {
            // Binding port 0 and stopping at once yields a loopback port with no listener.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int closed = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Environment.SetEnvironmentVariable("SOLLEVEL_SERVER", $"http://127.0.0.1:{closed}/tcs/");
            string code = null, message = null;
            Singleton<MallComMsgLogic>.Inst.GetGoodsList(d => throw new Exception("got a page"), (c, m) => (code, message) = (c, m));
            Until(() => code != null);
            // Code -1 marks a transport failure, and the message is WSNetErrCode's mapping of the
            // connection error text.
            Assert.Equal(("-1", WSNetErrCode.GetWSNetErrCode("Cannot connect to destination host")), (code, message));
        }
    }
}
