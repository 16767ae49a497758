// Part of the plug-in stand-ins: the hidden object that drives the DOTween and HOTween stand-ins on
// scaled time. The first tween creates it and it survives scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StandIn
{
    public class Ticker : MonoBehaviour
    {
        static Ticker instance;
        readonly List<Func<float, bool>> jobs = new List<Func<float, bool>>();

        // The job runs each frame with the scaled frame time until it answers false.
        internal static void Add(Func<float, bool> job)
        {
            if (instance == null)
            {
                var go = new GameObject("[Tweens]") { hidden = true };
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Ticker>();
            }
            instance.jobs.Add(job);
        }

        void Update()
        {
            foreach (Func<float, bool> job in jobs.ToList())
            {
                try
                {
                    if (!job(Time.deltaTime)) jobs.Remove(job);
                }
                catch (Exception e)
                {
                    jobs.Remove(job);
                    Engine.Error(e);
                }
            }
        }

        // How far along a tween is after elapsed seconds, with loops passes (-1: forever) of duration
        // seconds; a yoyo loop runs every other pass backwards.
        internal static float Loop(float elapsed, float duration, int loops, bool yoyo, out bool over)
        {
            over = loops >= 0 && elapsed >= duration * loops;
            if (over) return 1;
            float p = elapsed % duration / duration;
            return yoyo && (int)(elapsed / duration) % 2 == 1 ? 1 - p : p;
        }

        // The point at fraction p of the way along the line through the points.
        internal static Vector3 Along(Vector3[] points, float p)
        {
            float length = 0;
            for (int i = 1; i < points.Length; i++) length += (points[i] - points[i - 1]).magnitude;
            float left = p * length;
            for (int i = 1; i < points.Length; i++)
            {
                float leg = (points[i] - points[i - 1]).magnitude;
                if (left <= leg && leg > 0) return Vector3.Lerp(points[i - 1], points[i], left / leg);
                left -= leg;
            }
            return points[points.Length - 1];
        }
    }
}
