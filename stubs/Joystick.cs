// Stand-in for Unity's mobile standard-asset Joystick: only its position (-1..1 on each axis),
// which the host, or Player's keys, set.
using UnityEngine;

public class Joystick : MonoBehaviour {
	public Vector2 position;
}
