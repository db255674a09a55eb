/*
 * Drives the store tab after a real login against the server, checking the screen dump and the
 * log. The last test instead calls into the app's objects directly. Row and Page are path prefixes
 * for goods rows and the goods page. OpenGoods logs in the verified phone, taps a row's enter
 * button by index, and waits until the video has started and the page content is drawn. Tests that
 * change SOLLEVEL_SERVER point it at a closed port to force a request failure.
 */
using System;
using System.IO;
using System.Linq;
using SolleVel;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The store tab after logging in: goods rows, banners, the goods page, buying and sharing.</summary>
    public class StoreTests : ServerTest
    {
        /// <summary>
        /// Screen lines are full hierarchy paths. Prefixing with these pins each text to the row
        /// list or to the goods page.
        /// </summary>
        const string Row = "Main/StoreUI/GoodsList/GoodsItemTemplate(Clone)/", Page = "Main/StoreUI/GoodsInfoPage/";

        [Fact]
        public void EachGoodsIsARowWithItsNamePriceCoverPublisherLabelsTagIconsAndSaleState()
        {
            LogIn("13800000001");
            // The cover and the publisher's logo of each row come after the row.
            Until(() => Shell.Screen().Split('\n').Count(l => l.EndsWith("PreviewImg [image 2x2]") || l.EndsWith("CompanyIcon [image 2x2]")) == 6);
            string screen = Shell.Screen();
            foreach (string line in new[] { "NameText \"星河·初见\"", "PriceText \"￥9.9\"", "State/text \"开售中\"", "LabelList/label1/Text \"3D\"",
                         "NameText \"星河·远航\"", "State/text \"06.01 10:00:00\"", "IconList/icon1/Image [image]",
                         "NameText \"星河·归途\"", "PriceText \"￥29.9\"", "State/text \"已售罄\"", "CompanyText \"星河藏馆\"" })
                Assert.Contains(Row + line, screen);
            // The goods are tagged "1", "2" and "12": four icons in all.
            Assert.Equal(4, screen.Split('\n').Count(l => l.Contains("/IconList/")));
            // The verified user gets no verify strip.
            Assert.DoesNotContain("IdVertifyTip", screen);
        }

        [Fact]
        public void AFailedGoodsListOffersARetryThatLoadsIt()
        {
            LogIn("13800000001");
            // The store is left first so that tapping StoreBtn again, now pointed at the closed
            // port, yields a failed list.
            Shell.Execute("tap FrontBtn");
            // The working address is kept and restored before the retry.
            string server = Environment.GetEnvironmentVariable("SOLLEVEL_SERVER");
            Environment.SetEnvironmentVariable("SOLLEVEL_SERVER", "http://127.0.0.1:1/tcs/");
            Shell.Execute("tap StoreBtn");
            Until(() => Shell.Screen().Contains("obj_select/text_content \"请求失败：请求服务器失败！发生未知错误。\""));
            Assert.Contains("btn/yes/text_yes \"重试\"", Shell.Screen());
            Environment.SetEnvironmentVariable("SOLLEVEL_SERVER", server);
            // The retry uses the restored address, and the third row's name proves the list came
            // back.
            Shell.Execute("tap obj_select/btn/yes");
            Until(() => Shell.Screen().Contains(Row + "NameText \"星河·归途\""));
        }

        [Fact]
        public void ABannerTapOpensItsPicturesAndReturnClosesThem()
        {
            LogIn("13800000001");
            Until(() => Shell.Screen().Contains("BannerItemTemplate(Clone) [button] [image 2x2]"));
            // The suffix picks one of the same-named banner objects.
            Shell.Execute("tap BannerItemTemplate(Clone)#1");
            Until(() => Shell.Screen().Contains("BannerInfoPage/ReturnBtn"));
            // This banner opens two pictures, and the menu is hidden while they show.
            Assert.Equal(2, Shell.Screen().Split('\n').Count(l => l.StartsWith("Main/StoreUI/BannerInfoPage/Content/") && l.EndsWith("[image 2x2]")));
            Assert.DoesNotContain("Main/MenuUI", Shell.Screen());
            string screen = Shell.Execute("tap BannerInfoPage/ReturnBtn");
            Assert.DoesNotContain("BannerInfoPage", screen);
            Assert.Contains("Main/MenuUI/StoreBtn", screen);
        }

        [Fact]
        public void AnUnverifiedUserSeesTheVerifyStripAndCannotOpenGoods()
        {
            LogIn("13800000002");
            Assert.Contains("Main/MenuUI/IdVertifyTip/Go2IdVertifyBtn [button]", Shell.Screen());
            // Tapping a row's enter button shows a hint instead of opening the goods page.
            string screen = Shell.Execute("tap EnterBtn#1");
            Assert.Contains("obj_hint/Image/text_hint \"请先实名认证后再操作！\"", screen);
            Assert.DoesNotContain("GoodsInfoPage", screen);
        }

        /// <summary>A verified user opens the goods at the given row.</summary>
        void OpenGoods(int row)
        {
            LogIn("13800000001");
            Shell.Execute("tap EnterBtn#" + row);
            // Waits for both the video start in the log and the page content, so tests can check
            // either one without waiting again.
            Until(() => Log.Any(l => l.StartsWith("[video] play")) && Shell.Screen().Contains(Page + "Content/"));
        }

        [Fact]
        public void TheGoodsPageShowsPicturesLabelsNamePriceStateAndVideoAndReturnShowsTheMenu()
        {
            OpenGoods(2);
            string screen = Shell.Screen();
            // The info block sits on the first picture.
            foreach (string line in new[] { "LabelList/label1/Text \"AR\"", "Name \"星河·远航\"", "Price \"￥19.9\"", "State \"即将开售\n06.01 10:00:00\"" })
                Assert.Contains(Page + "Content/LongImgItemTemplate(Clone)/GoodsInfo/" + line, screen);
            // The goods page has two long pictures.
            Assert.Equal(2, screen.Split('\n').Count(l => l.StartsWith(Page + "Content/LongImgItemTemplate(Clone) [image 2x2]")));
            Assert.DoesNotContain("Main/MenuUI", screen);
            // The video path is persistentDataPath, then pageres, then the goods id, then the file
            // name.
            Assert.Contains(Log, l => l == "[video] play " + Path.Combine(Application.persistentDataPath, "pageres", "2", "goods2_video.mp4"));
            screen = Shell.Execute("tap GoodsInfoPage/ReturnBtn");
            Assert.DoesNotContain("GoodsInfoPage", screen);
            Assert.Contains("Main/MenuUI/StoreBtn", screen);
            // Returning also closes the video.
            Assert.Contains(Log, l => l.StartsWith("[video] close"));
        }

        [Fact]
        public void BuyAsksOncePerPhoneThenOpensTheMallUrlFromTheWallet()
        {
            OpenGoods(1);
            string url = $"[OpenURL] http://127.0.0.1:{Port}/files/goods.html";
            Assert.Contains("obj_select/text_content \"" + SysConst.YouZanTip + "\"", Shell.Execute("tap BuyBtn"));
            // Nothing is opened while the notice is up.
            Assert.DoesNotContain(url, Log);
            Shell.Execute("tap obj_select/btn/yes");
            // Only yes opens the mall link.
            Assert.Equal(url, Log.Last());
            // Clearing the log lets the next assertion prove that the second tap opens the link by
            // itself, with no notice.
            Log.Clear();
            Assert.DoesNotContain("obj_select", Shell.Execute("tap BuyBtn"));
            Assert.Equal(url, Log.Last());
        }

        [Fact]
        public void ShareCapturesTheCardForTheShareListAndSavesItIntoTheAlbum()
        {
            OpenGoods(1);
            Shell.Execute("tap ShareBtn");
            string png = Application.persistentDataPath + "/CollectionShare.png";
            // The whole share line is matched: the list type, the position, the title, the type
            // and the captured file.
            Until(() => Log.Contains($"[share] platform list (all) at 100,100: title=星河藏馆 type=Image image={png}"));
            Assert.Contains(Page + "GoodsSharePage/NameText \"星河·初见\"", Shell.Screen());
            // The capture must decode as an image.
            Assert.True(new Texture2D(2, 2).LoadImage(File.ReadAllBytes(png)));
            Assert.Contains("obj_select/text_content \"确定要保存到相册吗？\"", Shell.Execute("tap DownloadBtn"));
            Assert.Contains("obj_hint/Image/text_hint \"保存成功！\"", Shell.Execute("tap obj_select/btn/yes"));
            // The album copy is byte for byte the capture.
            Assert.Equal(File.ReadAllBytes(png), File.ReadAllBytes(Path.Combine(Application.DataFolder, "Album", SysConst.MetaBlaz, "CollectionShare.png")));
        }

        [Fact]
        public void SaleStateComesFromTheBeginTimeFirstThenFromTheRemainingCount()
        {
            LogIn("13800000001");
            MallDataMgr md = Singleton<AppDataMgr>.Inst.mdMgr;
            // On sale only once the clock is past the begin time; the time shows as month.day time.
            DateTime begin = new DateTime(2025, 1, 1, 10, 0, 0);
            // For a clock one second before, at, and one second after goods 1's begin time,
            // CompareTime yields -1, 0 and 1.
            Assert.Equal(new[] { -1, 0, 1 }, new[] { begin.AddSeconds(-1), begin, begin.AddSeconds(1) }.Select(t => md.CompareTime("1", t).cv));
            // bt is the begin time formatted as month.day then time.
            Assert.Equal("01.01 10:00:00", md.CompareTime("1", begin).bt);

            // The sold-out row, given other begin times and counts.
            GoodsItem row = Player.Shell.Named("GoodsItemTemplate(Clone)#3").Single().GetComponent<GoodsItem>();
            // Edits to this data object are what OnAllocate reads when the row is rebuilt.
            S2C_GoodsList_Data.CurrentPageData goods = md.GetTargetDataById("3").pageData;
            string State(string beginTime, int remain)
            {
                (goods.beginTime, goods.remain) = (beginTime, remain);
                // Recycling then allocating rebuilds the row's view from the edited data.
                row.OnRecyle();
                row.OnAllocate(new GoodsItemData(goods, null));
                return row.GetComponent<GoodsItemView>().State.text.text;
            }
            // Times are set one minute either side of now, because the row compares against the
            // real clock.
            DateTime soon = DateTime.Now.AddMinutes(1);
            string future = soon.ToString("yyyy-MM-dd HH:mm:ss"), past = DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss");
            // A future begin time shows its month.day time even with none left, because time is
            // checked before the count.
            Assert.Equal(soon.ToString("MM.dd HH:mm:ss"), State(future, 0));
            // Past the begin time, a remain of 0 or -1 reads sold out, and 1 reads on sale.
            Assert.Equal("已售罄", State(past, 0));
            Assert.Equal("已售罄", State(past, -1));
            Assert.Equal("开售中", State(past, 1));
        }
    }
}
