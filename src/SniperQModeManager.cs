using UnityEngine;

/// <summary>
/// Manager with no behaviour of its own.
/// </summary>
public class SniperQModeManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
