using UnityEngine;

public class HideGui : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns this object and its children off in the first frame it is active, so it is never
		// seen while this runs.
		if(gameObject.active){
			gameObject.SetActiveRecursively(false);
		}
	}
}
