/*
 * Loadout screen showing the selected armor, medical, decoy, gloves, grenade and radar items plus
 * the main and secondary guns, with an add placeholder for each slot left empty. Its slot buttons
 * hide this page and open the prop or weapon list for that slot, and the Play button starts a
 * match. ShowQEquiped rebuilds the slots from GameData each time the page opens. Start derives a
 * scale per atlas pixel from the ak47_normal sprite, which ShowQEquiped then uses to size both gun
 * sprites by their own pixel size.
 */
using UnityEngine;

public class QEquipped : MonoBehaviour {
	
	public GameObject qEquiped;
	
	public TweenScale ts;
	
	public UISprite armorSprite;
	public UISprite medicalSprite;
	public UISprite decoySprite;
	public UISprite glovesSprite;
	public UISprite mainGunSprite;
	public UISprite subGunSprite;
	public UISprite grenadeSprite;
	public UISprite radarSprite;
	public UILabel defensePower;
	
	public GameObject[] addObjs;
	
	/// <summary>
	/// Local scale per atlas pixel, measured once at start from the gun sprite's scale.
	/// </summary>
	private float mainGunXScale;
	private float mainGunYScale;

	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QEquipedBtnResponse",new Callback<string>(QEquipedBtnResponse));
		Messenger<bool>.AddListener("ShowQEquiped",new Callback<bool>(ShowQEquiped));
		
