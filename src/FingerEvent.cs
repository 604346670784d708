using UnityEngine;

/// <summary>
/// Turns the view by finger (or mouse) drags during play: yaw and pitch of "PlayerController",
/// scaled by GameData.sensitivityValue, pitch kept within limits. The values hold the turn still
/// to be applied; GameSniper.switchWeapon drops them.
/// </summary>
public class FingerEvent : MonoBehaviour {
	public static float xRotateValue;
	public static float yRotateValue;
	
	/// <summary>
	/// Degrees per dragged pixel at sensitivity 1.
	/// </summary>
	public float rotateSpeed = 0.2f;
	public float minPitch = -60f;
	public float maxPitch = 60f;
	
	private Vector3 preMousePosition;
	
	// Update is called once per frame
	void Update () {
		if (GameData.gameState != GameState.GAMEPLAY) {
			return;
		}
		float k = rotateSpeed * GameData.sensitivityValue;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Moved) {
				xRotateValue += touch.deltaPosition.x * k;
				yRotateValue += touch.deltaPosition.y * k;
			}
		}
		if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0)) {
			xRotateValue += (Input.mousePosition.x - preMousePosition.x) * k;
			yRotateValue += (Input.mousePosition.y - preMousePosition.y) * k;
		}
		preMousePosition = Input.mousePosition;
		
		Transform pc = GameSniper.playerController;
		if (!pc || (xRotateValue == 0f && yRotateValue == 0f)) {
			return;
		}
		// A drag upwards looks up: the pitch (x, positive down) falls.
		Vector3 euler = pc.eulerAngles;
		float pitch = euler.x > 180f ? euler.x - 360f : euler.x;
		pitch = Mathf.Clamp(pitch - yRotateValue, minPitch, maxPitch);
		pc.eulerAngles = new Vector3(pitch, euler.y + xRotateValue, 0f);
		xRotateValue = 0f;
		yRotateValue = 0f;
	}
}
