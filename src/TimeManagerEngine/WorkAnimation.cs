using System;
using UnityEngine;

namespace TimeManagerEngine
{
    public class WorkAnimation : MonoBehaviour
    {
        public Animation[] cycleParts;

        public void Play()
        {
            throw new NotImplementedException("issue #5: play the building's work animation (its cycle parts)");
        }

        public void StopImmediately()
        {
            throw new NotImplementedException("issue #5: stop the building's work animation at once");
        }
    }
}
