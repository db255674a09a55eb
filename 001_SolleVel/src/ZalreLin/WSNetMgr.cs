/*
 * Sends protocol messages over HTTP on a coroutine and returns the error and response text to the
 * message. Send starts SendRequest. SendRequest passes the URI through ToServer, builds a GET or a
 * form POST according to msg.Type, waits for the request on the frame loop, then calls
 * msg.Complete.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace ZalreLin
{
    public enum WSNetSendType
    {
        Get,
        Post
    }

    /// <summary>
    /// 网络请求的发送：Get 请求 GetRequestUri，Post 以同一地址提交 GetRequestWWWForm 的表单，
    /// 结束后在帧循环里回调 msg.Complete
    /// </summary>
    public class WSNetMgr : SingletonMono<WSNetMgr>
    {
        /// <summary>
        /// 请求地址的默认服务器（GameProtoMsg 里的地址）
        /// </summary>
        private const string DefaultServer = "http://test.example/tcs/";

        /// <summary>
        /// 环境变量 SOLLEVEL_SERVER 设置时用它替换默认服务器，如 "http://127.0.0.1:5080/tcs/"
        /// </summary>
        public static string ToServer(string uri)
        {
            string server = Environment.GetEnvironmentVariable("SOLLEVEL_SERVER");
            // When the variable is unset or empty the URI is kept. Otherwise only the default
            // server prefix is replaced, so URIs on any other host pass through unchanged.
            return string.IsNullOrEmpty(server) ? uri : uri.Replace(DefaultServer, server);
        }

        public void Send(BaseProtoMsg msg)
        {
            StartCoroutine(SendRequest(msg));
        }

        private IEnumerator SendRequest(BaseProtoMsg msg)
        {
            string uri = ToServer(msg.GetRequestUri());
            UnityWebRequest request;
            if (msg.Type == WSNetSendType.Post)
            {
                // A null form is replaced by an empty one, so a Post with no fields still goes out
                // as a POST.
                request = UnityWebRequest.Post(uri, msg.GetRequestWWWForm() ?? new WWWForm());
            }
            else
            {
                request = UnityWebRequest.Get(uri);
            }
            using (request)
            {
                yield return request.SendWebRequest();
                // Runs inside the using, before disposal, because the body text is read from the
                // request; request.error is null on success.
                msg.Complete(request.error, request.downloadHandler.text);
            }
        }
    }
}
