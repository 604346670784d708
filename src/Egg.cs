/*
 * Spins the egg about y while holding x at -90, shows its remaining life on a slider and removes
 * it after liveTime seconds; static fields expose it.
 */
using UnityEngine;

public class Egg : MonoBehaviour {
	public static float liveTime = 20;
	public static bool bHasEgg;
	public static Transform eggTran;
	Vector3 vec3;
	float eggStartTime;
	public UISlider eggTimeSlider;
	// Use this for initialization
	void Start () {
		vec3.x = -90;
		vec3.z =  0;
		eggTran = transform;
		bHasEgg = true;
		eggStartTime = Time.time;
	}

	void LateUpdate () {
		transform.RotateAroundLocal(Vector3.up, Time.deltaTime * 1f);
		vec3.y = transform.eulerAngles.y;
		transform.eulerAngles = vec3;
		float t = liveTime - (Time.time - eggStartTime);
		// 0.05 scales the 20-second default to 1, so 10 s left shows 0.5.
		eggTimeSlider.sliderValue = t * 0.05f;
		if(t <= 0){
			bHasEgg = false;
			Destroy(gameObject);
		}
	}

	void OnDestroy () {
		bHasEgg = false;
	}
}
