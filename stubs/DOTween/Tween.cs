// Stand-in for DOTween's Tween, Tweener and Sequence (DG.Tweening): values move over frames with eases, loops and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object target;
        /// <summary>
        /// Only update and complete callbacks exist in this stub; DOTween's Tween also has OnStart,
        /// OnPlay, OnStepComplete, OnKill and others.
        /// </summary>
        public TweenCallback onUpdate, onComplete;

        internal float delay, elapsedDelay, duration, position;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool isIndependentUpdate, startupDone, isComplete;
        internal bool active = true, isPlaying = true;
        internal Sequence sequenceParent;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal bool TargetDestroyed()
        {
            var o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        internal virtual void Startup() { }
        internal abstract void Render(float from, float to);

        // Loop index at a position (time since start, delay excluded).
        internal int LoopAt(float p)
        {
            if (duration <= 0f) return Math.Max(loops, 1) - 1;
            int k = (int)Math.Floor(p / duration);
            if (loops >= 0 && k >= loops) k = loops - 1;
            return Math.Max(k, 0);
        }

        // Time inside loop k; Yoyo loops with an odd index run backwards.
        internal float LocalAt(float p, int k)
        {
            float l = duration <= 0f ? 0f : Mathf.Clamp(p - k * duration, 0f, duration);
            return loopType == LoopType.Yoyo && (k & 1) == 1 ? duration - l : l;
        }

        // Root tweens: advance by one frame.
        internal void Tick(float dt)
        {
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            Goto(Math.Min(position + dt, FullDuration));
            if (isComplete && active)
            {
                if (autoKill) DoKill();
                else isPlaying = false;
            }
        }

        internal void Goto(float to)
        {
            if (this is Tweener && TargetDestroyed())
            {
                position = to;
                return;
            }
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            float from = position;
            position = to;
            if (to < FullDuration) isComplete = false;
            Render(from, to);
            if (onUpdate != null) onUpdate();
            if (!isComplete && to >= FullDuration)
            {
                isComplete = true;
                if (onComplete != null) onComplete();
            }
        }

        /// <summary>
        /// No kill callback runs here and the tween can't be completed before it is killed, unlike
        /// DOTween's Kill(complete).
        /// </summary>
        internal void DoKill()
        {
            if (!active) return;
            DOTween.Unregister(this);
            Drop();
        }

        // Deactivates without callbacks.
        internal void Drop()
        {
            active = false;
            isPlaying = false;
            target = null;
            KillChildren();
        }

        internal virtual void KillChildren() { }
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>
    /// This stub uses a single value type for the getter, setter, start and end; DOTween's
    /// TweenerCore takes three type arguments: start type, end type and plug options.
    /// </summary>
    public class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        internal T startValue, endValue;
        internal Func<T, T, T> adjustEnd;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
            if (adjustEnd != null) endValue = adjustEnd(startValue, endValue);
        }

        internal override void Render(float from, float to)
        {
            int k = LoopAt(to);
            float f = EaseManager.Evaluate(easeType, LocalAt(to, k), duration);
            setter(lerp(startValue, endValue, f));
        }
    }

    public sealed class Sequence : Tween
    {
        class Item
        {
            public float start;
            public Tween tween;
        }

        readonly List<Item> items = new List<Item>();
        internal float lastInsertTime;

        internal Sequence()
        {
        }

        internal void Insert(float at, Tween t)
        {
            if (t == null || !t.active || t.sequenceParent != null || t == this) return;
            DOTween.Unregister(t);
            at += t.delay;
            lastInsertTime = at;
            t.sequenceParent = this;
            t.delay = t.elapsedDelay = 0f;
            t.autoKill = false;
            if (t.loops < 0) t.loops = 1;
            var it = new Item { start = at, tween = t };
            int i = items.Count;
            while (i > 0 && items[i - 1].start > it.start) i--;
            items.Insert(i, it);
            float end = it.start + t.FullDuration;
            if (end > duration) duration = end;
        }

        // Sequences only play forwards; each new loop starts again from the rewound children.
        internal override void Render(float from, float to)
        {
            int kf = LoopAt(from), kt = LoopAt(to);
            for (int k = kf; k <= kt; k++)
            {
                if (k != kf) Rewind();
                RenderSpan(k == kf ? LocalAt(from, k) : 0f, k == kt ? LocalAt(to, k) : duration);
            }
        }

        // Moves the children whose span the playhead crossed from local time a to b, in child order.
        void RenderSpan(float a, float b)
        {
            for (int n = 0; n < items.Count; n++)
            {
                var it = items[n];
                float full = it.tween.FullDuration;
                if (it.start > b || it.start + full < a) continue;
                it.tween.Goto(Mathf.Clamp(b - it.start, 0f, full));
            }
        }

        // Puts every started child back to its start, last child first.
        void Rewind()
        {
            for (int n = items.Count - 1; n >= 0; n--)
            {
                var it = items[n];
                if (!it.tween.startupDone) continue;
                it.tween.Goto(0f);
                it.tween.isComplete = false;
            }
        }

        internal override void KillChildren()
        {
            foreach (var it in items) it.tween.Drop();
        }
    }
}
