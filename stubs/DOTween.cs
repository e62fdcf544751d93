// Stand-in for DOTween (DG.Tweening), written here from the game's calls and DOTween's docs; not
// taken from DOTween. Tweens play each frame on game time; a finished tween completes its loop and
// is then killed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// There are three eases only, where DOTween's Ease has many more, Linear among them; OutQuad,
    /// the default below, is DOTween's default too.
    /// </summary>
    public enum Ease { OutQuad, InBack, OutBack }

    public delegate void TweenCallback();

    public class Tween
    {
        public bool active = true;
        public bool playedOnce;
        public float position;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal Action begin;
        internal Action<float> apply;
        protected bool complete;
        protected int loops;

        public bool IsComplete() => complete;
        public int CompletedLoops() => loops;
        /// <summary>A tween here plays one loop, so its length is the same with loops or without.</summary>
        public float Duration(bool includeLoops = true) => duration;

        /// <summary>Plays on; returns the time left over past the end, or -1 while it runs.</summary>
        internal virtual float Advance(float dt)
        {
            if (!playedOnce)
            {
                playedOnce = true;
                begin?.Invoke();
            }
            position += dt;
            if (position < duration)
            {
                apply?.Invoke(Eased(position / duration));
                return -1;
            }
            float rest = position - duration;
            position = duration;
            apply?.Invoke(1);
            complete = true;
            loops = 1;
            return rest;
        }

        float Eased(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InBack:
                    return t * t * ((s + 1) * t - s);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        int current;

        public Sequence Append(Tween t)
        {
            DOTween.running.Remove(t);
            items.Add(t);
            duration += t.duration;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) => Append(new Tween { begin = () => callback() });

        internal override float Advance(float dt)
        {
            playedOnce = true;
            position = Math.Min(position + dt, duration);
            for (; current < items.Count; current++)
                if ((dt = items[current].Advance(dt)) < 0)
                    return -1;
            complete = true;
            loops = 1;
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            running.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (var t in running.ToList())
                if (running.Contains(t) && t.Advance(dt) >= 0)
                {
                    t.active = false;
                    running.Remove(t);
                }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = Vector3.zero, to = Vector3.one * endValue;
            return DOTween.Add(new Tweener { duration = duration, begin = () => from = target.localScale, apply = k => target.localScale = from + (to - from) * k });
        }

        /// <summary>Turns each angle the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero, turn = Vector3.zero;
            return DOTween.Add(new Tweener
            {
                duration = duration,
                begin = () =>
                {
                    from = target.rotation.eulerAngles;
                    turn = new Vector3(Short(endValue.x - from.x), Short(endValue.y - from.y), Short(endValue.z - from.z));
                },
                apply = k => target.rotation = Quaternion.Euler(from + turn * k)
            });
        }

        static float Short(float angle) => ((angle % 360) + 540) % 360 - 180;

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }
}
