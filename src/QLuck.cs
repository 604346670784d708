/*
 * Luck page whose button handler does nothing; a forward open pushes the state being left for
 * Back, then sets the state to QLUCK and shows the page.
 */
using UnityEngine;

public class QLuck : MonoBehaviour {
	
	public GameObject qLuck;

	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QLuckBtnResponse",new Callback<string>(QLuckBtnResponse));
		Messenger<bool>.AddListener("ShowQLuck",new Callback<bool>(ShowQLuck));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void QLuckBtnResponse (string btnname) {
	}
	
	public void ShowQLuck(bool bBack) {
		if(!bBack) {
			Messenger<GameState,GameObject>.Broadcast("PushPage",GameData.gameState,qLuck);
		}
		GameData.gameState=GameState.QLUCK;
		qLuck.SetActiveRecursively(true);
	}
}
