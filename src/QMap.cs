/*
 * Map selection page: the selected map is put in the first slot and the other four follow in
 * number order, while mapIndexs records which map number each slot shows. Locked maps can be
 * bought. Next commits an unlocked choice and moves on to the zombie level page or the loadout
 * page.
 */
using UnityEngine;

public class QMap : MonoBehaviour {
	
	public GameObject qMap;
	
	public UISprite[] maps;
	public UILabel[] mapNames;
	public Transform lockIcon;
	public Transform unlockBtn;
	public UILabel mapPrice;
	
	int selectMap;
	
	int[] mapIndexs=new int[5]{0,1,2,3,4};

	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QMapBtnResponse",new Callback<string>(QMapBtnResponse));
		Messenger<bool>.AddListener("ShowQMap",new Callback<bool>(ShowQMap));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowQMap(bool bBack) {
		if(!bBack){
			Messenger<GameState,GameObject>.Broadcast("PushPage",GameData.gameState,qMap);
		}
		GameData.gameState=GameState.QMAP;
		selectMap=GameData.curMap;
		qMap.SetActiveRecursively(true);
		ShowMaps();
	}
	
	public void QMapBtnResponse (string btnname) {
		if(btnname.StartsWith("Map")) {
			int i=int.Parse(btnname.Replace("Map",string.Empty));
			// Button MapN picks whichever map slot N shows; map numbers start at 1, so arrays are
			// indexed with selectMap-1.
			selectMap=mapIndexs[i-1];
			ShowMaps();
		} else if("NextBtn".Equals(btnname)) {
			// A locked choice leaves curMap unchanged, but the page still moves on.
			if(GameData.mapBActivate[selectMap-1]) {
				GameData.curMap=selectMap;
			}
			qMap.SetActiveRecursively(false);
			if(GameData.curMode==GameMode.ZombieMode) {			
				Messenger<bool>.Broadcast("ShowQZombieLevel",false);
			} else {
				Messenger<bool>.Broadcast("ShowQEquiped",false);
			}
		} else if("UnlockBtn".Equals(btnname)) {
			if(GameData.Buy(1,GameData.mapPrice[selectMap-1])>0) {
				GameData.saveMapBActivate(selectMap-1,true);
				ShowMaps();
				Messenger.Broadcast("UpdateQCommon");
			}
		}
	}
	
	void ShowMaps() {
		int j=1;
		// Example: selectMap 3 gives slots map3, map1, map2, map4, map5 and mapIndexs {3,1,2,4,5}.
		for(int i=0;i<5;i++) {
			if(selectMap==i+1) {
				maps[0].spriteName="map"+(i+1);
				mapIndexs[0]=i+1;
			} else {
				maps[j].spriteName="map"+(i+1);
				mapIndexs[j]=i+1;
				j++;
			}
		}
		for(int i=0;i<5;i++) {
			mapNames[i].text=GameData.mapNames[mapIndexs[i]-1];
		}
		if(!GameData.mapBActivate[selectMap-1]) {
			lockIcon.gameObject.SetActiveRecursively(true);
			unlockBtn.gameObject.SetActiveRecursively(true);
			mapPrice.text=""+GameData.mapPrice[selectMap-1];
		} else {
			lockIcon.gameObject.SetActiveRecursively(false);
			unlockBtn.gameObject.SetActiveRecursively(false);
		}
	}
}
