/*
 * Request descriptions for the collection endpoints: gifting an item (two variants, giftOnline and
 * giftSend), listing a user's collection, fetching goods or NFT orders, and reading one NFT's
 * state. Each class derives from BaseC2SProtoData, copies its constructor arguments into public
 * string fields and reports its endpoint through the overridden Method getter. That getter returns
 * a path relative to the server root. None of the classes holds logic beyond that, so the caller
 * builds one per request and hands it to the message layer.
 */
using UnityEngine;
using UnityEngine.Networking;
using ZalreLin;


namespace SolleVel
{
    /// <summary>
    /// 藏品赠送     http://xx/api/collect/giftOnline
    /// </summary>
    public class C2S_CollectGiftOnline_Data : BaseC2SProtoData
	{
		/*
        * 请求参数：
        * nftid			long	id
		* openid		string	
		* vcode			string	动态口令
         */
		public string nftid;
		public string openid;
		public string vcode;

        /**
              * 请求地址和请求方式
              * @return
              */
        public override string Method
        {
            get
            {
                return "api/collect/giftOnline";
            }
        }

        /// <summary>
        /// Arguments arrive as openid, nftid, vcode, which is not the order the fields are declared
        /// in, so positional callers must follow this signature.
        /// </summary>
        public C2S_CollectGiftOnline_Data(string _openid,string _nftid,string _vcode)
        {
            this.openid = _openid;
            this.nftid = _nftid;
            this.vcode = _vcode;
        }
    }
	/// <summary>
    /// 藏品订单     http://xx/api/collect/GoodsOrder
    /// </summary>
    public class C2S_CollectGoddsOrder_Data : BaseC2SProtoData
    {
        /*
        * 请求参数：
         */
        public string openid;
        public string type; //类型，nft藏品goods物品

        /**
              * 请求地址和请求方式
              * @return
              */
        public override string Method
        {
            get
            {
                return "api/collect/GoodsOrder";
            }
        }

        public C2S_CollectGoddsOrder_Data(string _openid, string _type)
        {
            this.openid = _openid;
            this.type = _type;
        }
    }
	    /// <summary>
    /// 藏品列表     http://xx/api/collect/list
    /// </summary>
    public class C2S_CollectList_Data : BaseC2SProtoData
    {
        /*
        * 请求参数：
        * openid		藏品库界面带出
         */
        public string openid;
        /**
              * 请求地址和请求方式
              * @return
              */
        public override string Method
        {
            get
            {
                return "api/collect/list";
            }
        }

        public C2S_CollectList_Data(string _openid)
        {
            this.openid = _openid;
        }
    }
	/// <summary>
    /// 藏品赠送     http://xx/api/collect/giftSend
    /// </summary>
    public class C2S_CollectgiftSend_Data : BaseC2SProtoData
    {
        /*
        * 请求参数：
         * uid			long	id
		* openid		string	
		* nftid			long	
		* vcode			string	动态口令
         */
        public string uid;
        public string openid;
        /// <summary>
        /// The parameter notes list nftid as long, but it is held as a string, so numeric ids are
        /// passed in text form.
        /// </summary>
        public string nftid;
        public string vcode;
        /**
              * 请求地址和请求方式
              * @return
              */
        public override string Method
        {
            get
            {
                return "api/collect/giftSend";
            }
        }
        /// <summary>
        /// Takes uid before openid; in its fields giftSend differs from giftOnline only by this
        /// extra uid.
        /// </summary>
        public C2S_CollectgiftSend_Data(string _uid,string _openid, string _nftid, string _vcode)
        {
            this.uid = _uid;
            this.openid = _openid;
            this.nftid = _nftid;
            this.vcode = _vcode;
        }
    }
    /// <summary>
    /// NFT状态     http://xx/api/collect/loadNftState
    /// </summary>
    public class C2S_CollectloadNftState_Data : BaseC2SProtoData
    {
        /*
        * 请求参数：
         */
        public string nftid;


        /**
              * 请求地址和请求方式
              * @return
              */
        public override string Method
        {
            get
            {
                return "api/collect/loadNftState";
            }
        }

        /// <summary>
        /// Only the nft id is sent; no openid is attached to this request.
        /// </summary>
        public C2S_CollectloadNftState_Data(string _nftid)
        {
            this.nftid = _nftid;
        }
    }
}
