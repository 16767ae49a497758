// Stand-in for the HOTween plug-in (Holoville.HOTween): a transform moved along a path's points,
// looped, paused and played, run on scaled time by StandIn.Ticker.
using StandIn;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum LoopType { Restart, Yoyo }

    public enum EaseType { Linear }

    public class TweenParms
    {
        internal Path.PlugVector3Path path;
        internal int loops = 1;
        internal LoopType loopType;

        public TweenParms Prop(string propertyName, Path.PlugVector3Path value) { path = value; return this; }
        public TweenParms Loops(int count, LoopType type) { loops = count; loopType = type; return this; }
        public TweenParms Ease(EaseType easeType) { return this; }
    }

    public class Tweener
    {
        internal bool paused;

        public void Pause() { paused = true; }
        public void Play() { paused = false; }
    }

    public static class HOTween
    {
        // One pass along the path takes duration seconds; a Yoyo loop comes back the same way.
        public static Tweener To(Transform target, float duration, TweenParms parms)
        {
            var tweener = new Tweener();
            float elapsed = 0;
            Ticker.Add(dt =>
            {
                if (target == null) return false;
                if (tweener.paused) return true;
                elapsed += dt;
                bool over;
                target.position = Ticker.Along(parms.path.points, Ticker.Loop(elapsed, duration, parms.loops, parms.loopType == LoopType.Yoyo, out over));
                return !over;
            });
            return tweener;
        }
    }
}

namespace Holoville.HOTween.Path
{
    public class HOPath : MonoBehaviour
    {
        public Vector3[] Points;

        public PlugVector3Path MakePlugVector3Path() { return new PlugVector3Path { points = Points }; }
    }

    public class PlugVector3Path
    {
        internal Vector3[] points;

        public PlugVector3Path Is2D(bool is2D) { return this; }
    }
}
