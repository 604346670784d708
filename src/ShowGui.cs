using UnityEngine;

/// <summary>
/// Empty component that has no behaviour of its own.
/// </summary>
public class ShowGui : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
