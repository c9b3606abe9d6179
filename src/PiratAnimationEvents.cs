/*
 * Relays OnPirateStartMove to the assigned Troll component, which must be set.
 */
using UnityEngine;

public class PiratAnimationEvents : MonoBehaviour {

    public TimeManagerEngine.Troll TrollScript;

    public void OnPirateStartMove()
    {
        TrollScript.OnPirateStartMove();
    }
}
