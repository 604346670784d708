/*
 * Drives a three-tab shop page for guns, props and suites. Button names arrive through
 * "QWESBtnResponse" and are dispatched by GameData.gameState, which ShowWp, ShowProp and ShowSuite
 * set when they switch tabs. Each tab walks a category list of indices into GameData tables. Two
 * side slots show the current entry and the next one, wrapping at the end, and a per-tab flag
 * makes one of them the main item. The main item's details and its buy, equip and upgrade buttons
 * are then drawn. The buy and equip handlers act on the main item that was recorded during the
 * last redraw.
 */
using UnityEngine;

public class QWES : MonoBehaviour {
	
	//  classify of weapons and page gameobject
	public GameObject qWes;
	/// <summary>
	/// ShowWp, ShowProp and ShowSuite each turn on exactly one of these three tabs and turn off the
	/// other two.
	/// </summary>
	public GameObject tab1;
	public GameObject tab2;
	public GameObject tab3;
	public GameObject buyBtn;
	public GameObject equipBtn;
	public GameObject upgradeBtn;
	public GameObject gUpgradeObj;
	
	// weapons
	int[] wpAll = new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19};	
	/// <summary>
	/// These lists hold gun indices into the GameData gun tables. QWPType picks which list ShowGuns
	/// walks.
	/// </summary>
	public static int[] wpSniperIndex = new int[]{5, 6, 7, 19};
	int[] wpRifleIndex = new int[]{0, 1, 2, 3, 12};
	int[] wpShotgunIndex = new int[]{16, 18};
	int[] wpHeavyMachineGunIndex = new int[]{8, 9, 13, 14, 15, 17};
	int[] wpHandGunIndex = new int[]{4};
	public static int[] wpKnifeIndex = new int[]{10, 11};
	/// <summary>
	/// On EBtn, a gun in this list is saved as the main gun. Any other gun is saved as the sub gun.
	/// </summary>
	public static int[] mainGunIndex = new int[]{0, 1, 2, 3,
									 8,9,12,13,14,15,17};
	public static int[] subGunIndex = new int[]{4, 5, 6, 7, 10, 11, 16, 18, 19};
	/// <summary>
	/// wpIndex is a position in the current category list. mgIndex is the actual gun index of the
	/// main display.
	/// </summary>
	int wpIndex = 0;
	int mgIndex;
	/// <summary>
	/// 0 makes the first side slot the main gun, 1 makes the second slot the main gun. It is set by
	/// the gun1 and gun2 buttons.
	/// </summary>
	int switchMainGun = 0;
	public UISprite gunSprite1;
	public UISprite gunSprite2;
	public UISprite mainSprite;
	public QWPType qwpType;
	public GameObject equip;
	public GameObject gunprice;
	public UILabel gunPriceLabel;
	public GameObject popupList;
	public GameObject leftEquip1;
	public GameObject leftEquip2;
	public GameObject[] leftStars1;
	public GameObject[] leftStars2;
	public GameObject[] mainStars;
	
	public UILabel leftname1;
	public UILabel leftname2;
	public UILabel mainname;
	public UILabel reloadTime;
	public UILabel frate;
	public UILabel clipCapacity;
	public UILabel attackPower;
	public UISlider attackSlider;
	
	public UILabel clips;
		
	//  props
	int[] propsAllIndex = new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11};
	/// <summary>
	/// The class lists follow the order gloves, armor, medical, grenades, decoy, radar.
	/// propsAllIndex is 0 to 11 in order. ShowMainProp relies on both facts to find a prop's class
	/// from cumulative list lengths.
	/// </summary>
	int[] glovesIndex = new int[]{0, 1, 2};
	int[] armorsIndex = new int[]{3, 4, 5};
	int[] medicalIndex = new int[]{6,};
	int[] grenadesIndex = new int[]{7,8,9};
	int[] decoyIndex = new int[]{10};
	int[] radarIndex = new int[]{11};
	
	int propIndex = 0;
	/// <summary>
	/// mpropIndex is the prop id of the main item, while propIndex is a position in the current
	/// list.
	/// </summary>
	int mpropIndex;
	int switchMainProp = 0;

	public UISprite propSprite1;
	public UISprite propSprite2;
	public UISprite mainPropSprite;
	public GameObject equipProp;
	public GameObject propPrice;
	public UILabel propPriceLabel;
	public GameObject popupPropList;
	public UILabel propCount;
	public UILabel propName;
	public UILabel propDesc;
	
	QPROPType qpropType;
	
	/// <summary>
	/// ShowProps first uses this for the second slot's prop id. It then overwrites it with the main
	/// item's position in the category list, which ShowMainProp turns into an index within the
	/// class.
	/// </summary>
	int propTmpIndex;
	public UILabel leftPropName1;
	public UILabel leftPropName2;
	
	/// <summary>
	/// ShowPropDetail records the last prop shown in detail, with its count and price table, its
	/// index and its class. BuyBtn and EBtn then act on that record.
	/// </summary>
	int[,] curCP;
	int curCPIndex;
	PropsClassify curPropClass;
	
	// suite
	int[,] suitesCount = new int[,]{
		{5,2,2,2,5},{5,2,2,2,5},{5,2,2,2,5},
		{10,5,5,5,10},{10,5,5,5,10},{10,5,5,5,10}		};
	/// <summary>
	/// Six suite rows; ShowSuites cycles through all of them.
	/// </summary>
	int[,] suitesTypeIndex = new int[,]{
		{1,1,1},{2,2,2},{3,3,3},
		{1,1,1},{2,2,2},{3,3,3}			};	
	
	/// <summary>
	/// This follows the same scheme as the gun and prop positions, but over suite rows.
	/// </summary>
	int suiteIndex = 0;
	int msuiteIndex;
	int switchMainSuite = 0;
	
	public UISprite[] propSuiteSprites;
	public UILabel[] propSuiteCount;
	
	
	/// <summary>
	/// These factors are local scale per pixel of the "ak47_normal" sprite, captured in Start.
	/// Every gun sprite is then sized in proportion to its own pixel size. They must be set before
	/// ShowGuns or ShowMainWp run.
	/// </summary>
	private float mainXScale;
	private float mainYScale;
	private float itemXScale;
	private float itemYScale;
	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QWESBtnResponse", new Callback<string>(QWESBtnResponse));
		Messenger<GameState, bool>.AddListener("ShowQWES", new Callback<GameState, bool>(ShowQWES));
		Messenger<QPROPType>.AddListener("ShowQPROPType", new Callback<QPROPType>(ShowQPROPType));
		Messenger<QWPType>.AddListener("ShowQWPType", new Callback<QWPType>(ShowQWPType));
		
		mainXScale = mainSprite.gameObject.transform.localScale.x / mainSprite.atlas.GetSprite("ak47_normal").inner.width;
		mainYScale = mainSprite.gameObject.transform.localScale.y / mainSprite.atlas.GetSprite("ak47_normal").inner.height;
		itemXScale = gunSprite1.gameObject.transform.localScale.x / gunSprite1.atlas.GetSprite("ak47_normal").inner.width;
		itemYScale = gunSprite1.gameObject.transform.localScale.y / gunSprite1.atlas.GetSprite("ak47_normal").inner.height;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void QWESBtnResponse(string btnname) {
		if ("WPBtn".Equals(btnname)) {
			// Opens the popup list if it is closed and closes it if it is open, and also hides the
			// upgrade panel.
			ShowWp(!popupList.active);
			gUpgradeObj.SetActiveRecursively(false);
		} else if ("PropBtn".Equals(btnname)) {
			ShowProp(!popupPropList.active);
		} else if ("SuiteBtn".Equals(btnname)) {
			ShowSuite();
		} else if ("NextBtn".Equals(btnname)) {
			switch (GameData.gameState) {
				case GameState.QWEAPONS:
					ShowNextGun();
					break;
				case GameState.QPROP:
					ShowNextProp();
					break;
				case GameState.QSUITE:
					ShowNextSuite();
					break;
				default:
					break;
			}
			
		}  else if (btnname.StartsWith("item")) {
			switch (GameData.gameState) {
				case GameState.QWEAPONS:
					SwitchGunType(btnname);
					break;
				case GameState.QPROP:
					SwitchPropType(btnname);
					break;
				case GameState.QSUITE:
					break;
				default:
					break;
			}
		} else {
			switch (GameData.gameState) {
				case GameState.QWEAPONS:
					ResponseGun(btnname);
					break;
				case GameState.QPROP:
					ResponseProp(btnname);
					break;
				case GameState.QSUITE:
					ResponseSuite(btnname);	
					break;
				default:
					break;
			}
		}
	}
	
	/// <summary>
	/// This only sets the category and restarts at its first entry. The display changes on the next
	/// redraw.
	/// </summary>
	public void ShowQPROPType(QPROPType propType) {
		qpropType = propType;
		propIndex = 0;
	}
	
	public void ShowQWPType(QWPType qwpT) {
		qwpType = qwpT;
		wpIndex = 0;
	}
	
	/// <summary>
	/// bBack false reports the current state and page through "PushPage" before switching. Returns
	/// from the upgrade panel pass true so no extra page is recorded.
	/// </summary>
	public void ShowQWES(GameState gs, bool bBack) {
		if (!bBack)
			Messenger<GameState, GameObject>.Broadcast("PushPage", GameData.gameState, qWes);
		GameData.gameState = gs;
		qWes.SetActiveRecursively(true);
		switch (GameData.gameState) {
			case GameState.QWEAPONS:
				ShowWp(false);
				break;
			case GameState.QPROP:
				ShowProp(false);
				break;
			case GameState.QSUITE:
				ShowSuite();	
				break;
			default:
				break;
		}
		Messenger.Broadcast("UpdateQCommon");
		// The upgrade panel is hidden after every entry to this page.
		gUpgradeObj.SetActiveRecursively(false);
	}
	
	
	void ShowWp(bool bPopup) {
		qWes.SetActiveRecursively(true);
		tab1.SetActiveRecursively(true);
		tab2.SetActiveRecursively(false);
		tab3.SetActiveRecursively(false);
		GameData.gameState = GameState.QWEAPONS;
		// The popup is shown only when it is asked for, so entering the tab from ShowQWES always
		// closes it.
		if (bPopup)
			popupList.SetActiveRecursively(true);
		else
			popupList.SetActiveRecursively(false);
		
		ShowGuns();
	}
	

	void ShowProp(bool bPopup) {
		qWes.SetActiveRecursively(true);
		tab1.SetActiveRecursively(false);
		tab2.SetActiveRecursively(true);
		tab3.SetActiveRecursively(false);
		GameData.gameState = GameState.QPROP;
		if (bPopup)
			popupPropList.SetActiveRecursively(true);
		else
			popupPropList.SetActiveRecursively(false);
		
		ShowProps();
	}
	
	void ShowSuite() {
		qWes.SetActiveRecursively(true);
		tab1.SetActiveRecursively(false);
		tab2.SetActiveRecursively(false);
		tab3.SetActiveRecursively(true);
		GameData.gameState = GameState.QSUITE;
		ShowSuites();
	}
	
	
	
	void ShowNextGun() {
		wpIndex ++;
		ShowGuns();
	}
	
	void ShowNextProp() {
		propIndex ++;
		ShowProps();
	}
	
	void ShowNextSuite() {
		suiteIndex ++;
		ShowSuites();
	}
	
	/// <summary>
	/// msuiteIndex is the row actually shown in the detail slots.
	/// </summary>
	void ShowSuites() {
		// Wraps to 0 after the last row.
		if (suiteIndex >= suitesCount.GetLength(0)) {
			suiteIndex = 0;
		}
		msuiteIndex = suiteIndex;
		// With switchMainSuite 1 the next row is shown, wrapping. With suiteIndex 5 this gives row
		// 6, which wraps to 0.
		if (switchMainSuite == 1) {
			msuiteIndex = suiteIndex + 1;
			if (msuiteIndex >= suitesCount.GetLength(0)) {
				msuiteIndex = 0;
			}
		}
		
		// Sprite names join a prefix and the row's type digit. Row 4 holds {2,2,2} and gives
		// "Grenade2", "Armor2" and "Gloves2". Its counts X10, X5 and X5 come from row 4 of
		// suitesCount.
		propSuiteSprites[0].spriteName = "Grenade" + suitesTypeIndex[msuiteIndex,0];
		propSuiteCount[0].text = "X" + suitesCount[msuiteIndex,0];
		propSuiteSprites[1].spriteName = "Armor" + suitesTypeIndex[msuiteIndex,1];
		propSuiteCount[1].text = "X" + suitesCount[msuiteIndex,1];
		propSuiteSprites[2].spriteName = "Gloves" + suitesTypeIndex[msuiteIndex,2];
		propSuiteCount[2].text = "X" + suitesCount[msuiteIndex,2];
		propSuiteSprites[3].spriteName = "Medical1";
		propSuiteCount[3].text = "X" + suitesCount[msuiteIndex,3];
		propSuiteSprites[4].spriteName = "Decoy1";
		propSuiteCount[4].text = "X" + suitesCount[msuiteIndex,4];
	}
	
	void ShowProps() {
		int count = 0;
		int[] qpropTypes = null;
		switch (qpropType) {
			case QPROPType.ALL:
				qpropTypes = propsAllIndex;
				break;
			case QPROPType.ARMOR:
				qpropTypes = armorsIndex;
				break;
			case QPROPType.DECOY:
				qpropTypes = decoyIndex;
				break;
			case QPROPType.GLOVES:
				qpropTypes = glovesIndex;
				break;
			case QPROPType.GRENADE:
				qpropTypes = grenadesIndex;
				break;
			case QPROPType.MEDICAL:
				qpropTypes = medicalIndex;
				break;
			case QPROPType.RADAR:
				qpropTypes = radarIndex;
				break;
		}
		// A category with no case leaves the props display as it was.
		if (qpropTypes != null) {
		count = qpropTypes.Length;
		// A single subtraction is enough because propIndex only grows by one per call and is reset
		// to 0 when the category changes. With grenades (count 3), propIndex 3 becomes 0.
		if (propIndex > count -1) {
			propIndex = propIndex - count;
		}
		
		propSprite1.spriteName = GameData.propSpriteNames[qpropTypes[propIndex]];
		leftPropName1.text = GameData.propNames[qpropTypes[propIndex]];
		// A one-entry category, such as medical, radar or decoy, hides the second slot and clears
		// its name.
		if (count == 1) {
			propSprite2.gameObject.SetActiveRecursively(false);
			leftPropName2.text = string.Empty;
		} else {
			propSprite2.gameObject.SetActiveRecursively(true);
			// The second slot shows the next entry, or the first entry when the current one is
			// last.
			if (propIndex + 1 == count) {
				propSprite2.spriteName = GameData.propSpriteNames[qpropTypes[0]];
				propTmpIndex = qpropTypes[0];
				
			} else {
				propSprite2.spriteName = GameData.propSpriteNames[qpropTypes[propIndex + 1]];
				propTmpIndex = qpropTypes[propIndex + 1];
			}
			leftPropName2.text = GameData.propNames[propTmpIndex];
		}
		
		
		// In ALL with propIndex 11 (the radar, the last entry) and switchMainProp 1, the main item
		// wraps to prop 0 and propTmpIndex becomes 0. A one-entry list always shows its only item
		// as main.
		if (switchMainProp == 0 || count == 1) {
			mpropIndex = qpropTypes[propIndex];
			propTmpIndex = propIndex;
		} else {
			if (propIndex + 1 == count) {
				mpropIndex = qpropTypes[0];
				propTmpIndex = 0;
			} else {
				mpropIndex =qpropTypes[propIndex + 1];
				propTmpIndex = propIndex + 1;
			}
		}
		
		ShowMainProp();
		}
	}
	
	/// <summary>
	/// In the ALL case the cumulative bounds are 3, 6, 7, 10 and 11. Because the ALL list is 0 to
	/// 11 in order, the position equals the prop id. Subtracting the lower bound gives the index
	/// within the class: prop 8 falls in 7 to 9, so it is grenade index 1. Other categories pass
	/// the position directly, since it already indexes within the class.
	/// </summary>
	void ShowMainProp() {
		switch (qpropType) {
			case QPROPType.ALL:
				mainPropSprite.spriteName = GameData.propSpriteNames[mpropIndex];
				int g2 = glovesIndex.Length;
				int a = g2 + armorsIndex.Length;
				int m = a + medicalIndex.Length;
				int g = m + grenadesIndex.Length;
				int d = g + decoyIndex.Length;
				if (mpropIndex < g2) {
					ShowPropDetail(PropsClassify.Gloves, GameData.GlovesCP, GameData.GlovesClassify, propTmpIndex);
				} else if (mpropIndex < a) {
					ShowPropDetail(PropsClassify.Armor, GameData.ArmorCP, GameData.ArmorClassify, propTmpIndex - g2);
				} else if (mpropIndex < m) {
					ShowPropDetail(PropsClassify.Medical, GameData.MedicalCP, GameData.MedicalClassify, propTmpIndex - a);
				} else if (mpropIndex < g) {
					ShowPropDetail(PropsClassify.Grenade, GameData.GrenadeCP, GameData.GrenadeClassify, propTmpIndex - m);
				} else if (mpropIndex < d) {
					ShowPropDetail(PropsClassify.Decoy, GameData.DecoyCP, GameData.DecoyClassify, propTmpIndex - g);
				} else {
					ShowRadarDetail();
				}
				
				break;
			case QPROPType.ARMOR:
				ShowPropDetail(PropsClassify.Armor, GameData.ArmorCP, GameData.ArmorClassify, propTmpIndex);
				break;
			case QPROPType.DECOY:
				ShowPropDetail(PropsClassify.Decoy, GameData.DecoyCP, GameData.DecoyClassify, propTmpIndex);
				break;
			case QPROPType.GLOVES:
				ShowPropDetail(PropsClassify.Gloves, GameData.GlovesCP, GameData.GlovesClassify, propTmpIndex);
				break;
			case QPROPType.GRENADE:
				ShowPropDetail(PropsClassify.Grenade, GameData.GrenadeCP, GameData.GrenadeClassify, propTmpIndex);
				break;
			case QPROPType.MEDICAL:
				ShowPropDetail(PropsClassify.Medical, GameData.MedicalCP, GameData.MedicalClassify, propTmpIndex);
				break;
			case QPROPType.RADAR:
				ShowRadarDetail();
				break;
		}
		// Props never show the upgrade button.
		upgradeBtn.SetActiveRecursively(false);
	}
	/// <summary>
	/// The radar has no count table. Ownership is a single flag: if owned, it shows the equipped
	/// marker and count 1; if not, it shows the buy button, the radar price and count 0.
	/// </summary>
	void ShowRadarDetail() {
		if (GameData.bRadar) {
			equipProp.SetActiveRecursively(true);
			buyBtn.SetActiveRecursively(false);
			equipBtn.SetActiveRecursively(false);
			propPrice.SetActiveRecursively(false);
			
			propCount.text = "1";
		} else {
			equipProp.SetActiveRecursively(false);
			buyBtn.SetActiveRecursively(true);
			equipBtn.SetActiveRecursively(false);
			propPrice.SetActiveRecursively(true);
			propPriceLabel.text = ""+GameData.radarPrice;
			propCount.text = "0";
		}
		propName.text = GameData.radar;
		propDesc.text = GameData.radarDesc;
		mainPropSprite.spriteName = GameData.propSpriteNames[mpropIndex];
	}
	/// <summary>
	/// CP row 0 holds the owned count and row 1 the price. pIndex is the index within the class.
	/// The equip button appears only for owned items that are not the selected item of their class.
	/// Buying stays available even when the item is owned.
	/// </summary>
	void ShowPropDetail(PropsClassify propC, int[,] CP, string[,] propClassify, int pIndex) {
		int selectedIndex = GameData.curSelectedProps[(int)propC];
		if (CP[0,pIndex] > 0) {
			if (selectedIndex == pIndex) {
				equipBtn.SetActiveRecursively(false);
				equipProp.SetActiveRecursively(true);
			} else {
				equipBtn.SetActiveRecursively(true);
				equipProp.SetActiveRecursively(false);
			}
			
		} else {
			equipBtn.SetActiveRecursively(false);
			equipProp.SetActiveRecursively(false);
		}
		
		propPrice.SetActiveRecursively(true);
		buyBtn.SetActiveRecursively(true);
		mainPropSprite.spriteName = GameData.propSpriteNames[mpropIndex];
		propPriceLabel.text = ""+CP[1,pIndex];
		propCount.text = ""+CP[0,pIndex];
		propName.text = propClassify[0,pIndex];
		propDesc.text = propClassify[1,pIndex];
		
		// This is the only place that sets the current prop record used by ResponseProp.
		curCP = CP;
		curCPIndex = pIndex;
		curPropClass = propC;
	}
	
	void SwitchPropType(string btnname) {
		string tmp = btnname.Replace("item", string.Empty);
		// int.Parse throws if the text after "item" is not a number. A number with no case keeps
		// the category but still resets the list and redraws it.
		int type = int.Parse(tmp);
		switch (type) {
			case 0:
				qpropType = QPROPType.ALL;
				break;
			// This numbering differs from the order of the index lists: "item3" selects grenades,
			// not medical.
			case 1:
				qpropType = QPROPType.GLOVES;
				break;
			case 2:
				qpropType = QPROPType.ARMOR;
				break;	
			case 3:
				qpropType = QPROPType.GRENADE;
				break;
			case 4:
				qpropType = QPROPType.MEDICAL;
				break;	
			case 5:
				qpropType = QPROPType.RADAR;
				break;
			case 6:
				qpropType = QPROPType.DECOY;
				break;
			default:
				break;
		}
		
		popupPropList.SetActiveRecursively(false);
		propIndex = 0;
		ShowProps();
	}
	
	void ResponseSuite(string btnname) {
		if ("suite1".Equals(btnname)) {
			switchMainSuite = 0;
			ShowSuites();
		} else if ("suite2".Equals(btnname)) {
			switchMainSuite = 1;
			ShowSuites();
		}
	}
	
	void ResponseProp(string btnname) {
		if ("BuyBtn".Equals(btnname)) {
			// The radar may be the main item in the RADAR or the ALL category.
			if (mpropIndex == radarIndex[0]) {
				int price = GameData.radarPrice;
				int bought = GameData.Buy(1, price);
				
				if (bought > 0) {
					GameData.saveBRadar(true);
					ShowProps();
					
					Messenger.Broadcast("UpdateQCommon");
				}
			} else {
				// Buys one unit at the recorded price and saves the recorded count plus one for
				// that class.
				if (GameData.Buy(1, curCP[1,curCPIndex]) > 0) {
					GameData.savePropCount((int)curPropClass, curCPIndex, curCP[0,curCPIndex]+1, false);
					ShowProps();
					
					Messenger.Broadcast("UpdateQCommon");
				}
			}
		} else if ("EBtn".Equals(btnname)) {
			// Marks the recorded index as this class's selection. ShowPropDetail compares against
			// it to choose between the equip button and the equipped marker.
			GameData.curSelectedProps[(int)curPropClass] = curCPIndex;
			GameData.saveSelectedProp();
			ShowProps();
		} else if ("Prop1".Equals(btnname)) {
			switchMainProp = 0;
			ShowProps();
		} else if ("Prop2".Equals(btnname)) {
			switchMainProp = 1;
			ShowProps();
		}
	}
	
	void ShowGuns() {
		
		int count = 0;
		int[] guntypes = null;
		switch (qwpType) {
			case QWPType.ALLWP:
				guntypes = wpAll;
				break;
			case QWPType.MAINGUN:
				guntypes = mainGunIndex;
				break;
			case QWPType.SUBGUN:
				guntypes = subGunIndex;
				break;
			case QWPType.HeavyMachineGun:
				guntypes = wpHeavyMachineGunIndex;
				break;
			case QWPType.RIFLEWP:
				guntypes = wpRifleIndex;
				break;
			case QWPType.SHOTGUN:
				guntypes = wpShotgunIndex;
				break;
			case QWPType.SNIPERWP:
				guntypes = wpSniperIndex;
				break;
		}
		// A gun category with no case leaves the display unchanged.
		if (guntypes != null) {
			count = guntypes.Length;
			// This wraps the same way as ShowProps. With snipers (count 4), wpIndex 4 becomes 0.
			if (wpIndex > count - 1) {
				wpIndex = wpIndex - count;
			}
			int gindex = guntypes[wpIndex];
			gunSprite1.spriteName = GameData.wpSpriteNames[gindex];
			// Sizes the slot from the sprite's pixel size times the stored factors. A 200 by 60
			// pixel sprite with a factor of 0.5 gets a scale of 100 by 30, and z is kept.
			Vector3 v = new Vector3(gunSprite1.atlas.GetSprite(gunSprite1.spriteName).inner.width * itemXScale,
				gunSprite1.atlas.GetSprite(gunSprite1.spriteName).inner.height * itemYScale,
				gunSprite1.transform.localScale.z);
			gunSprite1.transform.localScale = v;
			
			for (int i = 0; i < 5; i++) {
				if (i < GameData.LV[gindex])
					leftStars1[i].SetActiveRecursively(true);
				else
					leftStars1[i].SetActiveRecursively(false);
			}
			leftname1.text = GameData.guns[gindex];
			// The equipped marker shows if the gun is either the current main gun or the current
			// sub gun.
			if (gindex == GameData.curSelectedMainGun || gindex == GameData.curSelectedSubGun)
				leftEquip1.SetActiveRecursively(true);
			else
				leftEquip1.SetActiveRecursively(false);
			
			if (wpIndex + 1 == count) {
				gindex = guntypes[0];
				gunSprite2.spriteName = GameData.wpSpriteNames[gindex];
			} else {
				gindex = guntypes[wpIndex + 1];
				gunSprite2.spriteName = GameData.wpSpriteNames[gindex];
			}
			v = new Vector3(gunSprite2.atlas.GetSprite(gunSprite2.spriteName).inner.width * itemXScale,
				gunSprite2.atlas.GetSprite(gunSprite2.spriteName).inner.height * itemYScale,
				gunSprite2.transform.localScale.z);
			gunSprite2.transform.localScale = v;
			
			for (int i = 0; i < 5; i++) {
				if (i < GameData.LV[gindex])
					leftStars2[i].SetActiveRecursively(true);
				else
					leftStars2[i].SetActiveRecursively(false);
			}
			leftname2.text = GameData.guns[gindex];
			if (gindex == GameData.curSelectedMainGun || gindex == GameData.curSelectedSubGun)
				leftEquip2.SetActiveRecursively(true);
			else
				leftEquip2.SetActiveRecursively(false);
			
			// This follows the same main-slot choice as props: slot two wraps to the list's first
			// gun when slot one is last.
			if (switchMainGun == 0) {
				mgIndex = guntypes[wpIndex];
			} else {
				if (wpIndex + 1 == count) {
					mgIndex = guntypes[0];
				} else {
					mgIndex = guntypes[wpIndex+1];
				}
			}
			ShowMainWp();
		}
	}
	void ShowMainWp() {
		mainSprite.spriteName = GameData.wpSpriteNames[mgIndex];
		Vector3 v = new Vector3(mainSprite.atlas.GetSprite(mainSprite.spriteName).inner.width * mainXScale,
					mainSprite.atlas.GetSprite(mainSprite.spriteName).inner.height * mainYScale,
					mainSprite.transform.localScale.z);
		mainSprite.transform.localScale = v;
		

		// An owned gun shows upgrade and either equip or the equipped marker. An unowned gun shows
		// buy and its price.
		if (GameData.gunBActivate[mgIndex]) {
			if (GameData.curSelectedMainGun == mgIndex || GameData.curSelectedSubGun == mgIndex) {
				equipBtn.SetActiveRecursively(false);
				equip.SetActiveRecursively(true);
			} else {
				equipBtn.SetActiveRecursively(true);
				equip.SetActiveRecursively(false);
			}
			upgradeBtn.SetActiveRecursively(true);
			buyBtn.SetActiveRecursively(false);
			gunprice.SetActiveRecursively(false);
		} else {
			buyBtn.SetActiveRecursively(true);
			upgradeBtn.SetActiveRecursively(false);
			equipBtn.SetActiveRecursively(false);
			equip.SetActiveRecursively(false);
			gunprice.SetActiveRecursively(true);
			gunPriceLabel.text = ""+GameData.gunsPrice[mgIndex];
		}
		for (int i = 0; i < 5; i++) {
			if (i < GameData.LV[mgIndex])
				mainStars[i].SetActiveRecursively(true);
			else
				mainStars[i].SetActiveRecursively(false);
		}
		mainname.text = GameData.guns[mgIndex];
		reloadTime.text = ""+GameData.RELOAD[mgIndex]+"S";
		
		frate.text = ""+GameData.FRATES[mgIndex];
		
		clipCapacity.text = ""+GameData.gunsBulletsPerClip[mgIndex];
		attackPower.text = ""+GameData.gunsAttackPower[mgIndex];
		attackSlider.sliderValue = GameData.gunsAttackPower[mgIndex]/GameData.gunsAttackPowerPre[mgIndex]*5.0f;
		clips.text = ""+GameData.gunsBulletsClip[mgIndex];
	}
	
	
	/// <summary>
	/// "item4" selects rifles and "item6" selects snipers. As with props, a number with no case
	/// still resets the list and redraws it.
	/// </summary>
	void SwitchGunType(string btnname) {
		string tmp = btnname.Replace("item", string.Empty);
		int type = int.Parse(tmp);
		switch (type) {
			case 0:
				qwpType = QWPType.ALLWP;
				break;
			case 1:
				qwpType = QWPType.MAINGUN;
				break;
			case 2:
				qwpType = QWPType.SUBGUN;
				break;	
			case 3:
				qwpType = QWPType.HeavyMachineGun;
				break;
			case 4:
				qwpType = QWPType.RIFLEWP;
				break;	
			case 5:
				qwpType = QWPType.SHOTGUN;
				break;
			case 6:
				qwpType = QWPType.SNIPERWP;
				break;
			default:
				break;
		}
		
		popupList.SetActiveRecursively(false);
		wpIndex = 0;
		ShowGuns();
	}
	
	void ResponseGun(string btnname) {
		if ("gun1".Equals(btnname)) {
			switchMainGun = 0;
			ShowGuns();
		} else if ("gun2".Equals(btnname)) {
			switchMainGun = 1;
			ShowGuns();
		} else if ("BuyBtn".Equals(btnname)) {
			int price = GameData.gunsPrice[mgIndex];
			int bought = GameData.Buy(1, price);
			
			if (bought > 0) {
				GameData.saveGunBActivate(mgIndex, true);
				ShowMainWp();
				Messenger.Broadcast("UpdateQCommon");
			}
		} else if ("EBtn".Equals(btnname)) {
			bool bmainGun = false;
			foreach (int i in mainGunIndex) {
				if (mgIndex == i) {
					bmainGun = true;	
					break;
				}
			}
			if (bmainGun) {
				GameData.saveCurSelectedMainGun(mgIndex);
				GameData.curSelectedGun = mgIndex;
			} else
				GameData.saveCurSelectedSubGun(mgIndex);
			ShowMainWp();
		} else if ("UpgradeBtn".Equals(btnname)) {	
			// QUpgrade listens for this and opens its panel for this gun index.
			Messenger<int>.Broadcast("ShowQUpgrade", mgIndex);
		} else if ("BulletBtn".Equals(btnname)) {
			// Clips can only be bought for owned guns. Whatever positive amount Buy returns is
			// added to the stored clip count.
			if (GameData.gunBActivate[mgIndex]) {
				int price = GameData.gunsBulletsPrice[mgIndex];
				int bought = GameData.Buy(5, price);
				if (bought > 0) {
					GameData.saveGunBulletsClip(mgIndex, GameData.gunsBulletsClip[mgIndex] + bought);
					ShowMainWp();
				}
			}
		}
	}
	
	
}
