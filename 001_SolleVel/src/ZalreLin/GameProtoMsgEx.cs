/*
 * Defines two requests: a parameterless GET for point configuration, and an upload that POSTs JSON
 * text as a binary form field.
 */
using System.Collections;
using UnityEngine;

namespace ZalreLin
{
    //获取点位配置表
    public class C2S_ConfigPoints_Data : BaseC2SProtoData
    {
        public override string Method
        {
            get { return "config/points"; }
        }
    }

    /// <summary>
    /// Adds nothing to the base, so the request is a GET to config/points with no query string.
    /// </summary>
    public class C2S_ConfigPoints_Msg : GameProtoMsg<C2S_ConfigPoints_Data, S2C_ConfigPoints_Data>
    {
        public C2S_ConfigPoints_Msg(C2S_ConfigPoints_Data c2sData) : base(c2sData)
        {
        }
    }


    //上传点位配置
    public class C2S_ConfigUpload_Data : BaseC2SProtoData
    {
        public override string Method
        {
            get { return "config/upLoad"; }
        }

        public byte[] file;
        public string id;

        public C2S_ConfigUpload_Data(string _id, string fileJson)
        {
            id = _id;
            // Encoding.Default's code page depends on the runtime, and a null fileJson throws
            // here.
            file = System.Text.Encoding.Default.GetBytes(fileJson);
        }
    }

    public class C2S_ConfigUpload_Msg : GameProtoMsg<C2S_ConfigUpload_Data, S2C_ConfigUpload_Data>
    {
        public C2S_ConfigUpload_Msg(C2S_ConfigUpload_Data c2sData) : base(c2sData)
        {
        }

        public override WSNetSendType Type
        {
            get { return WSNetSendType.Post; }
        }


        /// <summary>
        /// The file travels in the form body under the field name file, while GetHttpReqeust puts
        /// id into the query string.
        /// </summary>
        public override WWWForm GetRequestWWWForm()
        {
            WWWForm form = new WWWForm();
            form.AddBinaryData("file", SendData.file);
            return form;
        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable hashtable = base.GetHttpReqeust();
            hashtable.Add("id", SendData.id);
            return hashtable;
        }
    }
}
