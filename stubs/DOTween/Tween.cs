// Stand-in for DOTween: the base of tweens and sequences. A tween has the length of one loop,
// a loop count (-1 forever) and a loop type, and is moved to a point of its timeline by Goto.
// It reads its start values the first time it plays.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isRelative;
        internal Sequence parent;
        internal bool started;
        internal bool killed;
        // Time played so far, all loops counted (only the runner moves it on).
        internal float elapsed;
        // The timeline point last applied; -1 before the first.
        internal float position = -1;
        internal UnityEngine.Object target;

        internal abstract float LoopDuration { get; }

        internal float FullDuration
        {
            get
            {
                if (loops < 0)
                {
                    return Mathf.Infinity;
                }
                return LoopDuration * loops;
            }
        }

        internal bool IsInfinite
        {
            get { return loops < 0; }
        }

        // True once the object the tween moves has been destroyed.
        internal bool TargetGone
        {
            get { return !ReferenceEquals(target, null) && target == null; }
        }

        internal abstract void Startup();

        // Shows the point `local` (0 .. LoopDuration) of one loop.
        internal abstract void ApplyLoopTime(float local);

        // Moves the tween to `time` on its whole timeline (all loops).
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            float full = FullDuration;
            if (time > full)
            {
                time = full;
            }
            if (time < 0)
            {
                time = 0;
            }
            position = time;

            float d = LoopDuration;
            if (d <= 0)
            {
                ApplyLoopTime(0);
                return;
            }
            int loopIndex = (int)Math.Floor(time / d);
            float local = time - loopIndex * d;
            if (loops >= 0 && loopIndex >= loops)
            {
                loopIndex = loops - 1;
                local = d;
            }
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                local = d - local;
            }
            ApplyLoopTime(local);
        }
    }
}
