/*
 * Zooms the level camera between minZoom (the whole level) and maxZoom, keeping the view inside the
 * level's BoundingBox2D. Two fingers moving apart zoom in and moving together zoom out, from
 * minZoom to maxZoom over the screen's height. FullZoomOut goes back to the whole level over the
 * given time.
 */
using System;
using System.Collections;
using UnityEngine;

namespace braneLio
{
    public class PinchToZoomCamera2DTK : MonoBehaviour
    {
        public BoundingBox2D boundingBox;
        public float minZoom = 1f;
        public float maxZoom = 2f;
        public float zoom = 1f;

        void Update()
        {
            if (Input.touchCount != 2)
            {
                return;
            }
            Touch a = Input.GetTouch(0);
            Touch b = Input.GetTouch(1);
            float now = (a.position - b.position).magnitude;
            float before = (a.position - a.deltaPosition - (b.position - b.deltaPosition)).magnitude;
            SetZoom(zoom + (now - before) * (maxZoom - minZoom) / Screen.height);
        }

        public void FullZoomOut(float time, System.Action onDone)
        {
            StartCoroutine(ZoomingOut(time, onDone));
        }

        private IEnumerator ZoomingOut(float time, System.Action onDone)
        {
            float start = zoom;
            for (float t = 0f; t < time; t += Time.deltaTime)
            {
                SetZoom(Mathf.Lerp(start, minZoom, t / time));
                yield return null;
            }
            SetZoom(minZoom);
            if (onDone != null)
            {
                onDone();
            }
        }

        private void SetZoom(float value)
        {
            zoom = Mathf.Clamp(value, minZoom, maxZoom);
            transform.localScale = Vector3.one / zoom;
            if (boundingBox != null)
            {
                Bounds bounds = boundingBox.BoundingBox;
                Vector3 half = bounds.extents - bounds.extents / zoom;
                Vector3 pos = transform.position;
                pos.x = Mathf.Clamp(pos.x, bounds.center.x - half.x, bounds.center.x + half.x);
                pos.y = Mathf.Clamp(pos.y, bounds.center.y - half.y, bounds.center.y + half.y);
                transform.position = pos;
            }
        }
    }
}
