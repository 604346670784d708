/*
 * Hides every object in hideGuis when the scene starts, then listens for "HideState" and
 * deactivates one object picked by the game state it receives.
 */
using UnityEngine;

public class QShowHide : MonoBehaviour {

	
	public GameObject[] firstGuis;
	public GameObject[] hideGuis;
	
	
	// Use this for initialization
	void Start () {
		// hide first
		for (int i = 0; i < hideGuis.Length; i++) {
			hideGuis[i].SetActiveRecursively(false);			
		}
		
		Messenger<GameState>.AddListener("HideState", new Callback<GameState>(HideState));
	}
	
	public void HideState (GameState gs) {
		// States with no case leave everything as it is. The indices used here need firstGuis to
		// hold at least two entries and hideGuis at least eight.
		switch (gs) {
				case GameState.QMODE:
					firstGuis[1].SetActiveRecursively(false);
					break;
				case GameState.QMAP:
					hideGuis[2].SetActiveRecursively(false);
					break;
				case GameState.QWEAPONS:
				case GameState.QPROP:
				case GameState.QSUITE:
					hideGuis[5].SetActiveRecursively(false);
					break;
				case GameState.QZOMBIELEVEL:
					hideGuis[6].SetActiveRecursively(false);
					break;
				case GameState.QSHOP:
					hideGuis[7].SetActiveRecursively(false);
					break;
				case GameState.QEQUIPPED:
					hideGuis[0].SetActiveRecursively(false);
					break;
				case GameState.QLUCK:
					hideGuis[1].SetActiveRecursively(false);
					break;
		}
	}
	
}
