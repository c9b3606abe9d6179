// Stand-in for 2D Toolkit: the 2D camera. The game only keeps references to it.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
