using System;
using UnityEngine;

namespace braneLio
{
    public class PinchToZoomCamera2DTK : MonoBehaviour
    {
        public void FullZoomOut(float time, System.Action onDone)
        {
            throw new NotImplementedException("issue #7: zoom the camera fully out over time seconds, then call onDone");
        }
    }
}
