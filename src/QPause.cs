/*
 * Shows the in-game pause panel and handles its buttons, which arrive by name through
 * "QPauseBtnResponse". Opening switches the state to QPAUSE, syncs the sensitivity slider and the
 * sound toggle with GameData, and shows ads. Back resumes play through "ShowPlay". Exit clears
 * game data and broadcasts the equipped and common screens. Sensitivity is saved on both Back and
 * Exit.
 */
using UnityEngine;

public class QPause : MonoBehaviour {
	
	public GameObject qPause;
	public GameObject musicOff;
	public GameObject musicOn;
	public UISlider sensitivity;
	private GameState preState;
	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QPauseBtnResponse", QPauseBtnResponse);
		Messenger.AddListener("ShowQPause", ShowQPause);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowQPause()
	{
		sensitivity.sliderValue=GameData.sensitivityValue;
		preState=GameData.gameState;
		GameData.gameState=GameState.QPAUSE;
		qPause.SetActiveRecursively(true);
		if(GameData.isSound)
		{
			musicOff.SetActiveRecursively(false);
			musicOn.SetActiveRecursively(true);
		}
		else
		{
			musicOff.SetActiveRecursively(true);
			musicOn.SetActiveRecursively(false);
		}
		
		U3dCallAndroid.showAllAds();
	}
	
	public void OnSensitivityQPause()
	{
		GameData.sensitivityValue=sensitivity.sliderValue;
	}

	public void QPauseBtnResponse(string btnname)
	{
		if("BackBtn".Equals(btnname))
		{
			qPause.SetActiveRecursively(false);
			GameData.saveSensitivityValue(GameData.sensitivityValue);
			// Play resumes through QPlay.ShowPlay(true), which sets GameData.gameState back to
			// GAMEPLAY.
			Messenger<bool>.Broadcast("ShowPlay", true);
		}
		else if("MusicOnBtn".Equals(btnname))
		{
			// MusicOnBtn is the one visible while sound is on, so pressing it turns sound off and
			// swaps the two toggles.
			musicOff.SetActiveRecursively(true);
			musicOn.SetActiveRecursively(false);
			GameData.isSound=false;
		}
		else if("MusicOffBtn".Equals(btnname))
		{
			GameData.isSound=true;
			musicOff.SetActiveRecursively(false);
			musicOn.SetActiveRecursively(true);
		}
		else if("ExitBtn".Equals(btnname))
		{
			GameData.ClearAll();
			GameData.ClearEffect();
			qPause.SetActiveRecursively(false);
			GameData.saveSensitivityValue(GameData.sensitivityValue);
			Messenger<bool>.Broadcast("ShowQEquiped", true);
			Messenger<bool>.Broadcast("ShowQCommon", true);
			Messenger<bool>.Broadcast("ShowPlay", false);
		}
	
	}
}
