// Stand-in for Unity's engine (UnityEngine): MonoBehaviour and coroutines. StandIn.Engine resumes a
// coroutine each frame once what it yielded is over: null (one frame), WaitForSeconds (scaled
// time) or WWW (until done).
using System.Collections;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            var c = new Coroutine { routine = routine, name = methodName };
            routines.Add(c);
            Engine.Resume(this, c);
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines)
            {
                if (c.name == methodName) c.stopped = true;
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal string name;
        internal bool stopped;
        internal float until;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
