using UnityEngine;

public class CameraShake : MonoBehaviour {
	//摄像机震动强度
	float shootingAimLoss;
	//摄像机震动范围
	float yOffset;
	float xOffset;
	//偏移幅度＊2
	float offseting=2;

	//xoffset陪yoggset周期
	float xOffsetSpeed;
	float yOffsetSpeed;

	Vector3 initcamera;

	//时间
	float shadeTime;
	bool bTurnDown;

	// Use this for initialization
	void Start () {
		// Keeps the starting local position as the rest point for any shake offset.
		initcamera = transform.localPosition;
		shadeTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
