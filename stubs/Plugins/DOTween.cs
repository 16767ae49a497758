// Stand-in for the DOTween plug-in (DG.Tweening): tweens of a transform's position and scale, paths
// and sequences of intervals and callbacks, run on scaled time by StandIn.Ticker.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these two eases exist here, far fewer than in DOTween; Step applies InSine as 1 −
    /// cos(p·π/2), so p = 0.5 gives about 0.29.
    /// </summary>
    public enum Ease { Linear, InSine }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear }

    public enum PathMode { TopDown2D }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool relative;
        internal Transform target;
        internal Action begin;
        internal Action<float> apply;
        TweenCallback onComplete;

        internal Tween(float duration)
        {
            this.duration = duration;
            Ticker.Add(Step);
        }

        public Tween SetEase(Ease e) { ease = e; return this; }
        public Tween SetLoops(int count, LoopType type) { loops = count; loopType = type; return this; }
        public Tween SetRelative() { relative = true; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        protected virtual void Reach(float time) { }

        bool Step(float dt)
        {
            if ((object)target != null && target.destroyed) return false;
            if (begin != null) begin();
            begin = null;
            elapsed += dt;
            Reach(elapsed);
            bool over;
            float p = Ticker.Loop(elapsed, duration, loops, loopType == LoopType.Yoyo, out over);
            if (apply != null) apply(ease == Ease.InSine ? 1 - (float)Math.Cos(p * Math.PI / 2) : p);
            if (over && onComplete != null) onComplete();
            return !over;
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, TweenCallback call)> calls = new List<(float, TweenCallback)>();

        internal Sequence() : base(0) { }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            calls.Add((duration, callback));
            return this;
        }

        protected override void Reach(float time)
        {
            foreach (var c in calls.Where(c => c.at <= time).ToList())
            {
                // Each callback is removed once it has run, so on a looped Sequence it fires only
                // on the first pass, unlike DOTween, which runs appended callbacks again on every
                // loop.
                calls.Remove(c);
                c.call();
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    public static class ShortcutExtensions
    {
        static Tween To(Transform t, float duration, Func<Vector3> from, Func<Vector3, float, Vector3> at, Action<Vector3> set)
        {
            var tween = new Tween(duration) { target = t };
            Vector3 start = Vector3.zero;
            tween.begin = () => start = from();
            tween.apply = p => set(at(start, p));
            return tween;
        }

        public static Tween DOMoveY(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () => t.position, (s, p) => new Vector3(s.x, s.y + (endValue - s.y) * p, s.z), v => t.position = v);
        }

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => t.localScale, (s, p) => Vector3.Lerp(s, endValue, p), v => t.localScale = v);
        }

        // From the start through the points; with SetRelative the points are offsets from the start.
        public static Tween DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.TopDown2D)
        {
            Tween tween = null;
            tween = To(t, duration, () => t.position, (s, p) => Ticker.Along(new[] { s }.Concat(path.Select(v => tween.relative ? s + v : v)).ToArray(), p), v => t.position = v);
            return tween;
        }
    }
}
