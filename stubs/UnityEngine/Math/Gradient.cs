// Stand-in for UnityEngine: Gradient with its colour and alpha keys, evaluated as Unity blends them.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        /// <summary>
        /// Keys change only through the two properties below; Unity also offers SetKeys to replace
        /// both arrays in one call.
        /// </summary>
        private GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        private GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        /// <summary>The colour keys, kept sorted by time (a copy, as Unity returns).</summary>
        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])_colorKeys.Clone();
            set
            {
                var keys = (GradientColorKey[])(value ?? Array.Empty<GradientColorKey>()).Clone();
                Array.Sort(keys, (p, q) => p.time.CompareTo(q.time));
                _colorKeys = keys;
            }
        }

        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])_alphaKeys.Clone();
            set
            {
                var keys = (GradientAlphaKey[])(value ?? Array.Empty<GradientAlphaKey>()).Clone();
                Array.Sort(keys, (p, q) => p.time.CompareTo(q.time));
                _alphaKeys = keys;
            }
        }

        /// <summary>The colour at <paramref name="time"/> (clamped to 0..1): the rgb of the colour keys and the alpha of the alpha keys.</summary>
        public Color Evaluate(float time)
        {
            // Always blends linearly between neighbouring keys, as Unity's default
            // GradientMode.Blend does; this stub has no mode property, so Unity's
            // GradientMode.Fixed, which holds each key's value until the next key, cannot be
            // chosen.
            time = Mathf.Clamp01(time);
            Color c = Color.white;
            int n = _colorKeys.Length;
            if (n > 0)
            {
                int i = 0;
                while (i < n && _colorKeys[i].time < time) i++;
                if (i == 0) c = _colorKeys[0].color;
                else if (i == n) c = _colorKeys[n - 1].color;
                else
                {
                    GradientColorKey lo = _colorKeys[i - 1], hi = _colorKeys[i];
                    float span = hi.time - lo.time;
                    c = Color.LerpUnclamped(lo.color, hi.color, span > 0f ? (time - lo.time) / span : 1f);
                }
            }
            float alpha = 1f;
            int m = _alphaKeys.Length;
            if (m > 0)
            {
                int i = 0;
                while (i < m && _alphaKeys[i].time < time) i++;
                if (i == 0) alpha = _alphaKeys[0].alpha;
                else if (i == m) alpha = _alphaKeys[m - 1].alpha;
                else
                {
                    GradientAlphaKey lo = _alphaKeys[i - 1], hi = _alphaKeys[i];
                    float span = hi.time - lo.time;
                    alpha = Mathf.LerpUnclamped(lo.alpha, hi.alpha, span > 0f ? (time - lo.time) / span : 1f);
                }
            }
            c.a = alpha;
            return c;
        }
    }
}