		mainGunXScale=mainGunSprite.gameObject.transform.localScale.x/mainGunSprite.atlas.GetSprite("ak47_normal").inner.width;
		mainGunYScale=mainGunSprite.gameObject.transform.localScale.y/mainGunSprite.atlas.GetSprite("ak47_normal").inner.height;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void QEquipedBtnResponse(string btnname) {
		if("Left1".Equals(btnname)) {
			// Each slot button hides this page, names the slot's type to the list page, then opens
			// that list.
			qEquiped.SetActiveRecursively(false);
			Messenger<QPROPType>.Broadcast("ShowQPROPType",QPROPType.ARMOR);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QPROP,false);
		} else if("Left2".Equals(btnname)) {
			qEquiped.SetActiveRecursively(false);
			Messenger<QPROPType>.Broadcast("ShowQPROPType",QPROPType.MEDICAL);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QPROP,false);
		} else if("Left3".Equals(btnname)) {
			qEquiped.SetActiveRecursively(false);
			Messenger<QPROPType>.Broadcast("ShowQPROPType",QPROPType.GLOVES);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QPROP,false);
		} else if("Left4".Equals(btnname)) {
			qEquiped.SetActiveRecursively(false);
			Messenger<QPROPType>.Broadcast("ShowQPROPType",QPROPType.DECOY);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QPROP,false);
		}
		
		else if("Right2".Equals(btnname)) {
			qEquiped.SetActiveRecursively(false);
			Messenger<QPROPType>.Broadcast("ShowQPROPType",QPROPType.GRENADE);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QPROP,false);
		} else if("Right3".Equals(btnname)) {
			qEquiped.SetActiveRecursively(false);
			Messenger<QPROPType>.Broadcast("ShowQPROPType",QPROPType.RADAR);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QPROP,false);
		} else if("Right4".Equals(btnname)) {
			qEquiped.SetActiveRecursively(false);
			Messenger<QWPType>.Broadcast("ShowQWPType",QWPType.SUBGUN);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QWEAPONS,false);
		} else if("Right1".Equals(btnname)) {
			qEquiped.SetActiveRecursively(false);
			Messenger<QWPType>.Broadcast("ShowQWPType",QWPType.MAINGUN);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QWEAPONS,false);
		} else if("Play".Equals(btnname)) {
			// The map is created and the state set to GAMEPLAY before the play UI shows and the
			// match starts. The menu pages are hidden and the back stack cleared last, so a later
			// Back finds an empty stack.
			Messenger.Broadcast("CreateMap");
			GameData.gameState=GameState.GAMEPLAY;
			Messenger<bool>.Broadcast("ShowPlay",true);
			Messenger.Broadcast("startGame");
			Messenger.Broadcast("updatePlayData");
			qEquiped.SetActiveRecursively(false);
			Messenger<bool>.Broadcast("ShowQCommon",false);
			Messenger.Broadcast("ClearAllPage");
		} else if("CVBtn".Equals(btnname)) {
			Messenger.Broadcast("ShowQUpgradeDefense");
		}
	}
	
	public void ShowQEquiped(bool bBack) {
		if(!bBack) {
			// A forward open records the state being left plus this page for Back; a Back open
			// (true) records nothing.
			Messenger<GameState,GameObject>.Broadcast("PushPage",GameData.gameState,qEquiped);
		}
		GameData.gameState=GameState.QEQUIPPED;
		// Activating the whole page first re-shows every slot sprite, so the branches below only
		// need to hide the sprites of empty slots.
		qEquiped.SetActiveRecursively(true);
		ts.Reset();
		ts.Play(true);
		int i=GameData.curSelectedProps[(int)QPROPType.ARMOR];
		// A slot counts as filled when the first row of its table is positive at the selected
		// index. Its sprite name comes from propSpriteNames at a fixed offset per type (gloves 0,
		// armor 3, medical 6, grenade 7, decoy 10) plus that index; for example, armor index 1
		// uses entry 4.
		if(GameData.ArmorCP[0,i]>0) {
			armorSprite.spriteName=GameData.propSpriteNames[3+i];
			addObjs[0].SetActiveRecursively(false);
		}
		else {
			armorSprite.gameObject.SetActiveRecursively(false);
			addObjs[0].SetActiveRecursively(true);
		}
		i=GameData.curSelectedProps[(int)QPROPType.MEDICAL];
		if(GameData.MedicalCP[0,i]>0) {
			medicalSprite.spriteName=GameData.propSpriteNames[6+i];
			addObjs[1].SetActiveRecursively(false);
		}
		else {
			medicalSprite.gameObject.SetActiveRecursively(false);
			addObjs[1].SetActiveRecursively(true);
		}
		i=GameData.curSelectedProps[(int)QPROPType.DECOY];
		if(GameData.DecoyCP[0,i]>0) {
			decoySprite.spriteName=GameData.propSpriteNames[10+i];
			addObjs[2].SetActiveRecursively(false);
		}
		else {
			decoySprite.gameObject.SetActiveRecursively(false);
			addObjs[2].SetActiveRecursively(true);
		}
		i=GameData.curSelectedProps[(int)QPROPType.GLOVES];
		if(GameData.GlovesCP[0,i]>0) {
			glovesSprite.spriteName=GameData.propSpriteNames[0+i];
			addObjs[3].SetActiveRecursively(false);
		}
		else {
			glovesSprite.gameObject.SetActiveRecursively(false);
			addObjs[3].SetActiveRecursively(true);
		}
		switch(GameData.curMode) {
		case GameMode.SniperMode:
			mainGunSprite.spriteName=GameData.wpSpriteNames[GameData.curSelectedMainGun];
			mainGunSprite.color=Color.red;
			int j=0;
			// If the current secondary gun is not in the sniper list, it is replaced by the list's
			// third entry and the change is kept in GameData; knife mode does the same with its
			// first entry.
			for(;j<QWES.wpSniperIndex.Length;j++) {
				if(GameData.curSelectedSubGun==QWES.wpSniperIndex[j])
					break;
			}
			if(j>=QWES.wpSniperIndex.Length) {
				GameData.curSelectedSubGun=QWES.wpSniperIndex[2];
			}
			subGunSprite.spriteName=GameData.wpSpriteNames[GameData.curSelectedSubGun];
			break;
		case GameMode.KnifeMode:
			mainGunSprite.spriteName=GameData.wpSpriteNames[GameData.curSelectedMainGun];
			mainGunSprite.color=Color.red;
			int k=0;
			for(;k<QWES.wpKnifeIndex.Length;k++) {
				if(GameData.curSelectedSubGun==QWES.wpKnifeIndex[k])
					break;
			}
			if(k>=QWES.wpKnifeIndex.Length) {
				GameData.curSelectedSubGun=QWES.wpKnifeIndex[0];
			}
			subGunSprite.spriteName=GameData.wpSpriteNames[GameData.curSelectedSubGun];
			break;
		default:
			mainGunSprite.spriteName=GameData.wpSpriteNames[GameData.curSelectedMainGun];
			subGunSprite.spriteName=GameData.wpSpriteNames[GameData.curSelectedSubGun];
			break;
		}
		i=GameData.curSelectedProps[(int)QPROPType.GRENADE];
		if(GameData.GrenadeCP[0,i]>0) {
			grenadeSprite.spriteName=GameData.propSpriteNames[7+i];
			addObjs[4].SetActiveRecursively(false);
		}
		else {
			grenadeSprite.gameObject.SetActiveRecursively(false);
			addObjs[4].SetActiveRecursively(true);
		}
		if(GameData.bRadar) {
			radarSprite.spriteName="radar";
			addObjs[5].SetActiveRecursively(false);
		} else {
			radarSprite.gameObject.SetActiveRecursively(false);
			addObjs[5].SetActiveRecursively(true);
		}
		defensePower.text=GameData.defenseValueStr+GameData.defensePower;
		
		Vector3 tmp;
		// Example: if ak47_normal is 200x50 pixels at local scale 200x50, both factors are 1, and
		// a 120x40 sprite gets scale 120x40. Every gun thus keeps the same ratio of pixels to
		// scale.
		tmp.x=mainGunSprite.atlas.GetSprite(mainGunSprite.spriteName).inner.width*mainGunXScale;
		tmp.y=mainGunSprite.atlas.GetSprite(mainGunSprite.spriteName).inner.height*mainGunYScale;
		tmp.z=mainGunSprite.transform.localScale.z;
		mainGunSprite.transform.localScale=tmp;
		
		// The secondary gun reuses the main gun's factors, so both guns are sized at one ratio.
		tmp.x=subGunSprite.atlas.GetSprite(subGunSprite.spriteName).inner.width*mainGunXScale;
		tmp.y=subGunSprite.atlas.GetSprite(subGunSprite.spriteName).inner.height*mainGunYScale;
		tmp.z=subGunSprite.transform.localScale.z;
		subGunSprite.transform.localScale=tmp;
	}
}
