/*
 * Mode selection page: buttons Mode1 to Mode5 set zombie, competitive, elite, sniper or knife
 * mode, and the last two must be bought once before use. Each change tells the shared top bar to
 * refresh, and ShowSelectedMode redraws the chosen mode, its highlight and the lock icons. Next
 * opens the map page for zombie and elite, and the AI count setting for the other three.
 */
using UnityEngine;

public class QMode : MonoBehaviour {
	
	public GameObject qMode;
	public UISprite modeSprite;
	public UISprite[] modeBgs;
	public GameObject sniperLock;
	public GameObject knifeLock;

	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QModeBtnResponse",new Callback<string>(QModeBtnResponse));
		Messenger<bool>.AddListener("ShowQMode",new Callback<bool>(ShowQMode));
		
		// Runs at start so the page and lock icons reflect saved data; it also activates the page.
		ShowSelectedMode();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void QModeBtnResponse (string btnname) {
		if(btnname.StartsWith("Mode")) {
			int i=int.Parse(btnname.Replace("Mode",string.Empty));
			switch(i) {
			case 1:
				GameData.curMode=GameMode.ZombieMode;
				Messenger.Broadcast("UpdateQCommon");
				break;
			case 2:
				GameData.curMode=GameMode.CompetitiveMode;
				Messenger.Broadcast("UpdateQCommon");
				break;			
			case 3:
				GameData.curMode=GameMode.EliteMode;
				Messenger.Broadcast("UpdateQCommon");
				break;
			case 4:
				if(!GameData.bModeSniperActive) {
					// A failed purchase leaves the mode unchanged; a successful one saves the
					// unlock before switching.
					if(GameData.Buy(1,GameData.ModeSniperPrice)>0) {
						GameData.saveModeSniperActive(true);
						GameData.curMode=GameMode.SniperMode;
						Messenger.Broadcast("UpdateQCommon");
					}
				} else {
					GameData.curMode=GameMode.SniperMode;
					Messenger.Broadcast("UpdateQCommon");
				}
				break;
			case 5:
				if(!GameData.bModeKnifeActive) {
					if(GameData.Buy(1,GameData.ModeKnifePrice)>0) {
						GameData.saveModeKnifeActive(true);
						GameData.curMode=GameMode.KnifeMode;
						Messenger.Broadcast("UpdateQCommon");
					}
				} else {
					GameData.curMode=GameMode.KnifeMode;
					Messenger.Broadcast("UpdateQCommon");
				}
				break;
			}
			// Redrawn after every Mode button, including a failed purchase, so the page matches
			// curMode.
			ShowSelectedMode();
		} else if("Next".Equals(btnname)) {
			switch(GameData.curMode) {
			case GameMode.CompetitiveMode:
				qMode.SetActiveRecursively(false);
				Messenger.Broadcast("ShowQAiCountSetting");
				break;
			case GameMode.ZombieMode:
				qMode.SetActiveRecursively(false);
				Messenger<bool>.Broadcast("ShowQMap",false);
				break;
			case GameMode.EliteMode:
				qMode.SetActiveRecursively(false);
				Messenger<bool>.Broadcast("ShowQMap",false);
				break;
			case GameMode.KnifeMode:
				qMode.SetActiveRecursively(false);
				Messenger.Broadcast("ShowQAiCountSetting");
				break;
			case GameMode.SniperMode:
				qMode.SetActiveRecursively(false);
				Messenger.Broadcast("ShowQAiCountSetting");
				break;
			}
		}
	}
	
	public void ShowQMode(bool bBack) {
		if(!bBack) {
			// A forward open pushes the state being left so that Back returns to it.
			Messenger<GameState,GameObject>.Broadcast("PushPage",GameData.gameState,qMode);
		}
		GameData.gameState=GameState.QMODE;
		ShowSelectedMode();
	}
	
	private void ShowSelectedMode() {
		switch(GameData.curMode) {
		case GameMode.CompetitiveMode:
			modeSprite.spriteName="CMode";
			break;
		case GameMode.ZombieMode:
			modeSprite.spriteName="ZMode";
			break;
		case GameMode.EliteMode:
			modeSprite.spriteName="EMode";
			break;
		case GameMode.KnifeMode:
			modeSprite.spriteName="KnifeMode";
			break;
		case GameMode.SniperMode:
			modeSprite.spriteName="SniperMode";
			break;
		}
		for(int i=0;i<modeBgs.Length;i++) {
			// The highlight follows the enum's integer value, so modeBgs must be in the same order
			// as GameMode.
			if((int)GameData.curMode==i) {
				modeBgs[i].color=Color.green;
			} else {
				modeBgs[i].color=Color.white;
			}
		}
		// This is what makes the page visible, both from ShowQMode and once at Start.
		qMode.SetActiveRecursively(true);
		if(GameData.bModeSniperActive) {
			sniperLock.SetActiveRecursively(false);
		} else {
			sniperLock.SetActiveRecursively(true);
		}
		if(GameData.bModeKnifeActive) {
			knifeLock.SetActiveRecursively(false);
		} else {
			knifeLock.SetActiveRecursively(true);
		}
	}
}
