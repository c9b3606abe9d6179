/*
 * Builds one DOTween sequence on the target: it rises while rotating, then squashes on Y, with a
 * sideways drift across the whole run, and plays forward and back four times.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// Duration() is read after both appends, so it is 2 seconds, and the X drift spans both the
    /// move-rotate step and the scale step.
    /// </summary>
    void Start()
    {
        // Create a new sequence
        Sequence teleportFade = DOTween.Sequence();
        // Append a movement
        teleportFade.Append(target.DOMoveY(2, 1));
        // Join the movement with a rotation: 
        // they'll both animate together
        teleportFade.Join(
            target.DORotate(new Vector3(0, 135, 0), 1)
        );
        // Append a Y scaling
        teleportFade.Append(target.DOScaleY(0.2f, 1));
        // Insert a relative movement at the start that lasts the whole sequence
        teleportFade.Insert(0, target.DOMoveX(4, teleportFade.Duration()).SetRelative());
        // Loop four times
        teleportFade.SetLoops(4, LoopType.Yoyo);
    }
}
