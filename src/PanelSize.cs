/*
 * Holds a base size vector set in the inspector; it has no behaviour of its own.
 */
using UnityEngine;

public class PanelSize : MonoBehaviour
{
    public Vector2 BaseSize;
}
