// Stand-in for Unity's coroutine scheduler. A coroutine runs at once up to its first yield, then
// resumes after Update (yield null or a number: next frame; WaitForSeconds: once that much time
// has passed; a Coroutine, WWW or AsyncOperation: once it is done; WaitForFixedUpdate: next frame)
// or at the end of the frame (WaitForEndOfFrame). A yielded IEnumerator runs nested. Coroutines
// stop with their object's deactivation or destruction, or when stopped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waiting;
        internal int waitFrame;
        internal float resumeAt;
        internal bool endOfFrame;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        /// <summary>
        /// Progress reads 0.9 from the moment of the request and jumps to 1 on load, with none of
        /// Unity's gradual rise.
        /// </summary>
        internal float progressField;
        internal bool isDoneField;

        public bool isDone { get { return isDoneField; } }
        public float progress { get { return progressField; } }
        /// <summary>
        /// Starts false here, unlike Unity's default of true, so a LoadLevelAsync scene never loads
        /// until code sets this to true.
        /// </summary>
        public bool allowSceneActivation { get; set; }
    }

    internal static class Coroutines
    {
        internal enum Phase { AfterUpdate, EndOfFrame }

        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear()
        {
            running.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && !c.done && which(c)).ToList()) Finish(c);
        }

        internal static void StopAll(Behaviour owner)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && !c.done).ToList()) Finish(c);
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            c.stack.Clear();
            running.Remove(c);
        }

        private static bool Ready(Coroutine c, Phase phase)
        {
            if (c.done) return false;
            if (c.endOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.AfterUpdate) return false;
            object w = c.waiting;
            if (w is WaitForSeconds) return Engine.frameCount > c.waitFrame && Engine.time + 0.0001f >= c.resumeAt;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return Engine.frameCount > c.waitFrame;
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine c in running.ToList())
            {
                if (!Ready(c, phase)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    Finish(c);
                    continue;
                }
                Advance(c);
            }
        }

        private static void Advance(Coroutine c)
        {
            c.waiting = null;
            c.endOfFrame = false;
            while (!c.done && c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    // Besides stopping the coroutine and printing, the exception is kept in
                    // Engine.Errors.
                    Engine.ReportException(e, "coroutine of " + c.owner.GetType().Name + " on " + c.owner.name);
                    Finish(c);
                    return;
                }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object value = top.Current;
                IEnumerator nested = value as IEnumerator;
                if (nested != null && !(value is YieldInstruction))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waiting = value;
                c.waitFrame = Engine.frameCount;
                if (value is WaitForSeconds) c.resumeAt = Engine.time + ((WaitForSeconds)value).seconds;
                if (value is WaitForEndOfFrame) c.endOfFrame = true;
                return;
            }
            if (c.stack.Count == 0) Finish(c);
        }
    }
}
