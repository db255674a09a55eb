using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// 协程管理
    /// </summary>
    public class CoroutineMgr : SingletonMonoDontDestory<CoroutineMgr>
    {

        private List<CoroutineWrapper> currentIterators;

        /// <summary>
        /// 创建协程
        /// 协程示例：IEnumerator CoroutineExample (int i, string s){}
        /// </summary>
        public CoroutineWrapper StartCoroutineWrapper(IEnumerator enumerator)
        {
            CoroutineWrapper item = new CoroutineWrapper(enumerator);
            // Wrappers leave this list through StopCoroutineWrapper, which they also call when
            // they finish on their own.
            currentIterators.Add(item);
            item.Start();
            return item;
        }

        /// <summary>
        /// 销毁协程
        /// 协程示例：IEnumerator CoroutineExample (int i, string s){}
        /// </summary>
        public void StopCoroutineWrapper(CoroutineWrapper coroutineWrapper)
        {
            // Null or unlisted wrappers are ignored; a listed one is removed even if it is no
            // longer running.
            if (coroutineWrapper != null && currentIterators.Contains(coroutineWrapper))
            {
                if (coroutineWrapper.Running)
                {
                    StopCoroutine(coroutineWrapper.Cor);
                }
                currentIterators.Remove(coroutineWrapper);
            }
        }
        protected override void Awake()
        {
            base.Awake();
            // Created in Awake, so starting a wrapper before Awake throws.
            currentIterators = new List<CoroutineWrapper>();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            StopAllCoroutines();
        }

    }
}
