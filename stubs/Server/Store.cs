// Stand-in for the app's server (part of stubs/Server, see Program.cs): the in-memory state (users by phone and
// openid, the picture and SMS codes it issued, owned copies, orders, wallet balances) seeded from data.json, and
// one method per api/... Method. Replies mirror the S2C_* classes of 001_SolleVel field by field.
// Rules: a picture code is good for one api/vcode try; the last SMS code sent to a phone stays good for that phone
// (login, gift, on-chain) until a new one is sent; a copy goes on chain OnChainSeconds after api/collect/giftOnline.
// With a state file, users, copies and orders are read from it at start and written to it after each request.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolleVel.Server
{
    public class GoodsSeed
    {
        public string id, skuno, name, remarks, labels, icons, publisher, beginTime;
        public int price, sumCount, interaction;
    }

    public class BannerSeed
    {
        public string name;
        public int pages;
    }

    public class VersionSeed
    {
        public int type;
        public string id, necessary, remarks, createdAt;
    }

    public class User
    {
        public string phone, name, uid, openid, inviter, realname, idcard, headpic, createdAt;
        public int amount;
        public string[] copies;
    }

    public class Seed
    {
        public int onlineFee, newUserAmount;
        public string shareText;
        public GoodsSeed[] goods;
        public BannerSeed[] banners;
        public VersionSeed[] versions;
        public User[] users;
    }

    /// <summary>
    /// One owned copy of a goods. onlineAt is when it is on chain (null: never asked).
    /// </summary>
    public class Copy
    {
        public GoodsSeed goods;
        public User owner;
        public int id, seqno, giftState;
        public string createTime, giftMessage = "";
        public DateTime? onlineAt;

        public string Nftid => goods.skuno + seqno.ToString("D4");
        public int OnlineState => onlineAt == null ? 0 : DateTime.Now < onlineAt ? 1 : 2;
        public bool Giftable => giftState == 0 && OnlineState != 1;
    }

    /// <summary>
    /// type 0 on chain, 1 gift sent, 2 gift received; the order is done (state 1) from doneAt on, before that -1.
    /// </summary>
    public class Order
    {
        public User user;
        public Copy copy;
        public int type;
        public string totalFee, from, target, createdAt;
        public DateTime doneAt;
    }

    /// <summary>
    /// What the state file holds; shared users and copies are written once and referred to, a goods by its id.
    /// </summary>
    public class Saved
    {
        public List<User> users;
        public List<Copy> copies;
        public List<Order> orders;
    }

    public class GoodsById : JsonConverter<GoodsSeed>
    {
        readonly Func<string, GoodsSeed> find;

        public GoodsById(Func<string, GoodsSeed> find)
        {
            this.find = find;
        }

        public override GoodsSeed Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => find(reader.GetString());

        public override void Write(Utf8JsonWriter writer, GoodsSeed value, JsonSerializerOptions options) => writer.WriteStringValue(value.id);
    }

    public class Store
    {
        const int OnChainSeconds = 5;
        readonly Seed seed;
        readonly string files;
        readonly List<User> users = new List<User>();
        readonly Dictionary<string, User> byPhone = new Dictionary<string, User>();
        readonly Dictionary<string, User> byOpenid = new Dictionary<string, User>();
        readonly Dictionary<string, string> smsCodes = new Dictionary<string, string>();
        readonly List<Copy> copies = new List<Copy>();
        readonly List<Order> orders = new List<Order>();
        readonly string statePath;
        readonly JsonSerializerOptions stateJson;
        string imgCode;
        NameValueCollection q;

        public Store(string json, string filesUrl, string statePath = null)
        {
            seed = JsonSerializer.Deserialize<Seed>(json, new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip });
            files = filesUrl;
            this.statePath = statePath;
            stateJson = new JsonSerializerOptions { IncludeFields = true, ReferenceHandler = ReferenceHandler.Preserve, Converters = { new GoodsById(Goods) } };
            if (statePath != null && System.IO.File.Exists(statePath))
            {
                Saved saved = JsonSerializer.Deserialize<Saved>(System.IO.File.ReadAllText(statePath), stateJson);
                saved.users.ForEach(Add);
                copies.AddRange(saved.copies);
                orders.AddRange(saved.orders);
                return;
            }
            foreach (User u in seed.users)
            {
                Add(u);
                foreach (string id in u.copies ?? new string[0])
                    Issue(Goods(id), u);
            }
        }

        public void Save()
        {
            if (statePath != null)
                System.IO.File.WriteAllText(statePath, JsonSerializer.Serialize(new Saved { users = users, copies = copies, orders = orders }, stateJson));
        }

        public object Call(string method, NameValueCollection query)
        {
            q = query;
            switch (method)
            {
                case "api/vcode": return Vcode();
                case "api/login": return Login();
                case "api/getUserInfoByOpenid": return Record(UserBy("openid"), false);
                case "api/wallet": return Wallet();
                case "api/sharelist": return ShareList();
                case "api/updateUserHead": return UpdateUserHead();
                case "api/idCardCheck": return IdCardCheck();
                case "api/logout": UserBy("topopenid"); return new { };
                case "api/homepage": return HomePage();
                case "api/goods/list": return GoodsList();
                case "api/goods/file": return GoodsFile();
                case "api/version/latest": return VersionLatest();
                case "api/collect/list": return CollectList();
                case "api/collect/giftSend": return GiftSend();
                case "api/collect/giftOnline": return GiftOnline();
                case "api/collect/GoodsOrder": return GoodsOrder();
                default: throw new Fail("404", "未知接口：" + method);
            }
        }

        #region 用户与验证码
        public byte[] ImgCode()
        {
            imgCode = Random.Shared.Next(1000, 10000).ToString();
            Console.WriteLine("[server] imgcode " + imgCode);
            return Png.Code(imgCode);
        }

        object Vcode()
        {
            string phone = Need("phone");
            if (phone.Length != 11 || phone[0] != '1' || !phone.All(char.IsDigit))
                throw new Fail("10002", "手机号格式有误");
            string rancode = q["rancode"];
            if (!string.IsNullOrEmpty(rancode))
            {
                bool right = rancode == imgCode;
                // The app fetches a new picture after every api/vcode reply, so each picture gets one try.
                imgCode = null;
                if (!right)
                    throw new Fail("20100101002", "图形验证码错误");
            }
            string code = Random.Shared.Next(100000, 1000000).ToString();
            smsCodes[phone] = code;
            Console.WriteLine($"[server] sms {phone} {code}");
            // The code goes out by "SMS" (stdout) only; the app reads nothing from data.code.
            return new { phone, code = (string)null };
        }

        object Login()
        {
            string phone = Need("phone");
            CheckSms(phone, Need("vcode"));
            if (!byPhone.TryGetValue(phone, out User u))
            {
                u = new User
                {
                    phone = phone, name = "藏家" + phone.Substring(phone.Length - 4), amount = seed.newUserAmount,
                    uid = (users.Select(x => long.Parse(x.uid)).DefaultIfEmpty(100000).Max() + 1).ToString(),
                    openid = Guid.NewGuid().ToString("N"),
                };
                Add(u);
                if (Remain(seed.goods[0]) > 0)
                    Issue(seed.goods[0], u);
                Console.WriteLine($"[server] new user uid={u.uid} openid={u.openid}");
            }
            return Record(u, true);
        }

        object Wallet()
        {
            User u = UserBy("openid");
            return new
            {
                u.openid, u.uid, amountAvailable = u.amount.ToString(), onlineFee = seed.onlineFee.ToString(),
                mailUrl = files + "mall.html", goodsUrl = files + "goods.html",
            };
        }

        object ShareList()
        {
            User u = UserBy("openid");
            return new
            {
                shareImgUrl = files + $"share_{u.uid}.png", shareText = seed.shareText, sharePath = files + $"invite_{u.uid}.html",
                shareList = users.Where(x => x.inviter == u.uid)
                    .Select(x => new { x.name, x.headpic, x.phone, x.createdAt, checkstate = Verified(x) }).ToArray(),
            };
        }

        object UpdateUserHead()
        {
            User u = UserBy("openid");
            u.headpic = Need("img");
            return Record(u, true);
        }

        /// <summary>
        /// A valid id is 18 characters: 17 digits and the ISO 7064 MOD 11-2 check character (0-9 or X).
        /// </summary>
        object IdCardCheck()
        {
            string idCard = Need("idCard").ToUpperInvariant(), name = Need("name");
            User u = UserBy("openid");
            int[] w = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            if (idCard.Length != 18 || !idCard.Take(17).All(char.IsDigit)
                || "10X98765432"[Enumerable.Range(0, 17).Sum(i => (idCard[i] - '0') * w[i]) % 11] != idCard[17])
                throw new Fail("20006", "身份证号码校验未通过");
            u.idcard = idCard;
            u.realname = name;
            return Record(u, false);
        }
        #endregion

        #region 首页与商品
        object HomePage()
        {
            return new
            {
                bannerList = seed.banners.Select((b, i) => new
                {
                    b.name, img = files + $"banner{i + 1}.png",
                    path = string.Join(",", Enumerable.Range(1, b.pages).Select(p => files + $"banner{i + 1}_p{p}.png")),
                }).ToArray(),
            };
        }

        object GoodsList()
        {
            int pageNo = NeedInt("pageNo"), pageSize = NeedInt("pageSize");
            string id = q["id"], name = q["name"];
            var found = seed.goods.Where(g => (string.IsNullOrEmpty(id) || g.id == id) && (string.IsNullOrEmpty(name) || g.name.Contains(name))).ToList();
            int pages = (found.Count + pageSize - 1) / pageSize;
            return new
            {
                pageSize, currentPage = pageNo, prePage = Math.Max(1, pageNo - 1), nextPage = Math.Min(Math.Max(1, pages), pageNo + 1),
                totalPage = pages, totalCount = found.Count, start = (pageNo - 1) * pageSize,
                list = found.Skip((pageNo - 1) * pageSize).Take(pageSize).Select(g => new
                {
                    g.id, g.skuno, g.name, g.remarks, g.labels, g.icons, g.publisher, publisherinclud = g.publisher + " 发行",
                    publisherimg = Url(g, "logo.png"), g.price, img = Url(g, "cover.png"), shareimg = Url(g, "share.png"),
                    info = Url(g, "info1.png") + "," + Url(g, "info2.png"), video = Url(g, "video.mp4"),
                    arPath = files + $"ar/{g.id}/1/config.json", g.sumCount, limitCount = "5", g.beginTime, remain = Remain(g),
                }).ToArray(),
            };
        }

        /// <summary>
        /// The AR files of a goods for one platform: the config first (the bundle needs it loaded), a texture and the
        /// bundle. Their bytes differ per goods, as the app keys downloaded files by md5.
        /// </summary>
        List<(string name, byte[] bytes)> ArFiles(GoodsSeed g, string platform)
        {
            string config = JsonSerializer.Serialize(new
            {
                g.id, g.name, type = 1, g.interaction, parent_theme = 0, child_theme = 0,
                resource_path = files + $"ar/{g.id}/{platform}/model.ab", assetName = "Model_" + g.id,
            });
            return new List<(string, byte[])>
            {
                ("config.json", Encoding.UTF8.GetBytes(config)),
                ("texture.png", Png.Blank(2, 2, 0x101010 * (int.Parse(g.id) % 16))),
                ("model.ab", Encoding.UTF8.GetBytes($"placeholder asset bundle\nassetName=Model_{g.id}\nplatform={platform}\n")),
            };
        }

        object GoodsFile()
        {
            GoodsSeed g = Goods(Need("id"));
            string platform = Need("platform");
            if (platform != "1" && platform != "2" && platform != "3" && platform != "4")
                throw new Fail("12021", "操作平台参数错误!");
            return ArFiles(g, platform).Select(f => new
            {
                f.name, path = files + $"ar/{g.id}/{platform}/{f.name}",
                md5 = Convert.ToHexStringLower(MD5.HashData(f.bytes)), length = (long)f.bytes.Length,
            }).ToArray();
        }

        object VersionLatest()
        {
            int type = NeedInt("type");
            var list = seed.versions.Where(v => v.type == type).OrderBy(v => new Version(v.id)).ToList();
            if (list.Count == 0)
                throw new Fail("12021", "操作平台参数错误!");
            VersionSeed need = list.LastOrDefault(v => v.necessary == "1");
            return new { lastVersion = VersionRecord(list.Last()), necessaryVersion = need == null ? null : VersionRecord(need) };
        }

        object VersionRecord(VersionSeed v) => new
        {
            v.id, v.necessary, v.type, v.remarks, status = 1, path = files + $"SolleVel-{v.type}-{v.id}.apk",
            createdBy = "admin", v.createdAt, updatedBy = "admin", updatedAt = v.createdAt,
        };
        #endregion

        #region 藏品
        object CollectList()
        {
            User u = UserBy("openid");
            return seed.goods.Select(g => (g, list: copies.Where(c => c.owner == u && c.goods == g).ToList()))
                .Where(x => x.list.Count > 0)
                .Select(x => new
                {
                    goods = new
                    {
                        x.g.id, x.g.name, x.g.publisher, publisherinclud = x.g.publisher + " 发行", publisherimg = Url(x.g, "logo.png"),
                        img = Url(x.g, "cover.png"), video = Url(x.g, "video.mp4"), x.g.sumCount, x.g.beginTime,
                    },
                    list = x.list.Select(c => new
                    {
                        seqno = c.seqno.ToString(), nftid = c.Nftid, childid = c.id.ToString(), goodsid = c.goods.id,
                        ddcid = c.goods.id + c.seqno.ToString("D6"), hash = "0x" + Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(c.Nftid))),
                        c.createTime, onlineState = c.OnlineState, c.giftState, c.giftMessage,
                    }).ToArray(),
                }).ToArray();
        }

        /// <summary>
        /// uid is the receiver, openid the giver, vcode the SMS code sent to the giver's phone.
        /// </summary>
        object GiftSend()
        {
            string uid = Need("uid");
            User from = UserBy("openid");
            Copy c = CopyOf(from);
            CheckSms(from.phone, Need("vcode"));
            User to = users.FirstOrDefault(x => x.uid == uid) ?? throw new Fail("20001", "接收人UID不存在");
            if (to == from)
                throw new Fail("20007", "不能转赠给自己");
            if (!c.Giftable)
                throw new Fail("20002", c.giftState != 0 ? c.giftMessage : "藏品正在上链，暂不可转赠");
            c.owner = to;
            c.giftState = 2;
            c.giftMessage = "该藏品为受赠所得，不可再次转赠";
            AddOrder(from, c, 1, "0", Party(from), Party(to), DateTime.Now);
            AddOrder(to, c, 2, "0", Party(from), Party(to), DateTime.Now);
            Console.WriteLine($"[server] gift {c.Nftid} uid {from.uid} -> {to.uid}");
            return new { };
        }

        /// <summary>
        /// Charges onlineFee from the wallet; the copy is "上链中" (1) for OnChainSeconds, then on chain (2).
        /// </summary>
        object GiftOnline()
        {
            User u = UserBy("openid");
            Copy c = CopyOf(u);
            CheckSms(u.phone, Need("vcode"));
            if (c.OnlineState == 1 || c.OnlineState == 2)
                throw new Fail("20005", "该藏品已上链或正在上链");
            if (u.amount < seed.onlineFee)
                throw new Fail("20004", "能量值不足，请先充值");
            u.amount -= seed.onlineFee;
            c.onlineAt = DateTime.Now.AddSeconds(OnChainSeconds);
            AddOrder(u, c, 0, seed.onlineFee.ToString(), Party(u), "", c.onlineAt.Value);
            Console.WriteLine($"[server] online {c.Nftid} uid {u.uid} fee {seed.onlineFee} left {u.amount}");
            return new { };
        }

        /// <summary>
        /// type "0": on-chain orders; "1": gift orders, sent (type 1) and received (type 2). Newest first.
        /// </summary>
        object GoodsOrder()
        {
            User u = UserBy("openid");
            string type = Need("type");
            if (type != "0" && type != "1")
                throw new Fail("10001", "参数 type 有误");
            return orders.Where(o => o.user == u && (o.type == 0) == (type == "0")).Reverse().Select(o => new
            {
                o.copy.goods.id, o.copy.goods.name, img = Url(o.copy.goods, "cover.png"), o.copy.seqno,
                sumCount = o.copy.goods.sumCount.ToString(), o.totalFee, state = DateTime.Now < o.doneAt ? -1 : 1,
                o.type, o.from, o.target, o.createdAt,
            }).ToArray();
        }
        #endregion

        #region 工具
        string Need(string key)
        {
            string v = q[key];
            if (string.IsNullOrEmpty(v))
                throw new Fail("10001", "缺少参数 " + key);
            return v;
        }

        int NeedInt(string key)
        {
            if (!int.TryParse(Need(key), out int v) || v < 1)
                throw new Fail("10001", "参数 " + key + " 有误");
            return v;
        }

        User UserBy(string key)
        {
            return byOpenid.TryGetValue(Need(key), out User u) ? u : throw new Fail("10010", "用户未登录或登陆信息过期!");
        }

        void CheckSms(string phone, string vcode)
        {
            if (!smsCodes.TryGetValue(phone, out string code) || code != vcode)
                throw new Fail("10003", "短信验证码错误");
        }

        Copy CopyOf(User u)
        {
            string nftid = Need("nftid");
            Copy c = copies.FirstOrDefault(x => x.Nftid == nftid) ?? throw new Fail("12020", "藏品编号错误");
            return c.owner == u ? c : throw new Fail("20003", "该藏品不属于当前用户");
        }

        GoodsSeed Goods(string id) => seed.goods.FirstOrDefault(g => g.id == id) ?? throw new Fail("12020", "资源编号错误/资源已删除!");

        int Remain(GoodsSeed g) => g.sumCount - copies.Count(c => c.goods == g);

        string Url(GoodsSeed g, string name) => files + $"goods{g.id}_{name}";

        static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        static int Verified(User u) => string.IsNullOrEmpty(u.idcard) ? 0 : 1;

        static string Party(User u) => u.name + "|" + u.phone;

        void Add(User u)
        {
            u.headpic ??= files + "head_default.png";
            u.createdAt ??= Now();
            users.Add(u);
            byPhone[u.phone] = u;
            byOpenid[u.openid] = u;
        }

        void Issue(GoodsSeed g, User owner)
        {
            copies.Add(new Copy { goods = g, owner = owner, id = copies.Count + 1, seqno = copies.Count(c => c.goods == g) + 1, createTime = Now() });
        }

        void AddOrder(User u, Copy c, int type, string fee, string from, string target, DateTime doneAt)
        {
            orders.Add(new Order { user = u, copy = c, type = type, totalFee = fee, from = from, target = target, createdAt = Now(), doneAt = doneAt });
        }

        /// <summary>
        /// checkstate is an int in the login, head and share replies and a string in user info and id check.
        /// </summary>
        object Record(User u, bool intState)
        {
            return new Dictionary<string, object>
            {
                ["phone"] = u.phone, ["openid"] = u.openid, ["wxopenid"] = "", ["uid"] = u.uid, ["name"] = u.name,
                ["headpic"] = u.headpic, ["checkstate"] = intState ? Verified(u) : Verified(u).ToString(),
                ["realname"] = u.realname ?? "", ["idcard"] = u.idcard ?? "",
            };
        }

        /// <summary>
        /// Placeholder bytes behind every url handed out: AR files by goods/platform/name, else by extension.
        /// </summary>
        public (string type, byte[] bytes)? GetFile(string name)
        {
            string[] parts = name.Split('/');
            if (parts.Length == 4 && parts[0] == "ar")
            {
                GoodsSeed g = seed.goods.FirstOrDefault(x => x.id == parts[1]);
                var f = g == null ? default : ArFiles(g, parts[2]).FirstOrDefault(x => x.name == parts[3]);
                if (f.bytes == null)
                    return null;
                return (f.name.EndsWith(".json") ? "application/json" : f.name.EndsWith(".png") ? "image/png" : "application/octet-stream", f.bytes);
            }
            if (parts.Length != 1)
                return null;
            switch (System.IO.Path.GetExtension(name))
            {
                case ".png": return ("image/png", Png.Blank(2, 2, 0xFFFFFF));
                case ".mp4": return ("video/mp4", Encoding.ASCII.GetBytes("placeholder video " + name));
                case ".apk": return ("application/vnd.android.package-archive", Encoding.ASCII.GetBytes("placeholder package " + name));
                case ".html": return ("text/html; charset=utf-8", Encoding.UTF8.GetBytes($"<html><body>placeholder page {name}</body></html>"));
                default: return null;
            }
        }
        #endregion
    }
}
