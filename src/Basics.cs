/*
 * Moves two cubes back and forth forever by the same relative offset, once through the DOTween
 * transform shortcut and once through a getter/setter tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    void Start()
    {
        // Sets recycling off, safe mode on and logs only errors, before any tween is created.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Animate cubeA using transform.DOMove
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        // Animate cubeB using DOTween.To, 
        // spelling out what is actually being tweened: in this case the cube's position
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).
             SetRelative().
             SetLoops(-1, LoopType.Yoyo);
    }
}
