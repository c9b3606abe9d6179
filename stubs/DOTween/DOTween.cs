// Stand-in for DOTween: the entry points the game calls (Init, To, Sequence) and the settings
// enums. Tweens run on a hidden runner object, one frame step of game time each Update.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        // Turns the short way to the target angles.
        Fast,
        // Turns through the full difference of the angles.
        FastBeyond360
    }

    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }

    public interface IDOTweenInit
    {
    }

    public static class DOTween
    {
        // In safe mode a tween whose getter or setter throws is killed instead of failing the frame.
        internal static bool useSafeMode = true;
        internal static bool recycleAllByDefault;
        internal static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        private class Settings : IDOTweenInit
        {
        }

        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (recycleAllByDefault.HasValue)
            {
                DOTween.recycleAllByDefault = recycleAllByDefault.Value;
            }
            if (useSafeMode.HasValue)
            {
                DOTween.useSafeMode = useSafeMode.Value;
            }
            if (logBehaviour.HasValue)
            {
                DOTween.logBehaviour = logBehaviour.Value;
            }
            TweenRunner.Ensure();
            return new Settings();
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            var tween = new Tweener(null, () => getter(), v => setter(v), endValue, -1, duration);
            TweenRunner.Add(tween);
            return tween;
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            TweenRunner.Add(sequence);
            return sequence;
        }
    }
}
