using UnityEngine;

/// <summary>
/// Game sounds on "GameLineFire": footsteps while walking.
/// </summary>
public class GameSoundController2 : MonoBehaviour {
	
	public void footStep() {
	}
}
