// Stand-in for DOTween's ease functions (DG.Tweening.Core.Easing.EaseManager): Robert Penner's equations, overshoot 1.70158.
using System;

namespace DG.Tweening
{
    public static class EaseManager
    {
        /// <summary>
        /// The overshoot is fixed here; DOTween's Back eases take it per tween from SetEase's
        /// overshoot argument.
        /// </summary>
        const float Overshoot = 1.70158f;

        public static float Evaluate(Ease ease, float time, float duration)
        {
            if (duration <= 0f) return 1f;
            float x = time / duration;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InQuad: return x * x;
                case Ease.OutQuad: return 1f - (1f - x) * (1f - x);
                case Ease.InExpo: return x <= 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1));
                case Ease.InBack: return x * x * ((Overshoot + 1) * x - Overshoot);
                case Ease.OutBack: x -= 1; return x * x * ((Overshoot + 1) * x + Overshoot) + 1;
                case Ease.InOutBack:
                    const float s = Overshoot * 1.525f;
                    x *= 2;
                    if (x < 1) return 0.5f * (x * x * ((s + 1) * x - s));
                    x -= 2;
                    return 0.5f * (x * x * ((s + 1) * x + s) + 2);
                default: return x;
            }
        }
    }
}
