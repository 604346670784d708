using UnityEngine;

public class DestroyEffect : MonoBehaviour {
	float startTime;
	public float duration;
	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// The object removes itself once duration seconds have passed since Start; a zero duration
		// removes it on the first frame after.
		if (Time.time - startTime > duration)
			Destroy(gameObject);
	}
}
