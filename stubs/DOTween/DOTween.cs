// Stand-in for DOTween's static entry point (DG.Tweening.DOTween), its enums and delegates, and the hidden runner that drives tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    /// <summary>
    /// Only these eases exist in this stub; DOTween's Ease enum has many more values, and its
    /// LoopType also has Incremental.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InExpo, InBack, OutBack, InOutBack }

    public static class DOTween
    {
        static readonly List<Tween> activeTweens = new List<Tween>();
        static DOTweenComponent runner;

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Register(s);
            return s;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Register(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Register(new TweenerCore<Vector3>(getter, setter, endValue, duration,
                (a, b, t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t)));
        }

        /// <summary>
        /// Only tweens whose SetTarget target equals the argument are killed here; DOTween's Kill
        /// also kills tweens whose id equals it, and takes a flag to complete them first.
        /// </summary>
        public static int Kill(object targetOrId)
        {
            int count = 0;
            foreach (var t in activeTweens.ToArray())
            {
                if (targetOrId == null || !t.active || !Equals(t.target, targetOrId)) continue;
                t.DoKill();
                count++;
            }
            return count;
        }

        internal static T Register<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                // A destroyed runner (EngineHost.Reset) takes the tweens of its world with it.
                if (!ReferenceEquals(runner, null))
                {
                    foreach (var old in activeTweens) old.Drop();
                    activeTweens.Clear();
                }
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            activeTweens.Add(t);
            return t;
        }

        internal static void Unregister(Tween t)
        {
            activeTweens.Remove(t);
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in activeTweens.ToArray())
            {
                if (!t.active || t.sequenceParent != null) continue;
                if (t.TargetDestroyed())
                {
                    t.DoKill();
                    continue;
                }
                if (t.isPlaying) t.Tick(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            }
        }
    }

    // Hidden runner: advances every active tween once per frame.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}
