/*
 * Drives the menu screens through the host's commands (click, type, slide, show, wait) and checks
 * GameData, panel visibility, sprite names and label text after each step. The first group follows
 * each screen's jobs from the mode screen onward; the second checks rules that span screens:
 * refused purchases change nothing, the back stack holds a screen once, locked maps are not
 * chosen, and shops open at the right item. Coin figures start from the 5000 shown on the first
 * screen, and Restart shows what persists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu screens, driven through the host's commands, and the rules they rest on.</summary>
public class MenuTests : Fresh {
	/// <summary>
	/// The Message label's text when a purchase lacks coins.
	/// </summary>
	const string NoCoins = "Not enough coins!";

	/// <summary>
	/// Reads the sprite name of the named UISprite.
	/// </summary>
	static string Sprite(string name) {
		return Widget<UISprite>(name).spriteName;
	}

	/// <summary>Competitive mode, through the AI settings and the map screen, to the equipment screen.</summary>
	void ToEquipment() {
		// Competitive mode is selected at start, so Next goes to its AI screen, OK to the map and
		// NextBtn to equipment.
		Run("click Next", "click OKBtn", "click NextBtn");
		Assert.Equal(GameState.QEQUIPPED, GameData.gameState);
	}

	// ---- the jobs ------------------------------------------------------------------------------

	[Fact]
	public void StartsOnTheModeScreenWithCoinsAndModeInTheHeader() {
		Assert.Equal(GameState.QMODE, GameData.gameState);
		Assert.True(Visible("ModePanel"));
		Assert.True(Visible("Header"));
		foreach (string hidden in new[] { "AiPanel", "MapPanel", "LevelPanel", "EquipPanel", "WesPanel", "SettingPanel", "LuckPanel", "ShopPanel" }) {
			Assert.False(Visible(hidden), hidden);
		}
		// Every test starts with 5000 coins, competitive mode chosen and the sniper and knife
		// modes locked.
		Assert.Equal("5000", Text("Coins"));
		Assert.Equal("COMPETITIVE MODE", Text("ModeLabel"));
		Assert.Equal("CMode", Sprite("ModeIcon"));
		Assert.Equal("CMode", Sprite("SelectedMode"));
		Assert.Equal(Color.green, Widget<UISprite>("CompetitiveBg").color);
		Assert.True(Visible("SniperLock") && Visible("KnifeLock"));
	}

	[Fact]
	public void ModesOneToThreeAreFreeFourAndFiveAreBoughtOnceAndNextLeadsOn() {
		Run("click Mode1");
		Assert.Equal(GameMode.ZombieMode, GameData.curMode);
		Assert.Equal("ZOMBIE MODE", Text("ModeLabel"));
		Assert.Equal("ZMode", Sprite("SelectedMode"));
		Run("click Mode3");
		Assert.Equal("ELITE MODE", Text("ModeLabel"));
		Assert.Equal("5000", Text("Coins"));

		// Sniper mode costs 3000 the first time, 5000 → 2000, and its lock is removed.
		Run("click Mode4");
		Assert.Equal(GameMode.SniperMode, GameData.curMode);
		Assert.True(GameData.bModeSniperActive);
		Assert.Equal("2000", Text("Coins"));
		Assert.Equal("SNIPER MODE", Text("ModeLabel"));
		Assert.False(Visible("SniperLock"));

		// With 2000 left, the knife mode is refused: the mode stays sniper, the lock stays and the
		// Message label reads NoCoins.
		Run("click Mode5", "show");
		Assert.Equal(GameMode.SniperMode, GameData.curMode);
		Assert.False(GameData.bModeKnifeActive);
		Assert.True(Visible("KnifeLock"));
		Assert.Equal(NoCoins, Text("Message"));

		// Choosing sniper again after another mode charges nothing.
		Run("click Mode2", "click Mode4");
		Assert.Equal(GameMode.SniperMode, GameData.curMode);
		Assert.Equal("2000", Text("Coins"));

		// From sniper mode Next reaches the AI screen; elite mode skips it and goes straight to
		// the map.
		Run("click Next");
		Assert.Equal(GameState.QAICOUNTSETTING, GameData.gameState);
		Assert.True(Visible("AiPanel"));
		Assert.False(Visible("ModePanel"));

		Run("click OKBtn", "click Home", "click Mode3", "click Next");
		Assert.Equal(GameState.QMAP, GameData.gameState);
		Assert.True(Visible("MapPanel"));
		Assert.False(Visible("AiPanel") || Visible("ModePanel"));
	}

	[Fact]
	public void AiSettingsPickDifficultyAndCountAndOkSavesThemForTheMode() {
		// From six, two adds and one reduce give 7; HardLevel3 shows its own On sprite and turns
		// HardLevel1's off.
		Run("click Next", "click HardLevel3", "click AddBtn", "click AddBtn", "click ReduceBtn");
		Assert.Equal("7", Text("Count"));
		Assert.True(Visible("HardLevel3On") && !Visible("HardLevel3Off"));
		Assert.True(Visible("HardLevel1Off") && !Visible("HardLevel1On"));

		Run("click OKBtn");
		Assert.Equal(GameState.QMAP, GameData.gameState);
		Assert.False(Visible("AiPanel"));
		// OK stores the third level as 2f and the count for competitive mode only; after Restart
		// both read back, while sniper mode keeps its 1f and 6.
		Assert.Equal(2f, GameData.competitiveModeAI);
		Assert.Equal(7, GameData.competitiveModeGCount);

		Restart();
		Assert.Equal(2f, GameData.competitiveModeAI);
		Assert.Equal(7, GameData.competitiveModeGCount);
		Assert.Equal(1f, GameData.sniperModeAI);
		Assert.Equal(6, GameData.sniperModeGCount);
		Run("click Next");
		Assert.Equal("7", Text("Count"));
		Assert.True(Visible("HardLevel3On") && !Visible("HardLevel1On"));

		// Seven reductions from 7 stop at 1 rather than 0, and OK stores 1 in terroristsCount.
		Run(Enumerable.Repeat("click ReduceBtn", 7).ToArray());
		Assert.Equal("1", Text("Count"));
		Run("click OKBtn");
		Assert.Equal(1, GameData.terroristsCount);
	}

	[Fact]
	public void AMapIsChosenUnlockedWithCoinsAndNextGoesToLevelsOrEquipment() {
		Run("click Next", "click OKBtn");
		Assert.Equal("map1", Sprite("Map1"));
		Assert.False(Visible("MapLock") || Visible("UnlockBtn"));

		// The chosen map is drawn in the Map1 slot; Map2 is locked at 1000 coins, and unlocking it
		// takes 5000 to 4000.
		Run("click Map2");
		Assert.Equal("map2", Sprite("Map1"));
		Assert.Equal("Desert", Text("MapName1"));
		Assert.True(Visible("MapLock"));
		Assert.Equal("1000", Text("MapPrice"));

		Run("click UnlockBtn");
		Assert.True(GameData.mapBActivate[1]);
		Assert.Equal("4000", Text("Coins"));
		Assert.False(Visible("MapLock") || Visible("UnlockBtn"));

		// curMap counts from 1, so the second map is 2; the zombie level screen reached later
		// names it Desert.
		Run("click NextBtn");
		Assert.Equal(2, GameData.curMap);
		Assert.Equal(GameState.QEQUIPPED, GameData.gameState);
		Assert.True(Visible("EquipPanel"));
		Assert.False(Visible("MapPanel"));

		Run("click Home", "click Mode1", "click Next", "click NextBtn");
		Assert.Equal(GameState.QZOMBIELEVEL, GameData.gameState);
		Assert.True(Visible("LevelPanel"));
		Assert.Equal("Desert", Text("LevelMapName"));
	}

	[Fact]
	public void ZombieLevelsPageThroughUnlockedLevelsWithStarsAndKillTask() {
		// With levels up to 10 unlocked, the level screen opens on the page starting at 9, level
		// 10 as curlevel and 11 as unlocklevel. The kill task is twice the level plus one: 21 for
		// level 10, 9 for level 4.
		GameData.saveMapLevel(0, 10);
		GameData.saveMapRank(1, 2, 3);
		GameData.saveMapRank(1, 3, 2);
		Run("click Mode1", "click Next", "click NextBtn");
		Assert.Equal("9", Text("LevelNum1"));
		Assert.Equal("star1", Sprite("Level1"));
		Assert.Equal("curlevel", Sprite("Level2"));
		Assert.Equal("unlocklevel", Sprite("Level3"));
		Assert.Equal("Kill 21 zombies", Text("Task"));

		// Clicking level 11 does not select it, and NextBtn leaves the page at 9, so level 10
		// stays current.
		Run("click Level3", "click NextBtn");
		Assert.Equal("curlevel", Sprite("Level2"));
		Assert.Equal("9", Text("LevelNum1"));
		Assert.Equal("Kill 21 zombies", Text("Task"));

		// The first page shows the saved ranks: level 2 three stars, level 3 two, and level 1,
		// with no rank saved, star1.
		Run("click PreBtn");
		Assert.Equal("1", Text("LevelNum1"));
		Assert.Equal("star3", Sprite("Level2"));
		Assert.Equal("star2", Sprite("Level3"));
		Assert.Equal("star1", Sprite("Level1"));

		// Level 4 is chosen on the first page, PreBtn there keeps that page, and NextPageBtn
		// carries level 4 on to the equipment screen.
		Run("click Level4", "click PreBtn");
		Assert.Equal("1", Text("LevelNum1"));
		Assert.Equal("curlevel", Sprite("Level4"));
		Assert.Equal("Kill 9 zombies", Text("Task"));

		Run("click NextPageBtn");
		Assert.Equal(4, QZombieLevel.curSelectLevel);
		Assert.Equal(GameState.QEQUIPPED, GameData.gameState);
	}

	[Fact]
	public void EquipmentShowsTheGearSlotsOpenTheShopCvOpensDefenceAndPlayStarts() {
		ToEquipment();
		// With nothing bought, the armour, gloves and radar slots are empty and show their add
		// buttons, while the consumables and the default ak47 and m1911a1 are already drawn.
		Assert.False(Visible("ArmorSprite") || Visible("GlovesSprite") || Visible("RadarSprite"));
		Assert.True(Visible("Left1Add") && Visible("Right3Add"));
		Assert.Equal("Medical1", Sprite("MedicalSprite"));
		Assert.Equal("Grenade1", Sprite("GrenadeSprite"));
		Assert.Equal("Decoy1", Sprite("DecoySprite"));
		Assert.Equal("ak47_normal", Sprite("MainGunSprite"));
		Assert.Equal("m1911a1_normal", Sprite("SubGunSprite"));
		Assert.Equal("Defense: 0", Text("DefensePower"));

		// Left1 opens the prop shop at Light Armor and Right4 the weapon shop at the sub gun; Back
		// returns to equipment each time.
		Run("click Left1");
		Assert.Equal(GameState.QPROP, GameData.gameState);
		Assert.True(Visible("PropTab") && !Visible("EquipPanel"));
		Assert.Equal("Light Armor", Text("PropName"));
		Run("click Back", "click Right4");
		Assert.Equal(GameState.QWEAPONS, GameData.gameState);
		Assert.True(Visible("WeaponTab"));
		Assert.Equal("m1911a1_normal", Sprite("MainGun"));
		Run("click Back");
		Assert.True(Visible("EquipPanel") && !Visible("WesPanel"));

		// CVBtn opens the defence panel and CloseBtn returns to equipment.
		Run("click CVBtn");
		Assert.Equal(GameState.QUPGRADEDEFENSE, GameData.gameState);
		Assert.True(Visible("DefensePanel"));
		Assert.Equal("0", Text("Defense"));
		Run("click CloseBtn");
		Assert.Equal(GameState.QEQUIPPED, GameData.gameState);
		Assert.False(Visible("DefensePanel"));

		Run("click Play", "wait 1");
		Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
		Assert.True(Visible("PlayPanel"));
		Assert.False(Visible("EquipPanel") || Visible("Header"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Gangsters"));
	}

	[Fact]
	public void WeaponShopBrowsesBuysEquipsBuysClipsAndOpensTheUpgrade() {
		// The weapon screen opens on the equipped ak47 with Upgrade shown and Buy hidden.
		Run("click Weapon");
		Assert.Equal(GameState.QWEAPONS, GameData.gameState);
		Assert.True(Visible("WeaponTab") && !Visible("WeaponList") && !Visible("ModePanel"));
		Assert.Equal("ak47_normal", Sprite("MainGun"));
		Assert.True(Visible("GunEquipped") && Visible("UpgradeBtn") && !Visible("BuyBtn"));

		Run("click WPBtn");
		Assert.True(Visible("WeaponList"));
		// item6 picks a category: the list closes and its first gun, the awp at 2000, is shown not
		// yet bought.
		Run("click item6");
		Assert.False(Visible("WeaponList"));
		Assert.Equal("awp_normal", Sprite("gun1"));
		Assert.Equal("awp_normal", Sprite("MainGun"));
		Assert.Equal("2000", Text("GunPriceLabel"));
		Assert.True(Visible("BuyBtn") && !Visible("EBtn"));

		// NextBtn turns the category page and gun2 picks the trg42, gun index 7.
		Run("click NextBtn", "click gun2");
		Assert.Equal("awp2_normal", Sprite("gun1"));
		Assert.Equal("trg42_normal", Sprite("MainGun"));
		Assert.Equal("TRG42", Text("GunName"));

		// Buying it takes 3500, 5000 → 1500; equipping it fills the sub slot and leaves the main
		// gun at 0.
		Run("click BuyBtn");
		Assert.True(GameData.gunBActivate[7]);
		Assert.Equal("1500", Text("Coins"));
		Assert.True(Visible("EBtn") && !Visible("BuyBtn"));
		Run("click EBtn");
		Assert.Equal(7, GameData.curSelectedSubGun);
		Assert.Equal(0, GameData.curSelectedMainGun);
		Assert.True(Visible("GunEquipped") && !Visible("EBtn"));

		Run("click WPBtn", "click item4");
		Assert.Equal("m4a1_normal", Sprite("MainGun"));
		// The m4a1 costs 1000, 1500 → 500, and equips to the main slot as gun 1.
		Run("click BuyBtn", "click EBtn");
		Assert.Equal(1, GameData.curSelectedMainGun);
		Assert.Equal(7, GameData.curSelectedSubGun);
		Assert.Equal(500, GameData.coinCount);

		// Five more clips cost 100, 500 → 400.
		Run("click BulletBtn");
		Assert.Equal(10, GameData.gunsBulletsClip[1]);
		Assert.Equal("10", Text("Clips"));
		Assert.Equal(400, GameData.coinCount);

		Run("click UpgradeBtn");
		Assert.Equal(GameState.QUPGRADE, GameData.gameState);
		Assert.True(Visible("UpgradePanel"));
		// The upgrade price, 200, is a fifth of the m4a1's 1000.
		Assert.Equal("200", Text("UpgradeCoins"));
	}

	[Fact]
	public void AGunUpgradesToLevelFiveForAFifthOfItsPriceThenSaysMaxLevel() {
		Run("click Weapon", "click UpgradeBtn");
		// The ak47 upgrade costs 80, and its attack of 40 fills half the slider.
		Assert.Equal("80", Text("UpgradeCoins"));
		Assert.Equal("40", Text("UpgradeAttack"));
		Assert.Equal(0.5f, Widget<UISlider>("UpgradeSlider").sliderValue);
		Assert.False(Visible("UpgradeStar1"));

		// Five upgrades cost 5 × 80 = 400, 5000 → 4600, and double the attack: 40 × (1 + 5 × 0.2)
		// = 80, which fills the slider.
		Run("click Upgrade", "click Upgrade", "click Upgrade", "click Upgrade", "click Upgrade");
		Assert.Equal(5, GameData.LV[0]);
		Assert.Equal(4600, GameData.coinCount);
		Assert.Equal(80f, GameData.gunsAttackPower[0]);
		Assert.Equal("80", Text("UpgradeAttack"));
		Assert.Equal(1f, Widget<UISlider>("UpgradeSlider").sliderValue);
		Assert.True(Visible("UpgradeStar5"));
		Assert.Equal("4600", Text("Coins"));

		// A sixth upgrade is refused with Max LV. and takes no coins.
		Run("click Upgrade", "show");
		Assert.Equal(5, GameData.LV[0]);
		Assert.Equal(4600, GameData.coinCount);
		Assert.Equal("Max LV.", Text("Message"));

		Run("click CloseBtn");
		Assert.Equal(GameState.QWEAPONS, GameData.gameState);
		Assert.False(Visible("UpgradePanel"));
		Assert.True(Visible("MainStar5"));
	}

	[Fact]
	public void PropsShopBuysTheRadarAndBuysAndEquipsArmor() {
		Run("click Weapon", "click PropBtn");
		Assert.Equal(GameState.QPROP, GameData.gameState);
		Assert.True(Visible("PropList") && !Visible("WeaponTab"));

		// item5 shows the radar at 2000 with none held; buying it takes 5000 to 3000 and marks it
		// equipped at once.
		Run("click item5");
		Assert.False(Visible("PropList"));
		Assert.Equal("radar", Sprite("MainProp"));
		Assert.Equal("2000", Text("PropPriceLabel"));
		Assert.Equal("0", Text("PropCount"));
		Run("click BuyBtn");
		Assert.True(GameData.bRadar);
		Assert.Equal("3000", Text("Coins"));
		Assert.Equal("1", Text("PropCount"));
		Assert.True(Visible("PropEquipped") && !Visible("BuyBtn"));

		Run("click PropBtn", "click item2");
		Assert.Equal("Armor1", Sprite("Prop1"));
		Assert.Equal("Light Armor", Text("PropName"));
		Assert.Equal("800", Text("PropPriceLabel"));
		Assert.False(Visible("EBtn"));
		// NextBtn and Prop2 pick the third armour, Heavy Armor, which costs 2500: 3000 → 500. It
		// is held but not equipped until EBtn sets the armour selection to 2.
		Run("click NextBtn", "click Prop2");
		Assert.Equal("Armor2", Sprite("Prop1"));
		Assert.Equal("Armor3", Sprite("MainProp"));
		Assert.Equal("Heavy Armor", Text("PropName"));

		Run("click BuyBtn");
		Assert.Equal(1, GameData.ArmorCP[0, 2]);
		Assert.Equal(500, GameData.coinCount);
		Assert.Equal("1", Text("PropCount"));
		Assert.True(Visible("EBtn") && !Visible("PropEquipped"));
		Run("click EBtn");
		Assert.Equal(2, GameData.curSelectedProps[(int)PropsClassify.Armor]);
		Assert.True(Visible("PropEquipped") && !Visible("EBtn"));

		// The equipment screen now draws the bought armour and radar in their slots and hides
		// their add buttons.
		Run("click Equip");
		Assert.Equal("Armor3", Sprite("ArmorSprite"));
		Assert.Equal("radar", Sprite("RadarSprite"));
		Assert.False(Visible("Left1Add") || Visible("Right3Add"));
	}

	[Fact]
	public void SuitesTabBrowsesTheSuites() {
		Run("click Weapon", "click SuiteBtn");
		Assert.Equal(GameState.QSUITE, GameData.gameState);
		Assert.True(Visible("SuiteTab") && !Visible("WeaponTab") && !Visible("PropTab"));
		Assert.Equal("Grenade1", Sprite("SuiteItem1"));
		Assert.Equal("X5", Text("SuiteCount1"));

		// Five NextBtn clicks in all, with suite picks between them, come back to the first view's
		// Grenade1 X5; each suite button changes the items shown.
		Run("click NextBtn", "click NextBtn", "click NextBtn");
		Assert.Equal("Grenade1", Sprite("SuiteItem1"));
		Assert.Equal("X10", Text("SuiteCount1"));
		Run("click suite2");
		Assert.Equal("Grenade2", Sprite("SuiteItem1"));
		Assert.Equal("Armor2", Sprite("SuiteItem2"));
		Run("click NextBtn", "click NextBtn");
		Assert.Equal("Grenade1", Sprite("SuiteItem1"));
		Assert.Equal("X5", Text("SuiteCount1"));
		Run("click suite1");
		Assert.Equal("Grenade3", Sprite("SuiteItem1"));
		Assert.Equal("X10", Text("SuiteCount1"));
		Run("click NextBtn");
		Assert.Equal("X5", Text("SuiteCount1"));
	}

	[Fact]
	public void DefenceRisesByTheTypedCoinsAndANonNumberGivesTheMessage() {
		ToEquipment();
		// 300 typed coins raise defence by 300 and take 5000 to 4700.
		Run("click CVBtn", "type CoinsInput 300", "click Upgrade");
		Assert.Equal(300, GameData.defensePower);
		Assert.Equal(4700, GameData.coinCount);
		Assert.Equal("300", Text("Defense"));
		Assert.Equal("4700", Text("Coins"));

		// Text that is not a number changes nothing and shows inputCoins.
		Run("type CoinsInput abc", "click Upgrade", "show");
		Assert.Equal(300, GameData.defensePower);
		Assert.Equal(4700, GameData.coinCount);
		Assert.Equal(GameData.inputCoins, Text("Message"));

		Run("click CloseBtn");
		// The equipment screen shows the new defence once the panel closes.
		Assert.Equal("Defense: 300", Text("DefensePower"));
	}

	[Fact]
	public void HeaderButtonsNavigateBackPopsAndAndroidButtonsReachTheStandIn() {
		// Header buttons open Map, Equip, Weapon and Luck in turn; the four Back clicks return
		// through them in reverse, ending on the mode screen.
		Run("click Map");
		Assert.True(Visible("MapPanel") && !Visible("ModePanel"));
		Run("click Equip");
		Assert.True(Visible("EquipPanel") && !Visible("MapPanel"));
		Run("click Weapon");
		Assert.True(Visible("WesPanel") && !Visible("EquipPanel"));
		Run("click Luck");
		Assert.True(Visible("LuckPanel") && !Visible("WesPanel"));
		Assert.Equal(GameState.QLUCK, GameData.gameState);

		Run("click Back");
		Assert.Equal(GameState.QWEAPONS, GameData.gameState);
		Assert.True(Visible("WesPanel") && !Visible("LuckPanel"));
		Run("click Back");
		Assert.Equal(GameState.QEQUIPPED, GameData.gameState);
		Assert.True(Visible("EquipPanel") && !Visible("WesPanel"));
		Run("click Back");
		Assert.Equal(GameState.QMAP, GameData.gameState);
		Assert.True(Visible("MapPanel") && !Visible("EquipPanel"));
		Run("click Back");
		Assert.Equal(GameState.QMODE, GameData.gameState);
		Assert.True(Visible("ModePanel") && !Visible("MapPanel"));

		// Home and ChangeMode go straight to the mode screen.
		Run("click Equip", "click Home");
		Assert.True(Visible("ModePanel") && !Visible("EquipPanel"));
		Run("click Map", "click ChangeMode");
		Assert.Equal(GameState.QMODE, GameData.gameState);
		Assert.True(Visible("ModePanel") && !Visible("MapPanel"));

		// Run returns the host's output, so the More, Exit, Shop and coin buttons are checked by
		// the android calls it logs.
		Assert.Contains("[android] ShowMoreGame", Run("click More"));
		string exit = Run("click Exit");
		Assert.Contains("[android] OpenExitDialog", exit);
		Assert.Contains("[android] showAllAds", exit);
		Assert.Contains("[android] showTapjoy", Run("click Shop"));
		Assert.Contains("[android] showTapjoy", Run("click CoinsAdd"));

		Run("click Setting");
		Assert.Equal(GameState.QSETTING, GameData.gameState);
		Assert.True(Visible("SettingPanel"));
	}

	[Fact]
	public void SettingsSwitchSoundSaveSensitivityAndCloseRestoresTheScreen() {
		// Setting is opened from the map screen so that CloseBtn can be seen to return to QMAP.
		Run("click Map", "click Setting");
		Assert.True(Visible("SettingPanel") && Visible("MusicOnBtn") && !Visible("MusicOffBtn"));
		Run("click MusicOnBtn");
		Assert.False(GameData.isSound);
		Assert.True(Visible("MusicOffBtn") && !Visible("MusicOnBtn"));
		Run("click MusicOffBtn");
		Assert.True(GameData.isSound);
		Assert.True(Visible("MusicOnBtn") && !Visible("MusicOffBtn"));

		// Sensitivity is saved: after Restart both GameData and the settings slider read 0.8.
		Run("slide Sensitivity 0.8");
		Assert.Equal(0.8f, GameData.sensitivityValue, 3);
		Run("click CloseBtn");
		Assert.Equal(GameState.QMAP, GameData.gameState);
		Assert.True(Visible("MapPanel") && !Visible("SettingPanel"));
		Run("click Map2");
		Assert.Equal("map2", Sprite("Map1"));

		Restart();
		Assert.Equal(0.8f, GameData.sensitivityValue, 3);
		Run("click Setting");
		Assert.Equal(0.8f, Widget<UISlider>("Sensitivity").sliderValue, 3);
	}

	/// <summary>Nothing in src/ broadcasts "ShowQShop" except Back to a QSHOP page, which only the Shop screen pushes; only Luck is reachable.</summary>
	[Fact]
	public void LuckScreenOpensAndBackLeavesIt() {
		Run("click Luck");
		Assert.Equal(GameState.QLUCK, GameData.gameState);
		Assert.True(Visible("LuckPanel") && !Visible("ModePanel"));
		Assert.Equal("Lucky draw", Text("LuckTitle"));
		Run("click Back");
		Assert.Equal(GameState.QMODE, GameData.gameState);
		Assert.True(Visible("ModePanel") && !Visible("LuckPanel"));
	}

	[Fact]
	public void TheUiRootAndGuiTexturesScaleToTheScreen() {
		try {
			// A 1280 × 960 screen gives the UI root a manual height of 600; Arms sits at half the
			// width with a 409.6 square inset, and Sight covers the whole screen.
			UnityEngine.Screen.width = 1280;
			UnityEngine.Screen.height = 960;
			host.Start();
			Assert.Equal(600, GameObject.Find("UIRoot").GetComponent<UIRoot>().manualHeight);
			Rect arms = GameObject.Find("Arms").GetComponent<GUITexture>().pixelInset;
			Assert.Equal(new[] { 640f, 0f, 409.6f, 409.6f }, new[] { arms.x, arms.y, arms.width, arms.height }.Select(f => (float)System.Math.Round(f, 1)));
			Rect sight = GameObject.Find("Sight").GetComponent<GUITexture>().pixelInset;
			Assert.Equal(new[] { 0f, 0f, 1280f, 960f }, new[] { sight.x, sight.y, sight.width, sight.height });

			// At 1280 × 720 the manual height becomes 480.
			UnityEngine.Screen.height = 720;
			host.Start();
			Assert.Equal(480, GameObject.Find("UIRoot").GetComponent<UIRoot>().manualHeight);
		} finally {
			// The screen is set back to 800 × 480 even when an assert fails, so later tests run at
			// that size.
			UnityEngine.Screen.width = 800;
			UnityEngine.Screen.height = 480;
		}
	}

	[Fact]
	public void SavedProgressSurvivesARestart() {
		// Sniper mode 3000, map 2 1000 and defence 300 take 5000 down to 700; Restart then shows
		// each of them kept.
		Run("click Mode4", "click Map", "click Map2", "click UnlockBtn", "click Equip", "click CVBtn", "type CoinsInput 300", "click Upgrade");
		Assert.Equal(700, GameData.coinCount);

		Restart();
		Assert.Equal("700", Text("Coins"));
		Assert.False(Visible("SniperLock"));
		Assert.Equal(300, GameData.defensePower);
		Run("click Mode4");
		Assert.Equal("SNIPER MODE", Text("ModeLabel"));
		Assert.Equal("700", Text("Coins"));
		Run("click Map", "click Map2");
		Assert.False(Visible("MapLock"));
	}

	// ---- the rules -----------------------------------------------------------------------------

	[Fact]
	public void APurchaseRefusedForWantOfCoinsChangesNothing() {
		// With 50 coins, every purchase below is refused, and the 50 coins stay, in memory and
		// after Restart.
		GameData.saveCoinCount(50);
		Run("click Map", "click Map2", "click UnlockBtn");
		Assert.False(GameData.mapBActivate[1]);
		Assert.True(Visible("UnlockBtn"));

		// Clips, the upgrade and the next gun are all refused: 5 clips stay and the level stays 0.
		Run("click Weapon", "click BulletBtn", "click UpgradeBtn", "click Upgrade");
		Assert.Equal(5, GameData.gunsBulletsClip[0]);
		Assert.Equal(0, GameData.LV[0]);
		Assert.False(Visible("UpgradeStar1"));
		Run("click CloseBtn", "click NextBtn", "click BuyBtn");
		Assert.False(GameData.gunBActivate[1]);
		Assert.True(Visible("BuyBtn"));

		// The radar and light armour purchases are refused too.
		Run("click PropBtn", "click item5", "click BuyBtn");
		Assert.False(GameData.bRadar);
		Run("click PropBtn", "click item2", "click BuyBtn");
		Assert.Equal(0, GameData.ArmorCP[0, 0]);

		// The defence upgrade leaves defence at 0 and shows NoCoins.
		Run("click Equip", "click CVBtn", "type CoinsInput 300", "click Upgrade", "show");
		Assert.Equal(0, GameData.defensePower);
		Assert.Equal("0", Text("Defense"));
		Assert.Equal(NoCoins, Text("Message"));


		Assert.Equal(50, GameData.coinCount);
		Assert.Equal("50", Text("Coins"));
		Restart();
		Assert.Equal(50, GameData.coinCount);
	}

	[Fact]
	public void TheBackStackDoesNotPushAScreenTwice() {
		// Map, Equip, then Map again: the first Back stays on the map, the second reaches the mode
		// screen, and a third there changes nothing.
		Run("click Map", "click Equip", "click Map");
		Assert.True(Visible("MapPanel") && !Visible("EquipPanel"));
		Run("click Back");
		Assert.Equal(GameState.QMAP, GameData.gameState);
		Assert.True(Visible("MapPanel") && !Visible("EquipPanel"));
		Run("click Back");
		Assert.Equal(GameState.QMODE, GameData.gameState);
		Assert.True(Visible("ModePanel") && !Visible("MapPanel"));
		Run("click Back");
		Assert.Equal(GameState.QMODE, GameData.gameState);
		Assert.True(Visible("ModePanel"));
	}

	[Fact]
	public void ALockedMapIsNotChosen() {
		// Map3 is locked, so NextBtn keeps map 1 and the level screen names Downtown.
		Run("click Mode1", "click Next", "click Map3");
		Assert.True(Visible("MapLock"));
		Run("click NextBtn");
		Assert.Equal(1, GameData.curMap);
		Assert.Equal("Downtown", Text("LevelMapName"));
	}

	[Fact]
	public void TheRadarShownInTheAllCategoryIsTheOneBought() {
		// item0 lists every prop; eleven NextBtn clicks reach the radar, which buys for 2000 like
		// the one in its own category.
		Run("click Weapon", "click PropBtn", "click item0");
		Run(Enumerable.Repeat("click NextBtn", 11).ToArray());
		Assert.Equal("radar", Sprite("MainProp"));
		Run("click BuyBtn");
		Assert.True(GameData.bRadar);
		Assert.Equal(3000, GameData.coinCount);
	}

	[Fact]
	public void AShopOpenedFromAnEquipmentSlotStartsAtTheSlotsFirstItem() {
		// After browsing elsewhere, Right3 still opens at the radar, and after eighteen NextBtn
		// clicks in the gun list Right4 opens at the first sub gun's sprite.
		Run("click Weapon", "click PropBtn", "click item0", "click NextBtn", "click NextBtn", "click Equip", "click Right3");
		Assert.Equal("radar", Sprite("MainProp"));
		Run("click WPBtn", "click item0");
		Run(Enumerable.Repeat("click NextBtn", 18).ToArray());
		Run("click Equip", "click Right4");
		Assert.Equal(GameData.wpSpriteNames[QWES.subGunIndex[0]], Sprite("gun1"));
	}
}
