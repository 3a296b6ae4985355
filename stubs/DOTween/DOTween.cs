// Stand-in for Demigiant's DOTween (not available here): only the tweens and calls the game makes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Tweens play at once; they advance on EngineLoop.Updating by Time.deltaTime and are dropped when complete.
    public static class DOTween
    {
        internal static readonly List<Tween> s_Active = new List<Tween>();

        static DOTween()
        {
            EngineLoop.Updating += Update;
            EngineLoop.Resetting += s_Active.Clear;
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new Tweener(duration, () => from = getter(), t => setter(from + (endValue - from) * t)));
        }

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            s_Active.Add(tween);
            return tween;
        }

        static void Update()
        {
            foreach (var tween in s_Active.ToArray())
            {
                if (!tween.m_Playing) continue;
                bool done;
                try
                {
                    done = tween.Goto(tween.m_Elapsed + Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                }
                if (done) s_Active.Remove(tween);
            }
        }
    }

    public abstract class Tween
    {
        internal float m_Duration, m_Elapsed;
        internal bool m_Started, m_Complete, m_Playing = true;
        internal TweenCallback m_OnUpdate, m_OnComplete;

        // Moves to the given time since the start (clamped to the duration); true once complete.
        internal bool Goto(float time)
        {
            if (!m_Started)
            {
                m_Started = true;
                Begin();
            }
            m_Elapsed = Math.Min(time, m_Duration);
            Apply(m_Elapsed);
            m_OnUpdate?.Invoke();
            if (m_Elapsed < m_Duration) return false;
            if (!m_Complete)
            {
                m_Complete = true;
                m_OnComplete?.Invoke();
            }
            return true;
        }

        protected virtual void Begin() { }
        protected abstract void Apply(float time);
    }

    // Start value read when the tween first updates; eased with DOTween's default OutQuad.
    public sealed class Tweener : Tween
    {
        readonly Action m_Begin;
        readonly Action<float> m_Set;

        internal Tweener(float duration, Action begin, Action<float> set)
        {
            m_Duration = duration;
            m_Begin = begin;
            m_Set = set;
        }

        protected override void Begin() => m_Begin();

        protected override void Apply(float time)
        {
            float t = m_Duration > 0 ? time / m_Duration : 1;
            m_Set(1 - (1 - t) * (1 - t));
        }
    }

    // Appended tweens play one after another (linear time), each starting from the value left by the one before.
    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> m_Items = new List<(float, Tween)>();

        /// <summary>
        /// Unlike DOTween, which locks a sequence once it has started, this stub still appends
        /// tweens after that.
        /// </summary>
        public Sequence Append(Tween tween)
        {
            DOTween.s_Active.Remove(tween);
            m_Items.Add((m_Duration, tween));
            m_Duration += tween.m_Duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_Duration += interval;
            return this;
        }

        protected override void Apply(float time)
        {
            foreach (var (start, tween) in m_Items)
                if (time >= start && !tween.m_Complete) tween.Goto(time - start);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnUpdate<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.m_OnUpdate = action;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.m_OnComplete = action;
            return tween;
        }

        public static T Play<T>(this T tween) where T : Tween
        {
            tween.m_Playing = true;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var from = Vector3.zero;
            return DOTween.Add(new Tweener(duration, () => from = target.position, t => target.position = Vector3.LerpUnclamped(from, endValue, t)));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(new Tweener(duration, () => from = target.color.a, t =>
            {
                var color = target.color;
                color.a = from + (endValue - from) * t;
                target.color = color;
            }));
        }
    }
}
