// Stand-in for DOTween: the extension methods the game calls, the Transform shortcuts, the
// tween settings (relative, loops), the sequence builders and Duration.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Position(target, endValue, -1, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Position(target, new Vector3(endValue, 0, 0), 0, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Position(target, new Vector3(0, endValue, 0), 1, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tween = new Tweener(target, () => target.rotation.eulerAngles,
                v => target.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue, -1, duration);
            tween.isRotation = true;
            tween.rotateMode = mode;
            DG.Tweening.Core.TweenRunner.Add(tween);
            return tween;
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            var tween = new Tweener(target, () => target.localScale, v => target.localScale = v,
                new Vector3(0, endValue, 0), 1, duration);
            DG.Tweening.Core.TweenRunner.Add(tween);
            return tween;
        }

        private static Tweener Position(Transform target, Vector3 endValue, int axis, float duration)
        {
            var tween = new Tweener(target, () => target.position, v => target.position = v, endValue, axis, duration);
            DG.Tweening.Core.TweenRunner.Add(tween);
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        // The end value becomes an offset from the start value; only before the tween starts.
        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t != null && !t.started)
            {
                t.isRelative = true;
            }
            return t;
        }

        // -1 loops forever; 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null)
            {
                return t;
            }
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        // Places the tween after the current end of the sequence.
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.AppendStep(t);
            }
            return s;
        }

        // Places the tween at the start of the last appended tween.
        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.AddStep(t, s.LastAppendedStart);
            }
            return s;
        }

        // Places the tween at the given time.
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null)
            {
                s.AddStep(t, atPosition);
            }
            return s;
        }
    }

    public static class TweenExtensions
    {
        // Seconds the tween lasts: one loop, or all loops (Mathf.Infinity when it loops forever).
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null)
            {
                return 0;
            }
            return includeLoops ? t.FullDuration : t.LoopDuration;
        }
    }
}
