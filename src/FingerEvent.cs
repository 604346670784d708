using UnityEngine;

/// <summary>
/// Turns the view by finger drags; the values hold the turn still to be applied.
/// </summary>
public class FingerEvent : MonoBehaviour {
	public static float xRotateValue;
	public static float yRotateValue;
}
