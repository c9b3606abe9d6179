// Stand-in for DOTween: a tween of one Vector3 value (or one axis of it) from its start to an
// end value, linear in time. With SetRelative the end value is an offset from the start.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Vector3 endValue;
        // -1 tweens the whole value, 0/1/2 only x/y/z.
        private readonly int axis;
        private readonly float duration;
        // Rotation in euler angles: with Fast the change per angle is taken the short way round.
        internal bool isRotation;
        internal RotateMode rotateMode = RotateMode.Fast;

        private Vector3 from;
        private Vector3 to;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, int axis, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.axis = axis;
            this.duration = duration < 0 ? 0 : duration;
        }

        internal override float LoopDuration
        {
            get { return duration; }
        }

        internal override void Startup()
        {
            from = getter();
            to = isRelative ? from + endValue : endValue;
            if (axis >= 0)
            {
                float start = Get(from, axis);
                Set(ref to, axis, isRelative ? start + Get(endValue, axis) : Get(endValue, axis));
            }
            if (isRotation && !isRelative && rotateMode == RotateMode.Fast)
            {
                to = new Vector3(from.x + ShortWay(to.x - from.x), from.y + ShortWay(to.y - from.y), from.z + ShortWay(to.z - from.z));
            }
        }

        internal override void ApplyLoopTime(float local)
        {
            float f = duration > 0 ? local / duration : 1;
            if (axis < 0)
            {
                setter(from + (to - from) * f);
                return;
            }
            Vector3 v = getter();
            float a = Get(from, axis);
            Set(ref v, axis, a + (Get(to, axis) - a) * f);
            setter(v);
        }

        private static float ShortWay(float delta)
        {
            delta = delta % 360;
            if (delta > 180)
            {
                delta -= 360;
            }
            else if (delta < -180)
            {
                delta += 360;
            }
            return delta;
        }

        private static float Get(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        private static void Set(ref Vector3 v, int axis, float value)
        {
            if (axis == 0)
            {
                v.x = value;
            }
            else if (axis == 1)
            {
                v.y = value;
            }
            else
            {
                v.z = value;
            }
        }
    }
}
