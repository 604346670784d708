/*
 * Shows the settings panel and handles its buttons. Unless it is reopened by going back (bBack
 * true), it first broadcasts "PushPage" with the current state and panel, then records that state
 * in preState and switches to QSETTING. Close restores preState and saves sensitivity; the music
 * buttons flip GameData.isSound and swap the two toggle images.
 */
using UnityEngine;

public class QSetting : MonoBehaviour {

	public GameObject qSetting;
	public GameObject musicOff;
	public GameObject musicOn;
	public UISlider sensitivity;
	private GameState preState;
	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QSettingBtnResponse", QSettingBtnResponse);
		Messenger<bool>.AddListener("ShowQSetting", ShowQSetting);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowQSetting(bool bBack)
	{
		if(!bBack)
		{
			Messenger<GameState, GameObject>.Broadcast("PushPage", GameData.gameState, qSetting);
		}
		sensitivity.sliderValue=GameData.sensitivityValue;
		preState=GameData.gameState;
		GameData.gameState=GameState.QSETTING;
		qSetting.SetActiveRecursively(true);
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
	}
	
	public void OnSensitivity()
	{
		// Sensitivity changes in memory on every slider move and is written to storage only when
		// Close is pressed.
		GameData.sensitivityValue=sensitivity.sliderValue;
	}

	public void QSettingBtnResponse(string btnname)
	{
		if("CloseBtn".Equals(btnname))
		{
			GameData.gameState=preState;
			qSetting.SetActiveRecursively(false);
			GameData.saveSensitivityValue(GameData.sensitivityValue);
		}
		else if("MusicOnBtn".Equals(btnname))
		{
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
	
	}
}
