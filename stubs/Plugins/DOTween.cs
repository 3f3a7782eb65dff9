// Stand-in for DOTween (outside library, a small working replacement): tweens of a transform's
// position, scale and rotation that run on scaled time each frame, with their eases and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, OutQuint, InOutCubic }

    public class Tweener
    {
        internal Transform m_Target;
        internal float m_Duration, m_Elapsed;
        internal int m_Frame;
        internal Ease m_Ease;
        internal Action<float, float> m_Apply;
        internal Action m_Begin;
        TweenCallback m_OnComplete, m_OnUpdate;

        public Tweener OnComplete(TweenCallback action) { m_OnComplete = action; return this; }
        public Tweener OnUpdate(TweenCallback action) { m_OnUpdate = action; return this; }
        public Tweener SetEase(Ease ease) { m_Ease = ease; return this; }

        float Eased(float t)
        {
            switch (m_Ease)
            {
                case Ease.OutQuint: return 1f - (float)Math.Pow(1f - t, 5);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        /// <summary>Moves on by this frame's scaled time; tells whether the tween has ended.</summary>
        internal bool Step()
        {
            if (m_Begin != null)
            {
                m_Begin();
                m_Begin = null;
            }
            float before = m_Duration <= 0f ? 0f : Eased(Mathf.Clamp01(m_Elapsed / m_Duration));
            m_Elapsed += Time.deltaTime;
            float after = m_Duration <= 0f ? 1f : Eased(Mathf.Clamp01(m_Elapsed / m_Duration));
            m_Apply(before, after);
            if (m_OnUpdate != null) m_OnUpdate();
            if (m_Elapsed < m_Duration) return false;
            if (m_OnComplete != null) m_OnComplete();
            return true;
        }
    }

    public static class DOTween
    {
        static List<Tweener> s_Tweens = new List<Tweener>();

        internal static Tweener Add(Transform target, float duration, Action<float, float> apply, Action begin = null)
        {
            Tweener t = new Tweener { m_Target = target, m_Duration = duration, m_Apply = apply, m_Begin = begin, m_Frame = Time.frameCount };
            s_Tweens.Add(t);
            return t;
        }

        /// <summary>Each tween begins on the frame after it was made, so a zero-length one ends then.</summary>
        internal static void Update()
        {
            foreach (Tweener t in s_Tweens.ToArray())
            {
                if (!s_Tweens.Contains(t) || t.m_Frame >= Time.frameCount) continue;
                if (t.m_Target == null || t.Step()) s_Tweens.Remove(t);
            }
        }

        internal static int Kill(Transform target) { return s_Tweens.RemoveAll(t => t.m_Target == (object)target); }

        internal static void Clear() { s_Tweens.Clear(); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            return DOTween.Add(target, duration, (a, b) => target.localPosition += byValue * (b - a));
        }

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            return DOTween.Add(target, duration, (a, b) => target.position += byValue * (b - a));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(target, duration, (a, b) => target.localPosition = from + (endValue - from) * b, () => from = target.localPosition);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(target, duration, (a, b) => target.localScale = from + (endValue - from) * b, () => from = target.localScale);
        }

        /// <summary>Turns each angle the short way round to the end value.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero, by = Vector3.zero;
            return DOTween.Add(target, duration, (a, b) => target.localEulerAngles = from + by * b, () =>
            {
                from = target.localEulerAngles;
                by = new Vector3(Shortest(endValue.x - from.x), Shortest(endValue.y - from.y), Shortest(endValue.z - from.z));
            });
        }

        static float Shortest(float degrees)
        {
            degrees %= 360f;
            return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
        }

        public static int DOKill(this Transform target) { return DOTween.Kill(target); }
    }
}
