// Stands in for the Unity engine: UnityEngine.Coroutine, a routine run a step a frame. It waits
// one frame for null or any other value, simulated seconds for WaitForSeconds, and a WWW until it
// is done. An exception ends it and is logged.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private int yieldFrame;
        private double resumeTime;
        private WWW download;
        internal bool finished;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            running.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running)
                if (ReferenceEquals(c.owner, owner))
                    c.finished = true;
        }

        // One pass a frame; routines started during it wait for the next frame.
        internal static void RunAll()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.finished && c.Ready())
                    c.Advance();
            }
            running.RemoveAll(c => c.finished);
        }

        private bool Ready()
        {
            if (Time.frame <= yieldFrame)
                return false;
            if (download != null)
                download.WaitDone();
            return Time.Now >= resumeTime - 1e-6;
        }

        private void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception ex)
            {
                LifeCycle.LogException(ex);
                more = false;
            }
            if (!more || finished)
            {
                finished = true;
                return;
            }
            object current = routine.Current;
            yieldFrame = Time.frame;
            var wait = current as WaitForSeconds;
            resumeTime = wait == null ? 0 : Time.Now + wait.seconds;
            download = current as WWW;
        }
    }
}
