// Stand-in for DOTween: a sequence, a timeline of tweens placed at start times. A tween in it
// reads its start values when the sequence first reaches it.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private class Step
        {
            public Tween tween;
            public float start;
        }

        // Ordered by start time; steps with the same start keep the order they were added in.
        private readonly List<Step> steps = new List<Step>();
        private float lastAppendedStart;
        private float lastLocal;

        internal Sequence()
        {
        }

        // The end of the last step.
        internal override float LoopDuration
        {
            get
            {
                float end = 0;
                foreach (Step step in steps)
                {
                    float stepEnd = step.start + step.tween.FullDuration;
                    if (stepEnd > end)
                    {
                        end = stepEnd;
                    }
                }
                return end;
            }
        }

        internal void AddStep(Tween tween, float start)
        {
            if (tween == null || tween == this)
            {
                return;
            }
            DG.Tweening.Core.TweenRunner.Remove(tween);
            tween.parent = this;
            var step = new Step();
            step.tween = tween;
            step.start = start < 0 ? 0 : start;
            int i = steps.Count;
            while (i > 0 && steps[i - 1].start > step.start)
            {
                i--;
            }
            steps.Insert(i, step);
        }

        internal float AppendStep(Tween tween)
        {
            float start = LoopDuration;
            AddStep(tween, start);
            lastAppendedStart = start;
            return start;
        }

        internal float LastAppendedStart
        {
            get { return lastAppendedStart; }
        }

        internal override void Startup()
        {
        }

        // Moves every step it has reached to its own point of time. Moving forward, steps are
        // applied from the earliest; moving back, from the latest, so the earlier step wins.
        internal override void ApplyLoopTime(float local)
        {
            bool backward = local < lastLocal;
            lastLocal = local;
            int n = steps.Count;
            for (int k = 0; k < n; k++)
            {
                Step step = steps[backward ? n - 1 - k : k];
                Tween tween = step.tween;
                if (tween.killed)
                {
                    continue;
                }
                if (tween.TargetGone)
                {
                    tween.killed = true;
                    continue;
                }
                float t = local - step.start;
                if (!tween.started && t < 0)
                {
                    continue;
                }
                if (t < 0)
                {
                    t = 0;
                }
                if (t > tween.FullDuration)
                {
                    t = tween.FullDuration;
                }
                if (tween.started && t == tween.position)
                {
                    continue;
                }
                tween.Goto(t);
            }
        }
    }
}
