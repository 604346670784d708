/*
 * In-match overlay that shows the aimed enemy's health bar, a rising kill message, a sliding
 * flashing wave banner, a headshot flash and a round counter, each driven by a Messenger event.
 * The health bar and kill message each have a normal and an S variant, chosen by Player.bSight at
 * the moment of the call. Update times each element out from the start time its show method
 * recorded and moves the message and banner in the meantime. Whenever the game state is not
 * GAMEPLAY, Update hides all three at once.
 */
using UnityEngine;

public class QDT : MonoBehaviour {
	
	public UISlider enemyBlood;
	public UISlider enemyBloodS;
	public UILabel enemyMsg;
	public UILabel enemyMsgS;
	/// <summary>
	/// Holds the Time.time of the last show call, which Update compares against; the bool beside it
	/// says whether the element counts as shown.
	/// </summary>
	private float showBloodSTime;
	private bool bShowBlood=false;
	private float showMsgSTime;
	private bool bShowMsg=false;
	public UILabel wave;
	private bool bShowWave=false;
	private float showWaveSTime;
	
	private Vector3 moveVec3;
	private Vector3 moveWave;
	
	private Vector3 preMsgPos;
	private Vector3 preMsgSPos;
	private Vector3 preWavePos;
	
	public TweenAlpha headShot;
	
	public TweenAlpha[] rounds;
	
	public UILabel roundCount;
	
	public void ShowRounds(string str)
	{
		for(int i=0;i<rounds.Length;i++)
		{
			// Calling Reset before Play restarts each fade from its beginning, even if an earlier
			// one is still running.
			rounds[i].gameObject.SetActiveRecursively(true);
			rounds[i].Reset();
			rounds[i].Play(true);
		}
		roundCount.text=str;
		// Each call schedules its own hide five seconds later.
		Invoke("HideRounds",5.0f);
	}
	private void HideRounds()
	{
		for(int i=0;i<rounds.Length;i++)
		{
			rounds[i].gameObject.SetActiveRecursively(false);
		}
	}
	// Use this for initialization
	void Start () {
		Messenger<float>.AddListener("showEnemyBlood",new Callback<float>(showEnemyBlood));
		Messenger<string>.AddListener("showKillEnemyMsg",new Callback<string>(showKillEnemyMsg));
		Messenger<string>.AddListener("showWave",new Callback<string>(showWave));
		Messenger.AddListener ("ShowHeadShot",new Callback(ShowHeadShot));
		Messenger<string>.AddListener ("ShowRounds",new Callback<string>(ShowRounds));
		moveVec3.x=moveVec3.z=0.0f;
		// Speeds scale with screen size. At height 480 the message rises 100 units per second, and
		// at 960 it rises 200. At width 800 the banner moves 480 units per second along x.
		moveVec3.y=100*Screen.height/480.0f;
		moveWave.y=moveWave.z=0.0f;
		moveWave.x=480*Screen.width/800.0f;
		// Starting positions are stored so that each new message or banner is put back there
		// before it moves.
		preMsgPos=enemyMsg.gameObject.transform.position;
		preMsgSPos=enemyMsgS.gameObject.transform.position;
		preWavePos=wave.gameObject.transform.position;
	}
	public void ShowHeadShot()
	{
		headShot.gameObject.SetActiveRecursively(true);
		headShot.Play (true);
		// Cancelling first means a new headshot pushes the fade-out to three seconds after the
		// latest one.
		CancelInvoke ("HideHeadShot");
		Invoke ("HideHeadShot",3.0f);
	}
	private void HideHeadShot()
	{
		headShot.Play (false);
	}
	// Update is called once per frame
	void Update () {
		if(GameData.gameState!=GameState.GAMEPLAY) {
			if(bShowBlood) {
				enemyBlood.gameObject.SetActiveRecursively(false);
				enemyBloodS.gameObject.SetActiveRecursively(false);
				bShowBlood=false;
			}
			if(bShowMsg) {
				enemyMsg.gameObject.SetActiveRecursively(false);
				enemyMsgS.gameObject.SetActiveRecursively(false);
				bShowMsg=false;
			}
			if(bShowWave) {
				wave.gameObject.SetActiveRecursively(false);
				bShowWave=false;
			}
			return;
		}
		// The health bar stays for 2 s after its last update, the kill message for 1.5 s and the
		// banner for 5 s.
		if(bShowBlood&&Time.time-showBloodSTime>2.0f) {
			enemyBlood.gameObject.SetActiveRecursively(false);
			enemyBloodS.gameObject.SetActiveRecursively(false);
			bShowBlood=false;
		}
		if(bShowMsg) {
			if(Time.time-showMsgSTime>1.5f) {
				enemyMsg.gameObject.SetActiveRecursively(false);
				enemyMsgS.gameObject.SetActiveRecursively(false);
				bShowMsg=false;
			}
			else {
				if(enemyMsg.gameObject.active) {
					// Translating by speed times frame time keeps the motion independent of frame
					// rate.
					enemyMsg.gameObject.transform.Translate(moveVec3*Time.deltaTime);
				}
				if(enemyMsgS.gameObject.active) {
					enemyMsgS.gameObject.transform.Translate(moveVec3*Time.deltaTime);
				}
			}
		}
		if(bShowWave) {
			if(Time.time-showWaveSTime>5.0f) {
				wave.gameObject.SetActiveRecursively(false);
				bShowWave=false;
			}
			else {
				wave.gameObject.transform.Translate(moveWave*Time.deltaTime);
			}
		}
	}
	
