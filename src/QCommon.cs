/*
 * Shared top bar for the menu screens: it shows the coin count and the current game mode, routes
 * the bar's buttons to other screens over Messenger events, and keeps the back-navigation stack.
 * When a screen opens forward, it broadcasts PushPage with the state it is leaving and its own
 * root object. BackPage pops that pair, reopens the earlier screen with bBack true so that screen
 * pushes nothing, and hides the popped object. pageArray and pageObjArray hold that stack as two
 * parallel lists that must stay the same length.
 */
using UnityEngine;
using System.Collections;

public class QCommon : MonoBehaviour {
	
	public GameObject qCommon;
	public UILabel coins;
	public UILabel modeLabel;
	public UISprite modeSprite;
	
	/// <summary>
	/// Holds the previous GameState of each forward step; index i pairs with pageObjArray[i].
	/// </summary>
	private ArrayList pageArray=new ArrayList();
	private ArrayList pageObjArray=new ArrayList();

	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QCommonBtnResponse",new Callback<string>(QCommonBtnResponse));
		Messenger<bool>.AddListener("ShowQCommon",new Callback<bool>(ShowQCommon));
		Messenger.AddListener("UpdateQCommon",new Callback(UpdateQCommon));
		Messenger.AddListener("BackPage",new Callback(BackPage));
		Messenger<GameState,GameObject>.AddListener("PushPage",new Callback<GameState,GameObject>(PushPage));
		Messenger.AddListener("ClearAllPage",new Callback(ClearAllPage));
	
		UpdateQCommon ();
		ShowQCommon (true);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateQCommon() {
		// Concatenating with an empty string turns the count into label text.
		coins.text=""+GameData.coinCount;
		// A mode with no case here leaves the label and sprite as they were.
		switch(GameData.curMode) {
		case GameMode.CompetitiveMode:
			modeLabel.text="COMPETITIVE MODE";
			modeSprite.spriteName="CMode";
			break;
		case GameMode.ZombieMode:
			modeLabel.text="ZOMBIE MODE";
			modeSprite.spriteName="ZMode";
			break;
		case GameMode.EliteMode:
			modeLabel.text="ELITE MODE";
			modeSprite.spriteName="EMode";
			break;
		case GameMode.KnifeMode:
			modeLabel.text="KNIFE MODE";
			modeSprite.spriteName="modeknife";
			break;
		case GameMode.SniperMode:
			modeLabel.text="SNIPER MODE";
			modeSprite.spriteName="modesniper";
			break;
		}
	}
	
	public void QCommonBtnResponse (string btnname) {
		if("Back".Equals(btnname)) {
			BackPage ();
		} else if("Setting".Equals(btnname)) {
			// Unlike the navigation buttons below, Settings is opened without first broadcasting
			// HideState for the current screen.
			Messenger<bool>.Broadcast("ShowQSetting",false);
		} else if("More".Equals(btnname)) {
			U3dCallAndroid.ShowMoreGame();
		} else if("Exit".Equals(btnname)) {
			U3dCallAndroid.OpenExitDialog();
			U3dCallAndroid.showAllAds();
		} else if("Weapon".Equals(btnname)) {
			// Navigation buttons hide the current screen first, then open the target with false so
			// that it pushes itself onto the back stack.
			Messenger<GameState>.Broadcast("HideState",GameData.gameState);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QWEAPONS,false);
		} else if("Shop".Equals(btnname) || "CoinsAdd".Equals(btnname)) {
			U3dCallAndroid.showTapjoy();
		} else if("Home".Equals(btnname) || "ChangeMode".Equals(btnname)) {
			Messenger<GameState>.Broadcast("HideState",GameData.gameState);
			Messenger<bool>.Broadcast("ShowQMode",false);
		} else if("Luck".Equals(btnname)) {
			Messenger<GameState>.Broadcast("HideState",GameData.gameState);
			Messenger<bool>.Broadcast("ShowQLuck",false);
		} else if("Map".Equals(btnname)) {
			Messenger<GameState>.Broadcast("HideState",GameData.gameState);
			Messenger<bool>.Broadcast("ShowQMap",false);
		} else if("Equip".Equals(btnname)) {
			Messenger<GameState>.Broadcast("HideState",GameData.gameState);
			Messenger<bool>.Broadcast("ShowQEquiped",false);
		}
	}
	
	public void ShowQCommon(bool bsq) {
		qCommon.SetActiveRecursively(bsq);
	}
	
	private void BackPage()
	{
		// Both pops take the top entry, so the state and object pushed together come back
		// together. Example: moving from QMODE to the map screen pushes (QMODE, qMap), and Back
		// then reopens the mode screen with true and hides qMap.
		GameState gs=PopPage();
		GameObject go=PopPageObj();
		Debug.Log(gs);
		// On an empty stack gs is NONE and go is null; no case matches, so nothing is shown or
		// hidden.
		switch(gs)
		{
		case GameState.QMAP:
			Messenger<bool>.Broadcast("ShowQMap",true);
			go.SetActiveRecursively(false);
			break;
		case GameState.QMODE:
			Messenger<bool>.Broadcast("ShowQMode",true);
			go.SetActiveRecursively(false);
			break;
		case GameState.QLUCK:
			Messenger<bool>.Broadcast("ShowQLuck",true);
			go.SetActiveRecursively(false);
			break;
		case GameState.QZOMBIELEVEL:
			Messenger<bool>.Broadcast("ShowQZombieLevel",true);
			go.SetActiveRecursively(false);
			break;
		case GameState.QEQUIPPED:
			Messenger<bool>.Broadcast("ShowQEquiped",true);
			go.SetActiveRecursively(false);
			break;
		case GameState.QSHOP:
			Messenger<bool>.Broadcast("ShowQShop",true);
			go.SetActiveRecursively(false);
			break;
		case GameState.QWEAPONS:
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QWEAPONS,true);
			go.SetActiveRecursively(false);
			break;
		case GameState.QSUITE:
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QSUITE,true);
			go.SetActiveRecursively(false);
			break;
		case GameState.QPROP:
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QPROP,true);
			go.SetActiveRecursively(false);
			break;
		}
	}
	
	public void PushPage(GameState gs,GameObject go)
	{
		// A page object already on the stack is not pushed again, so revisiting a screen adds no
		// second entry and both lists stay in step.
		for(int i=0;i<pageObjArray.Count;i++)
		{
			if(go==(GameObject)pageObjArray[i])
				return;
		}
		Debug.Log("PushPage");
		pageArray.Add(gs);
		pageObjArray.Add(go);
	}
	
	private GameState PopPage()
	{
		if(pageArray.Count>0)
		{
			GameState gs=(GameState)pageArray[pageArray.Count-1];
			pageArray.RemoveAt(pageArray.Count-1);
			return gs;
		}
		else
		{
			// NONE tells BackPage the stack was empty.
			return GameState.NONE;
		}
	}
	
	private GameObject PopPageObj()
	{
		if(pageObjArray.Count>0)
		{
			GameObject go=(GameObject)pageObjArray[pageObjArray.Count-1];
			pageObjArray.RemoveAt(pageObjArray.Count-1);
			return go;
		}
		else
		{
			return null;
		}
	}
	
	public void ClearAllPage()
	{
		// Both lists are cleared together to keep them the same length; starting a match calls
		// this through the ClearAllPage event.
		pageObjArray.Clear();
		pageArray.Clear();
	}
}
