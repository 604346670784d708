using UnityEngine;

/// <summary>
/// Turns the view by finger (or mouse) drags during play: yaw of GameSniper.player (which QPlay's
/// radar and GameSniper.switchWeapon read), pitch of "PlayerController" about its local x, scaled
/// by GameData.sensitivityValue, pitch kept within limits. The values hold the turn still to be
/// applied; GameSniper.switchWeapon drops them.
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
		
		Transform pc = GameSniper.playerController, player = GameSniper.player;
		if (!pc || !player || (xRotateValue == 0f && yRotateValue == 0f)) {
			return;
		}
		// A drag upwards looks up: the pitch (x, positive down) falls.
		float pitch = pc.localRotation.eulerAngles.x;
		pitch = pitch > 180f ? pitch - 360f : pitch;
		pc.localRotation = Quaternion.Euler(Mathf.Clamp(pitch - yRotateValue, minPitch, maxPitch), 0f, 0f);
		player.eulerAngles = new Vector3(0f, player.eulerAngles.y + xRotateValue, 0f);
		xRotateValue = 0f;
		yRotateValue = 0f;
	}
}
