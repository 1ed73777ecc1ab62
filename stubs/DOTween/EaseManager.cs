// Stand-in for DOTween's ease functions (DG.Tweening.Core.Easing.EaseManager): Robert Penner's equations, overshoot 1.70158.
using System;

namespace DG.Tweening
{
    public static class EaseManager
    {
        const float Overshoot = 1.70158f;
        const float HalfPi = (float)(Math.PI / 2), TwoPi = (float)(Math.PI * 2);

        public static float Evaluate(Ease ease, float time, float duration)
        {
            if (duration <= 0f) return 1f;
            float x = time / duration;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1f - (float)Math.Cos(x * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(x * HalfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * x) - 1f);
                case Ease.InQuad: return In(x, 2);
                case Ease.Unset:
                case Ease.OutQuad: return Out(x, 2);
                case Ease.InOutQuad: return InOut(x, 2);
                case Ease.InCubic: return In(x, 3);
                case Ease.OutCubic: return Out(x, 3);
                case Ease.InOutCubic: return InOut(x, 3);
                case Ease.InQuart: return In(x, 4);
                case Ease.OutQuart: return Out(x, 4);
                case Ease.InOutQuart: return InOut(x, 4);
                case Ease.InQuint: return In(x, 5);
                case Ease.OutQuint: return Out(x, 5);
                case Ease.InOutQuint: return InOut(x, 5);
                case Ease.InExpo: return x <= 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1));
                case Ease.OutExpo: return x >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * x);
                case Ease.InOutExpo:
                    if (x <= 0f) return 0f;
                    if (x >= 1f) return 1f;
                    return x < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * x - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * x + 10);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1 - x * x);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (x - 1) * (x - 1));
                case Ease.InOutCirc:
                    return x < 0.5f ? 0.5f * (1f - (float)Math.Sqrt(1 - 4 * x * x))
                        : 0.5f * ((float)Math.Sqrt(1 - (2 * x - 2) * (2 * x - 2)) + 1f);
                case Ease.InElastic: return x <= 0f || x >= 1f ? x : -Elastic(x - 1, 0.3f);
                case Ease.OutElastic: return x <= 0f || x >= 1f ? x : Elastic(-x, 0.3f) + 1f;
                case Ease.InOutElastic:
                    if (x <= 0f || x >= 1f) return x;
                    return x < 0.5f ? -0.5f * Elastic(2 * x - 1, 0.45f) : 0.5f * Elastic(1 - 2 * x, 0.45f) + 1f;
                case Ease.InBack: return x * x * ((Overshoot + 1) * x - Overshoot);
                case Ease.OutBack: x -= 1; return x * x * ((Overshoot + 1) * x + Overshoot) + 1;
                case Ease.InOutBack:
                    const float s = Overshoot * 1.525f;
                    x *= 2;
                    if (x < 1) return 0.5f * (x * x * ((s + 1) * x - s));
                    x -= 2;
                    return 0.5f * (x * x * ((s + 1) * x + s) + 2);
                case Ease.InBounce: return 1f - OutBounce(1f - x);
                case Ease.OutBounce: return OutBounce(x);
                case Ease.InOutBounce: return x < 0.5f ? 0.5f * (1f - OutBounce(1f - 2 * x)) : 0.5f * OutBounce(2 * x - 1) + 0.5f;
                default: return x;
            }
        }

        static float In(float x, int p) { return (float)Math.Pow(x, p); }
        static float Out(float x, int p) { return 1f - (float)Math.Pow(1 - x, p); }
        static float InOut(float x, int p)
        {
            return x < 0.5f ? (float)(Math.Pow(2, p - 1) * Math.Pow(x, p)) : 1f - (float)Math.Pow(2 - 2 * x, p) / 2f;
        }

        // 2^(10u) * sin((u - p/4) * 2pi / p) for u <= 0 (amplitude 1).
        static float Elastic(float u, float period)
        {
            return (float)(Math.Pow(2, 10 * u) * Math.Sin((u - period / 4) * TwoPi / period));
        }

        static float OutBounce(float x)
        {
            if (x < 1 / 2.75f) return 7.5625f * x * x;
            if (x < 2 / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
            if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
            x -= 2.625f / 2.75f;
            return 7.5625f * x * x + 0.984375f;
        }
    }
}
