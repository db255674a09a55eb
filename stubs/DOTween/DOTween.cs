// Stand-in for DOTween (DG.Tweening): tweens that move a value from where it is to an end value over a duration,
// stepped by the frame loop (linear), then call their onComplete. Only DOTween.To for floats and
// Transform.DOScale are used by the app.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        public TweenCallback onComplete;
        internal float duration;
        internal float elapsed;
        internal Action<float> apply; // sets the value at progress 0..1

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class DOTween
    {
        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float from = getter();
            return TweenRunner.Add(duration, t => setter(from + (endValue - from) * t));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return TweenRunner.Add(duration, t => target.localScale = from + (endValue - from) * t);
        }
    }

    /// <summary>The hidden object (kept across scene loads) whose Update steps every running tween.</summary>
    internal class TweenRunner : MonoBehaviour
    {
        static TweenRunner inst;
        readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(float duration, Action<float> apply)
        {
            if (inst == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                inst = go.AddComponent<TweenRunner>();
            }
            var tween = new Tween { duration = duration, apply = apply };
            inst.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.elapsed += Time.deltaTime;
                if (tween.elapsed < tween.duration)
                {
                    tween.apply(tween.elapsed / tween.duration);
                    continue;
                }
                tweens.Remove(tween);
                tween.apply(1f);
                try { tween.onComplete?.Invoke(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
