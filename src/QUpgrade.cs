/*
 * Runs the upgrade panel for one gun, which is picked by the index sent with "ShowQUpgrade".
 * ShowQUpgrade(int) stores that index in upgradeGunIndex, and both the redraw and the Upgrade
 * button read it, so the panel must be opened that way first. A level-up costs a fifth of the
 * gun's price and stops at level 5. A successful purchase saves the new level, redraws the panel
 * and broadcasts "UpdateQCommon". Closing hides the panel and tells the weapons page to reappear
 * without pushing a new page.
 */
using UnityEngine;

public class QUpgrade : MonoBehaviour {

	public GameObject gUpgrade;
	public GameObject[] stars;
	public UILabel attackforce;
	public UILabel needCoins;
	public UISlider afSlider;
	
	/// <summary>
	/// Index into the GameData gun tables. It is only set by ShowQUpgrade(int).
	/// </summary>
	int upgradeGunIndex;
	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QUpgradeBtnResponse", new Callback<string>(QUpgradeBtnResponse));
		Messenger<int>.AddListener("ShowQUpgrade", new Callback<int>(ShowQUpgrade));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void QUpgradeBtnResponse(string btnname) {
		
		if ("Upgrade".Equals(btnname)) {
			// Level 5 is the cap, which matches the five stars drawn in ShowQUpgrade.
			if (GameData.LV[upgradeGunIndex] >= 5) {
				Messenger<string>.Broadcast("showMsg", "Max LV.");
				return;
			}
			// The cast truncates: a price of 1234 gives 246.8, which becomes 246.
			int price = (int)(GameData.gunsPrice[upgradeGunIndex] * 0.2f);
			int bought = GameData.Buy(1, price);
			
			// Only a positive result from GameData.Buy counts as paid. On any other result the
			// level is left unchanged.
			if (bought > 0) {
				GameData.saveGunLevel(upgradeGunIndex, GameData.LV[upgradeGunIndex] + 1);
				ShowQUpgrade();
				Messenger.Broadcast("UpdateQCommon");
			}
		} else if ("CloseBtn".Equals(btnname)) {
			gUpgrade.SetActiveRecursively(false);
			Messenger<GameState, bool>.Broadcast("ShowQWES", GameState.QWEAPONS, true);
		}
	}
	

	public void ShowQUpgrade(int ugi) {
		upgradeGunIndex = ugi;
		GameData.gameState = GameState.QUPGRADE;
		gUpgrade.SetActiveRecursively(true);
		ShowQUpgrade();
		
	}
	
	void ShowQUpgrade() {
		needCoins.text = ""+GameData.gunsPrice[upgradeGunIndex]*0.2f;
		int LV = GameData.LV[upgradeGunIndex];
		// The shown attack grows by 20% of the base per level. With a base of 50 at level 2 it
		// shows 50 + 2*10 = 70.
		attackforce.text = ""+(GameData.gunsAttackPowerPre[upgradeGunIndex] + LV * GameData.gunsAttackPowerPre[upgradeGunIndex]*0.2f);
		// The slider is the stored attack power over twice the base, so 70 against a base of 50
		// gives 0.7.
		afSlider.sliderValue = GameData.gunsAttackPower[upgradeGunIndex]/(2f*GameData.gunsAttackPowerPre[upgradeGunIndex]);
		// Lights one star per level, from the first, and turns the rest of the five off.
		for (int i = 0; i < 5; i++) {
			if (i < LV)
				stars[i].SetActiveRecursively(true);
			else
				stars[i].SetActiveRecursively(false);
		}
		
	}

}
