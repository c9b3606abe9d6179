// Stand-in for 2D Toolkit: a progress bar holding a value from 0 to 1.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
    [SerializeField] private float percent = 0;

    public float Value
    {
        get { return percent; }
        set { percent = Clamp01(value); }
    }

    internal static float Clamp01(float v)
    {
        if (float.IsNaN(v) || v < 0)
        {
            return 0;
        }
        return v > 1 ? 1 : v;
    }
}