	public void showEnemyBlood(float val) {
		// Zero hides both bars without touching the timer or the flag.
		if(val==0.0f) {
			enemyBlood.gameObject.SetActiveRecursively(false);
			enemyBloodS.gameObject.SetActiveRecursively(false);
			return;
		} else {
			if(Player.bSight) {
				enemyBloodS.gameObject.SetActiveRecursively(true);
				enemyBloodS.sliderValue=val;
				enemyBlood.gameObject.SetActiveRecursively(false);
			}
			else {
				enemyBloodS.gameObject.SetActiveRecursively(false);
				enemyBlood.gameObject.SetActiveRecursively(true);
				enemyBlood.sliderValue=val;
			}
		}
		showBloodSTime=Time.time;
		bShowBlood=true;
	}
	
	public void showKillEnemyMsg(string msg) {
		if(Player.bSight) {
			enemyMsgS.gameObject.SetActiveRecursively(true);
			enemyMsgS.gameObject.transform.position=preMsgSPos;
			enemyMsgS.text=msg;
			enemyMsg.gameObject.SetActiveRecursively(false);
		} else {
			enemyMsgS.gameObject.SetActiveRecursively(false);
			enemyMsg.gameObject.SetActiveRecursively(true);
			enemyMsg.gameObject.transform.position=preMsgPos;
			enemyMsg.text=msg;
		}
		showMsgSTime=Time.time;
		bShowMsg=true;
	}
	
	public void changeColor()
	{
		// Alternates green and red every 0.3 s by rescheduling itself while the banner is shown;
		// once Update clears bShowWave, the next call hides the banner and the chain stops.
		if(wave.color==Color.green)
		{
			wave.color=Color.red;
		}
		else
		{
			wave.color=Color.green;
		}
		if(bShowWave)
		{
			Invoke("changeColor",0.3f);
		}
		else
		{
			wave.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void showWave(string str) {
		wave.text=str;
		wave.gameObject.transform.position=preWavePos;
		bShowWave=true;
		showWaveSTime=Time.time;
		wave.gameObject.SetActiveRecursively(true);
		// A new banner restarts the one changeColor chain.
		CancelInvoke("changeColor");
		Invoke("changeColor",0.3f);
	}
}
