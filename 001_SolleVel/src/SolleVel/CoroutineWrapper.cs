/*
 * Runs an IEnumerator as a coroutine on CoroutineMgr and tracks whether it is still running.
 */
using System.Collections;
using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// A coroutine run on CoroutineMgr, which knows whether it is still running.
    /// </summary>
    public class CoroutineWrapper
    {
        private readonly IEnumerator enumerator;

        public bool Running { get; private set; }
        public Coroutine Cor { get; private set; }

        public CoroutineWrapper(IEnumerator enumerator)
        {
            this.enumerator = enumerator;
        }

        public void Start()
        {
            Running = true;
            Cor = CoroutineMgr.Inst.StartCoroutine(Run());
        }

        private IEnumerator Run()
        {
            // Yielding the enumerator runs it as a nested coroutine, so the lines below run only
            // after it ends.
            yield return enumerator;
            Running = false;
            CoroutineMgr.Inst.StopCoroutineWrapper(this);
        }
    }
}
