using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GF
{
    /// <summary>
    /// MonoBehaviour base of the app's pages: show/hide, delayed calls, and a global message bus.
    /// A message sent with SendMsg reaches every handler registered under its id, in any GMono of
    /// any scene. The handlers a GMono registered are removed when it is destroyed.
    /// </summary>
    public abstract class GMono : MonoBehaviour
    {
        private static readonly Dictionary<string, List<KeyValuePair<GMono, Action<object>>>> msgDic =
            new Dictionary<string, List<KeyValuePair<GMono, Action<object>>>>();

        protected void Show()
        {
            gameObject.SetActive(true);
        }

        protected void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 延时执行(协程，物体须处于激活状态)
        /// </summary>
        protected void Delay(float seconds, Action action)
        {
            StartCoroutine(DelayCor(seconds, action));
        }

        private IEnumerator DelayCor(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action?.Invoke();
        }

        /// <summary>
        /// 注册消息
        /// </summary>
        protected void RegisterMsg(string msgId, Action<object> handler)
        {
            if (!msgDic.TryGetValue(msgId, out var handlers))
            {
                handlers = new List<KeyValuePair<GMono, Action<object>>>();
                msgDic.Add(msgId, handlers);
            }
            handlers.Add(new KeyValuePair<GMono, Action<object>>(this, handler));
        }

        /// <summary>
        /// 发送消息：handlers run at once, in the order they were registered.
        /// </summary>
        protected void SendMsg(string msgId, object data = null)
        {
            if (!msgDic.TryGetValue(msgId, out var handlers))
            {
                return;
            }
            foreach (var handler in handlers.ToArray())
            {
                handler.Value(data);
            }
        }

        private void OnDestroy()
        {
            foreach (var handlers in msgDic.Values)
            {
                handlers.RemoveAll(h => h.Key == this);
            }
            OnBeforeDestroy();
        }

        /// <summary>
        /// 销毁前的处理(消息已注销)
        /// </summary>
        protected abstract void OnBeforeDestroy();
    }
}
