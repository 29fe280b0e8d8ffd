// Stand-in for the Unity engine, written from what src/ calls: WaitForSeconds and the frame loop
// (host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Host: the frame loop, run by the example in frames of a fixed length.
    public static class Time
    {
        public const double frameLength = 0.02;

        static readonly List<(MonoBehaviour owner, IEnumerator routine, double resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();

        public static double time { get; private set; }

        // Runs the routine to its next yield; it goes on when its WaitForSeconds runs out.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                coroutines.Add((owner, routine, time + (wait == null ? 0 : wait.seconds)));
            }
        }

        // Lets the time pass in frames, at least one.
        public static void Pass(double seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / frameLength)); i > 0; i--)
            {
                time += frameLength;
                List<GameObject> objects = GameObject.scene.Where(g => g.live).ToList();
                objects.ForEach(g => g.Awake());
                List<MonoBehaviour> behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (behaviour.gameObject.live && behaviour.enabled && !behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                }
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (behaviour.gameObject.live && behaviour.enabled && behaviour.started)
                    {
                        behaviour.Call("Update");
                    }
                }
                // A coroutine goes on while its behaviour is disabled and ends with its GameObject.
                foreach (var coroutine in coroutines.ToList())
                {
                    if (coroutine.owner.gameObject.destroyed)
                    {
                        coroutines.Remove(coroutine);
                    }
                    else if (time >= coroutine.resumeAt - 1e-6)
                    {
                        coroutines.Remove(coroutine);
                        Resume(coroutine.owner, coroutine.routine);
                    }
                }
            }
        }
    }
}
