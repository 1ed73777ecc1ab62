// Stand-in for DOTween's static entry point (DG.Tweening.DOTween), its enums and delegates, and the hidden runner that drives tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    public static class DOTween
    {
        public static bool defaultAutoKill = true;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static LoopType defaultLoopType = LoopType.Restart;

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

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Register(new TweenerCore<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (var t in activeTweens.ToArray())
            {
                if (targetOrId == null || !t.active || (!Equals(t.target, targetOrId) && !Equals(t.id, targetOrId))) continue;
                t.DoKill(complete);
                count++;
            }
            return count;
        }

        public static int KillAll(bool complete = false)
        {
            var all = activeTweens.ToArray();
            foreach (var t in all) t.DoKill(complete);
            return all.Length;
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
                    t.DoKill(false);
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
