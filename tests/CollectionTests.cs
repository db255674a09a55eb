/*
 * Covers the collection tab and what opens from it, against the server the tests run. OpenItem
 * logs in when a phone is given, opens the tab and then an item page. Many tests continue from
 * that page. TypeCode requests an SMS code and types the one printed for the phone. Server points
 * the app at a port. Port 1 has no server, so requests there fail. Switching back to Port before a
 * retry lets the retry succeed. Some tests log out and in again to check what the other account
 * sees.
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
    /// <summary>The collection tab, what opens from it (item page, avatar, gift, on chain, share) and the orders page.</summary>
    public class CollectionTests : ServerTest
    {
        /// <summary>
        /// The two accounts used throughout. B gives an item to A's UID in the gift test, and A has
        /// the larger energy balance in the on-chain tests.
        /// </summary>
        const string A = "13800000001", B = "13800000002";

        /// <summary>Opens the collection tab (after logging in, if a phone is given) and the item page of the goods.</summary>
        string OpenItem(string phone, string goods)
        {
            // A null phone skips the login, for callers that are already logged in.
            if (phone != null) LogIn(phone);
            Shell.Execute("tap CollectionBtn");
            WaitFor(goods + "/EnterBtn");
            Shell.Execute($"tap {goods}/EnterBtn");
            // Returns the screen once the item page shows its ID value.
            return WaitFor("CollectionInfoScrollPage/DDCIDValue");
        }

        /// <summary>The page's get-code button, then the SMS code the server sent to the phone typed in.</summary>
        void TypeCode(string page, string phone)
        {
            Shell.Execute($"tap {page}/GetCodeBtn");
            // The button's text starting with "5" means the countdown has begun, as its first
            // seconds read "59…". Only then is the printed SMS code looked up.
            WaitFor($"{page}/GetCodeBtn/Text \"5");
            Shell.Execute($"type {page}/CodeInputField " + LastPrinted($"sms {phone} "));
        }

        /// <summary>
        /// Sets the base address the app reads from the SOLLEVEL_SERVER variable. Port 1 is used
        /// for a server that is not there.
        /// </summary>
        void Server(int port) => Environment.SetEnvironmentVariable("SOLLEVEL_SERVER", $"http://127.0.0.1:{port}/tcs/");

        [Fact]
        public void TheListShowsEachOwnedGoodsWithItsCountAndAFailedRequestOffersARetry()
        {
            LogIn(A);
            // The collection request is made against port 1, so it fails and the retry dialog
            // shows.
            Server(1);
            Shell.Execute("tap CollectionBtn");
            Assert.Contains("yes/text_yes \"重试\"", WaitFor("text_content \"请求失败：请求服务器失败！发生未知错误。\""));
            // The address is restored before the retry tap, so the retry reaches the server.
            Server(Port);
            Shell.Execute("tap yes");
            string screen = WaitFor("星河·归途/Number \"数量 x 1\"");
            Assert.Contains("星河·初见/Number \"数量 x 2\"", screen);
            Assert.Contains("星河·初见/CompanyName \"星河藏馆\"", screen);
        }

        [Fact]
        public void TheItemPageShowsThePickedCopyPlaysTheVideoAndReturnShowsTheMenu()
        {
            string screen = OpenItem(A, "星河·初见");
            // The dropdown starts on the first copy, #1 of 1000.
            Assert.Contains("CollectionInfoScrollPage/Dropdown [dropdown] #1/1000", screen);
            Assert.DoesNotContain("MenuUI", screen);
            // Waits for the item's video to be logged as playing.
            Until(() => Log.Any(l => l.StartsWith("[video] play") && l.EndsWith("goods1_video.mp4")));
            // Option 1 is the second copy; the values below belong to it.
            screen = Shell.Execute("pick Dropdown 1");
            Assert.Contains("DDCIDValue \"1000002\"", screen);
            // The trade value must be "0x" followed by 64 lowercase hex digits.
            Assert.Matches("TradeValue \"0x[0-9a-f]{64}\"", screen);
            Assert.Contains("OwnerValue \"藏家甲\"", screen);
            Assert.Contains("FXTimeValue \"2025-01-01 10:00:00\"", screen);
            // Only the date's shape is checked: a year in the 2000s followed by eight
            // digit-or-dash characters.
            Assert.Matches("SLTimeValue \"20[0-9-]{8} ", screen);
            Assert.Contains("SLBtn/Text \"一键上链\"", screen);
            screen = Shell.Execute("tap CollectionInfoScrollPage/ReturnBtn");
            Assert.DoesNotContain("CollectionInfoScrollPage", screen);
            Assert.Contains("MenuUI/CollectionBtn", screen);
        }

        [Fact]
        public void SetAsAvatarShowsTheItemOnTheMinePageAndInAccountSettings()
        {
            OpenItem(A, "星河·初见");
            Shell.Execute("tap SetHeaderBtn");
            WaitFor("text_hint \"设置头像成功！\"");
            // The avatar texture is kept so that the pages below can be compared with it by
            // reference.
            Texture avatar = UIMgr.Inst.headerTex;
            Assert.NotNull(avatar);
            Shell.Execute("tap CollectionInfoScrollPage/ReturnBtn");
            Shell.Execute("tap MineBtn");
            Texture Header(string page) => Player.Shell.Named(page + "/Header").Single().GetComponent<RawImage>().texture;
            // Waits until the Mine page's header is this same texture object.
            Until(() => Header("MineUI") == avatar);
            Shell.Execute("tap SetAccountBtn");
            // The account settings page must show the very same texture object.
            Assert.Same(avatar, Header("AccountSettingsPage"));
        }

        [Fact]
        public void AGiftEmptiesTheGiversListShowsInTheReceiversOrdersAndCannotBeGivenOn()
        {
            // B gives its copy to UID 100001; the receiver line later shows account A.
            OpenItem(B, "星河·归途");
            Shell.Execute("tap CollectionInfoScrollPage/ZZBtn");
            TypeCode("GivePage", B);
            Shell.Execute("type UIDInputField 100001");
            Shell.Execute("tap GiveBtn");
            WaitFor("text_content \"已提交成功，请耐心等待，进度请查看订单详情。\"");
            Shell.Execute("tap yes");
            // The item page closes and the collection is asked for again: the given copy is gone.
            string emptied = WaitFor("NoCollectionTip/EnterStoreBtn");
            Assert.DoesNotContain("CollectionInfoScrollPage", emptied);
            Assert.DoesNotContain("CollectionsList/", emptied);
            // The empty-list tip's store button leads to the store, whose tab button then shows as
            // disabled.
            Assert.Contains("MenuUI/StoreBtn [button disabled]", Shell.Execute("tap EnterStoreBtn"));

            // The receiver: the gift among the 转赠 orders, a row opens its detail page and return closes it.
            Shell.Execute("tap MineBtn");
            Shell.Execute("tap SetAccountBtn");
            // Logs B out so that A can check the receiving side.
            Shell.Execute("tap LogoutBtn");
            Shell.Execute("tap yes");
            WaitFor("== screen: Login");
            LogIn(A);
            Shell.Execute("tap MineBtn");
            Shell.Execute("tap OrderBtn");
            // Waits for the gift order's state to show on the orders page.
            string screen = WaitFor("GiveOrder/giveOrderState/text \"转入\"");
            Assert.Contains("GiveOrder/giverUIDText \"赠送人：藏家乙|13800000002\"", screen);
            Assert.Contains("GiveOrder/receiverUIDText \"接收人：藏家甲|13800000001\"", screen);
            // Tapping a row opens its detail page, which shows the giver.
            Assert.Contains("OrderInfo/GiveOrderInfo/receiverUIDText \"赠送人：藏家乙", Shell.Execute("tap OrderItemTemplate(Clone)/EnterBtn"));
            Assert.DoesNotContain("OrderInfo/", Shell.Execute("tap OrderInfo/ReturnBtn"));
            Shell.Execute("tap OrderUI/ReturnBtn");
            // The received copy (#2 of the goods) cannot be given on.
            OpenItem(null, "星河·归途");
            // Picks the second copy, the one A received from B.
            Shell.Execute("pick Dropdown 1");
            Assert.Contains("text_hint \"该藏品为受赠所得，不可再次转赠\"", Shell.Execute("tap CollectionInfoScrollPage/ZZBtn"));
        }

        [Fact]
        public void OnChainChargesTheFeeChangesTheCopysStateAndShowsAmongTheChainOrders()
        {
            OpenItem(A, "星河·初见");
            Shell.Execute("tap CollectionInfoScrollPage/SLBtn");
            // The fee is 10 and A's balance is 100, so no recharge button appears.
            string screen = WaitFor("WindUpPage/SLCostValue \"10\"");
            Assert.Contains("WindUpPage/AccuntEnergyValue \"100\"", screen);
            Assert.DoesNotContain("RechargeBtn", screen);
            TypeCode("WindUpPage", A);
            Shell.Execute("tap WindUpPage/SLBtn");
            WaitFor("text_content \"已提交成功，请耐心等待，进度请查看订单详情\"");
            Shell.Execute("tap yes");
            Shell.Execute("tap CollectionInfoScrollPage/ReturnBtn");
            Shell.Execute("tap StoreBtn");
            // Either state is accepted, as the order may already have finished by the time the
            // page reopens.
            Assert.Matches("SLBtn/Text \"(上链中|已上链)\"", OpenItem(null, "星河·初见"));
            Shell.Execute("tap CollectionInfoScrollPage/ReturnBtn");
            Shell.Execute("tap MineBtn");
            Shell.Execute("tap OrderBtn");
            Shell.Execute("tap OrderUI/SLBtn");
            // The chain order lists the copy's number and its fee.
            Assert.Contains("WindUpOrder/numberingText \"ID：#1/1000\"", WaitFor("WindUpOrder/costText \"手续费：10 能量值\""));
        }

        [Fact]
        public void AFeeAboveTheBalanceOffersRechargeWhichOpensTheMallAfterTheNotice()
        {
            OpenItem(B, "星河·归途");
            Shell.Execute("tap CollectionInfoScrollPage/SLBtn");
            // B's balance of 5 is below the fee, so a recharge button shows in place of the
            // on-chain button.
            string screen = WaitFor("WindUpPage/AccuntEnergyValue \"5\"");
            Assert.Contains("WindUpPage/Recharge/RechargeBtn", screen);
            Assert.DoesNotContain("WindUpPage/SLBtn", screen);
            Assert.Contains($"text_content \"{SysConst.YouZanTip}\"", Shell.Execute("tap RechargeBtn"));
            Shell.Execute("tap yes");
            // After the notice, the mall page at the test server's port is opened.
            Assert.Contains($"[OpenURL] http://127.0.0.1:{Port}/files/mall.html", Log);
        }

        [Fact]
        public void GiftAndOnChainRefuseAnEmptyCodeOrUidAndShowTheServersFailure()
        {
            OpenItem(A, "星河·初见");
            Shell.Execute("tap CollectionInfoScrollPage/ZZBtn");
            // Checks run in order: first an empty code is refused, then an empty UID.
            Assert.Contains("GivePage/obj_ErrorTip/Text \"验证码不能为空!\"", Shell.Execute("tap GiveBtn"));
            Shell.Execute("type GivePage/CodeInputField 000000");
            Assert.Contains("GivePage/obj_ErrorTip/Text \"接受人UID不能为空!\"", Shell.Execute("tap GiveBtn"));
            // A wrong code with a UID reaches the server, which reports the code as wrong.
            Shell.Execute("type UIDInputField 100002");
            Shell.Execute("tap GiveBtn");
            WaitFor("text_content \"转赠失败：短信验证码错误\"");
            Shell.Execute("tap yes");
            TypeCode("GivePage", A);
            // A real code with an unknown UID gets the server's "UID does not exist" failure.
            Shell.Execute("type UIDInputField 999999");
            Shell.Execute("tap GiveBtn");
            WaitFor("text_content \"转赠失败：接收人UID不存在\"");
            Shell.Execute("tap yes");

            Shell.Execute("tap CollectionInfoScrollPage/SLBtn");
            WaitFor("WindUpPage/SLCostValue");
            // The on-chain page refuses an empty code the same way, and the server rejects a wrong
            // one.
            Assert.Contains("WindUpPage/obj_ErrorTip/Text \"验证码不能为空!\"", Shell.Execute("tap WindUpPage/SLBtn"));
            Shell.Execute("type WindUpPage/CodeInputField 000000");
            Shell.Execute("tap WindUpPage/SLBtn");
            WaitFor("text_content \"上链失败：短信验证码错误\"");
        }

        [Fact]
        public void ShareCapturesTheCardShowsTheShareListAndSavesItToTheAlbumOnConfirm()
        {
            OpenItem(A, "星河·初见");
            string screen = Shell.Execute("tap CollectionInfoScrollPage/ShareBtn");
            Assert.Contains("CollectionSharePage/NumberingValue \"#1/1000\"", screen);
            Assert.Contains("CollectionSharePage/OwnerName \"藏家甲\"", screen);
            // Waits for the share list to be logged with the captured card image.
            Until(() => Log.Any(l => l.StartsWith("[share] platform list") && l.EndsWith("CollectionShare.png")));
            Assert.Contains("text_content \"确定要保存到相册吗？\"", Shell.Execute("tap CollectionSharePage/DownloadBtn"));
            Assert.Contains("text_hint \"保存成功！\"", Shell.Execute("tap yes"));
            // Confirming saves the image under the album folder named by SysConst.MetaBlaz.
            Assert.True(File.Exists(Path.Combine(Application.DataFolder, "Album", SysConst.MetaBlaz, "CollectionShare.png")));
        }

        [Fact]
        public void WithoutOrdersTheTipShowsAndAFailedRequestOffersARetry()
        {
            // B has no orders, so the tip shows.
            LogIn(B);
            Shell.Execute("tap MineBtn");
            Shell.Execute("tap OrderBtn");
            WaitFor("OrderUI/NoOrderTip/Text \"暂无订单\"");
            // Switching tabs while port 1 is set makes the chain-order request fail.
            Server(1);
            Shell.Execute("tap OrderUI/SLBtn");
            Assert.Contains("yes/text_yes \"重试\"", WaitFor($"text_content \"{SysConst.ErrorTip}\""));
            Server(Port);
            Shell.Execute("tap yes");
            // After the retry, a GoodsOrder request with type=0 reaches the server.
            Until(() => ServerText.Split('\n').Any(l => l.Contains("api/collect/GoodsOrder") && l.Contains("type=0")));
        }
    }
}
