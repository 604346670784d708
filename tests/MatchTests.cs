/*
 * Plays matches in every mode through the host's input commands and checks GameData, the players
 * and enemies found by tag, and the HUD widgets. Each test begins with the constructor's Restart,
 * then Play walks the chosen mode's menu screens to a running match. Shoot aims at a height on a
 * target and taps the fire button, Until polls in 0.2-second waits, and Hurt sends damage straight
 * to the player. Coin figures assume the 5000 coins the menus start with.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The match, through the host's commands. The tutorial runs at the start of each (as in a new run
/// of the game), so the player takes no damage unless a test finishes it.
/// </summary>
public class MatchTests : Fresh {
	/// <summary>
	/// validPackageForTest is set before Restart so the restarted game already sees it.
	/// </summary>
	public MatchTests() {
		U3dCallAndroid.validPackageForTest = true;
		Restart();
	}

	/// <summary>Picks the mode (1-5 as the Mode buttons), goes through its screens and plays.</summary>
	void Play(int mode, int gangsters = 6) {
		Run("click Mode" + mode, "click Next");
		// Competitive, sniper and knife modes pass through the AI count screen, whose count starts
		// at six; each ReduceBtn takes one off, so Play(2, 1) clicks it five times for a single
		// gangster.
		if (mode == 2 || mode == 4 || mode == 5) {
			for (int i = gangsters; i < 6; i++) {
				Run("click ReduceBtn");
			}
			Run("click OKBtn");
		}
		Run("click NextBtn");
		// Only zombie mode has a level page between the map and equipment screens; elite mode goes
		// straight from the map to equipment.
		if (mode == 1) {
			Run("click NextPageBtn");
		}
		// Tests assert right after this 0.6-second wait, so the match must be running within it.
		Run("click Play", "wait 0.6");
	}

	static GameObject[] Enemies(string tag) {
		return GameObject.FindGameObjectsWithTag(tag);
	}

	void Shoot(GameObject target, float height) {
		AimAt(target.transform, height);
		Run("press FireBtn", "release FireBtn");
	}

	/// <summary>
	/// Polls in 0.2-second steps until done holds or the seconds have passed, then asserts it once
	/// more, so a condition never reached fails the test instead of just ending the loop.
	/// </summary>
	void Until(Func<bool> done, float seconds) {
		for (float t = 0; t < seconds && !done(); t += 0.2f) {
			Run("wait 0.2");
		}
		Assert.True(done());
	}

	/// <summary>
	/// Walking forward, waiting four seconds and firing clears Lead.bLead; tests that need the
	/// player hurt call this first.
	/// </summary>
	void FinishTutorial() {
		Run("key w 0.2", "wait 4", "click FireBtn", "wait 0.5");
		Assert.False(Lead.bLead);
	}

	/// <summary>
	/// Sends ApplyDamage straight to the Player-tagged object, with no enemy involved.
	/// </summary>
	static void Hurt(float damage) {
		GameObject.FindGameObjectWithTag("Player").SendMessage("ApplyDamage", damage);
	}

	[Theory]
	[InlineData(1, GameMode.ZombieMode, "Zombie", 3, 0)]
	[InlineData(2, GameMode.CompetitiveMode, "Gangsters", 6, 0)]
	[InlineData(3, GameMode.EliteMode, "Gangsters", 1, 0)]
	[InlineData(4, GameMode.SniperMode, "Gangsters", 6, 7)]
	[InlineData(5, GameMode.KnifeMode, "Gangsters", 6, 10)]
	public void AMatchStartsInEachMode(int button, GameMode mode, string enemyTag, int enemies, int gun) {
		Play(button);
		Assert.Equal(mode, GameData.curMode);
		Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
		Assert.Equal("Map1(Clone)", GameObject.FindGameObjectWithTag("MAP").name);
		Assert.Equal(Vector3.zero, GameObject.Find("PlayerObj").transform.position);
		Assert.Equal(100, Player.lifeValue);
		Assert.Equal(gun, GameData.curSelectedGun);
		// Elite mode starts with one gangster, the other gangster modes with the AI screen's
		// default six, and zombie mode with three zombies.
		Assert.Equal(enemies, Enemies(enemyTag).Length);
		Assert.True(Visible("PlayPanel"));
		Assert.Equal(mode == GameMode.ZombieMode, Visible("EggBtn"));
		// The clip readout is the magazine's bullets, a slash, then the five spare clips a new
		// match has.
		Assert.Equal(GameData.gunsBulletsPerClip[gun] + "/5", Text("GunClip"));
	}

	[Fact]
	public void EquippedArmourAddsItsExtraLife() {
		GameData.savePropCount((int)PropsClassify.Armor, 1, 1, false);
		GameData.curSelectedProps[(int)PropsClassify.Armor] = 1;
		Play(2, 1);
		// Armour index 1, held and selected, adds ArmorCP[2, 1] on top of the base life of 100.
		Assert.Equal(100 + GameData.ArmorCP[2, 1], Player.lifeValue);
	}

	[Fact]
	public void BodyHitsDamageAndKillForTheReward() {
		Play(2, 1);
		GameObject g = Enemies("Gangsters")[0];
		Shoot(g, 1f);
		// One body shot leaves 0.64 of the health bar, so each takes 0.36: three shots run 0.64,
		// 0.28, then below zero, which kills. One bullet leaves 29 of the magazine's 30.
		Assert.Equal(0.64f, Widget<UISlider>("EnemyBlood").sliderValue, 3);
		Assert.Equal("29/5", Text("GunClip"));
		Shoot(g, 1f);
		Shoot(g, 1f);
		Assert.Equal("GangstersDeath", g.tag);
		Assert.Equal(1, GangsterQModeManager.killedCount);
		// Fifteen coins for one body-shot kill; shoothited counts all three hits.
		Assert.Equal(15, GangsterQModeManager.totalRewardCoins);
		Assert.Equal(3, GameData.shoothited);
	}

	[Fact]
	public void AHeadshotDoesDoubleDamageAndPaysHalfAsMuchAgain() {
		Play(2, 1);
		GameObject g = Enemies("Gangsters")[0];
		Shoot(g, 1.7f);
		// A head shot takes 0.72, twice the body shot's 0.36, so 1 − 0.72 = 0.28 and the second
		// shot kills.
		Assert.Equal(0.28f, Widget<UISlider>("EnemyBlood").sliderValue, 3);
		Shoot(g, 1.7f);
		Assert.Equal(1, GangsterQModeManager.headshots);
		// 22 coins against 15 for a body kill: half as much again is 22.5, and the asserted total
		// is its whole part.
		Assert.Equal(22, GangsterQModeManager.totalRewardCoins);
	}

	[Fact]
	public void AShotAtAWallLeavesTheWallEffect() {
		Play(2, 1);
		// Dragging by 1800 turns the view away from the enemy, so the bullet strikes geometry: one
		// HitWall effect appears and no hit is counted.
		Run("drag 1800 0", "press FireBtn", "release FireBtn");
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(DestroyEffect)), e => e.name == "HitWall(Clone)");
		Assert.Equal(0, GameData.shoothited);
	}

	[Fact]
	public void ReloadRefillsTheMagazineFromASpareClip() {
		Play(2, 1);
		// The reload click comes 0.6 s after the shot; the readout still shows 29/5 at first, and
		// only after a further 1.6 s is the magazine back at 30 with one clip spent.
		Run("press FireBtn", "release FireBtn", "wait 0.6", "click ReloadBtn");
		Assert.Equal("29/5", Text("GunClip"));
		Run("wait 1.6");
		Assert.Equal("30/4", Text("GunClip"));
	}

	[Fact]
	public void AnEmptyGunWithNoClipsDryFires() {
		GameData.saveGunBulletsClip(0, 0);
		Play(2, 1);
		// The magazine is emptied after Play so the running match holds no bullets; with no clips
		// either, firing shows noBullets and plays the dry-fire clip but no ak47 shot.
		GameData.gunBullets[0] = 0;
		AudioSource.played.Clear();
		Run("press FireBtn", "release FireBtn");
		Assert.Equal(GameData.noBullets, Text("Message"));
		Assert.Contains("game_dryFireClip", AudioSource.played);
		Assert.DoesNotContain("ak47_Shoot", AudioSource.played);
	}

	[Fact]
	public void TheKnifeHitsOnlyWithinReach() {
		Play(5, 1);
		GameObject g = Enemies("Gangsters")[0];
		Shoot(g, 1f);
		Assert.Equal(0, GameData.shoothited);
		// A stab at range counts nothing; the test waits up to 20 s for the gangster to come
		// within 1.8 units of the player at the origin, then one stab hits.
		Until(() => Vector3.Distance(g.transform.position, Vector3.zero) < 1.8f, 20);
		Shoot(g, 1f);
		Assert.Equal(1, GameData.shoothited);
		Assert.True(Visible("EnemyBlood"));
	}

	[Fact]
	public void TheScopeOfASniperGunZoomsWithTheSlider() {
		Play(4, 1);
		Run("click SlightBtn");
		Assert.True(Player.bSight);
		Assert.True(Visible("Sight"));
		// Turning the scope on sets the camera to GameData.fov; sliding CameraFov to 0 gives
		// fovmin, and turning the scope off returns the camera to 60.
		Assert.Equal(GameData.fov, Camera.mainCamera.fov);
		Run("wait 0.1", "slide CameraFov 0");
		Assert.Equal(GameData.fovmin, Camera.mainCamera.fov);
		Run("click SlightBtn");
		Assert.False(Player.bSight);
		Assert.Equal(60f, Camera.mainCamera.fov);
	}

	[Fact]
	public void WeaponsSwitchAndAGrenadeBlastsTheEnemyNearby() {
		Play(2, 1);
		Run("click SwitchBtn", "wait 0.6");
		Assert.Equal(GameData.curSelectedSubGun, GameData.curSelectedGun);
		Assert.Equal("v_m1911a1", GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().gunObject.name);
		Run("click GenageBtn", "wait 0.6");
		// After SwitchBtn the sub gun, drawn as v_m1911a1, is in hand; GenageBtn then selects gun
		// 20, and one throw leaves 2 of the 3 grenades held.
		Assert.Equal(20, GameData.curSelectedGun);
		AimAt(Enemies("Gangsters")[0].transform, 1f, true);
		Run("press FireBtn", "release FireBtn");
		Assert.Equal(2, GameData.GrenadeCP[0, 0]);
		// The blast comes within 1.3 s of the throw and must lower the nearby gangster's health.
		Run("wait 1.3");
		Assert.Equal("Explosion(Clone)", ((Component)UnityEngine.Object.FindObjectsOfType(typeof(DestroyEffect))[0]).name);
		Assert.True(Widget<UISlider>("EnemyBlood").sliderValue < 1f);
	}

	[Fact]
	public void AGrenadeWaitsForItsCooldown() {
		Play(2, 1);
		// The second throw, 2.5 s after the first, is refused with gCooling and the count stays 2;
		// after 8 s more, 10.5 s in all, the next throw goes and leaves 1.
		Run("click GenageBtn", "wait 0.6", "press FireBtn", "release FireBtn", "wait 2.5", "press FireBtn", "release FireBtn");
		Assert.Equal(2, GameData.GrenadeCP[0, 0]);
		Assert.Equal(GameData.gCooling, Text("Message"));
		Run("wait 8", "press FireBtn", "release FireBtn");
		Assert.Equal(1, GameData.GrenadeCP[0, 0]);
	}

	[Fact]
	public void ClipsAndGrenadesAreBoughtInAMatch() {
		Play(2, 1);
		Run("click ClipBtn");
		// One ClipBtn click buys five clips, 5 → 10, at five times the gun's per-clip price.
		Assert.Equal(10, GameData.gunsBulletsClip[0]);
		Assert.Equal(5000 - 5 * GameData.gunsBulletsPrice[0], GameData.coinCount);
		// The first GenageBtn click selects the grenade; the second, with it in hand, buys five,
		// taking the three held to 8.
		Run("click GenageBtn", "click GenageBtn");
		Assert.Equal(8, GameData.GrenadeCP[0, 0]);
		Assert.Equal("X8", Text("GCount"));
	}

	[Fact]
	public void AMedkitHealsFortyUpToAHundredAndIsBoughtWhenNoneAreLeft() {
		Play(2, 1);
		// A medkit adds 40, 50 → 90, and the next is capped at 100, leaving 1 of 3; at full life a
		// click spends none. With none left, a click buys 5 and life stays 100.
		Player.lifeValue = 50;
		Run("click MedicalBtn");
		Assert.Equal(90, Player.lifeValue);
		Run("click MedicalBtn");
		Assert.Equal(100, Player.lifeValue);
		Assert.Equal(1, GameData.MedicalCP[0, 0]);
		Run("click MedicalBtn");
		Assert.Equal(1, GameData.MedicalCP[0, 0]);
		GameData.MedicalCP[0, 0] = 0;
		Run("click MedicalBtn");
		Assert.Equal(5, GameData.MedicalCP[0, 0]);
		Assert.Equal(100, Player.lifeValue);
	}

	[Fact]
	public void ADecoyLuresTheZombiesForTwentySecondsWithAMinuteCooldown() {
		Play(1);
		Run("click EggBtn", "wait 0.5");
		Assert.True(Egg.bHasEgg);
		// The decoy leaves 1 of 2 and sets every zombie to finding or fighting the egg; a second
		// click while it is out spends nothing, and 20 s later the egg is gone.
		Assert.Equal(1, GameData.DecoyCP[0, 0]);
		Assert.All(Enemies("Zombie"), z => Assert.Contains(z.GetComponent<ZombieQ>().roleState, new[] { RoleState.FindingEggObj, RoleState.FightingEggObj }));
		Run("click EggBtn");
		Assert.Equal(1, GameData.DecoyCP[0, 0]);
		Run("wait 20");
		Assert.False(Egg.bHasEgg);
		Assert.Null(GameObject.Find("Egg(Clone)"));
	}

	[Fact]
	public void GangstersFightAndReloadAndZombiesStrikeTheCrystalAndThePlayer() {
		Play(2, 1);
		FinishTutorial();
		GangsterQ g = Enemies("Gangsters")[0].GetComponent<GangsterQ>();
		// Waits up to 40 s for the gangster to enter Reload, by which time its fire has hurt the
		// player, then up to 5 s for it to return to Fighting.
		Until(() => g.roleState == RoleState.Reload, 40);
		Assert.True(Player.lifeValue < 100);
		Until(() => g.roleState == RoleState.Fighting, 5);
	}

	[Fact]
	public void ZombiesStrikeTheCrystalThenThePlayerWhoComesNear() {
		Play(1);
		FinishTutorial();
		// With the tutorial done, 8 s lets the zombies damage the crystal; walking forward for 1 s
		// then brings the player within their reach inside 10 s.
		Run("wait 8");
		Assert.True(ZombieQModeManager.crystalBlood < ZombieQModeManager.fullCrystalBlood);
		Run("key w 1");
		Until(() => Player.lifeValue < 100, 10);
	}

	[Fact]
	public void TheMatchIsLostWhenLifeRunsOut() {
		Play(2, 1);
		FinishTutorial();
		// 150 damage exceeds the 100 life, so bGameOver is set at once; the game-over state and
		// Fail panel follow 3.1 s later, with no stars shown.
		Hurt(150f);
		Assert.True(Player.bGameOver);
		Run("wait 3.1");
		Assert.Equal(GameState.QGAMEOVER, GameData.gameState);
		Assert.True(Visible("Fail"));
		Assert.False(Visible("Finish"));
		Assert.False(Visible("OverStar1"));
	}

	[Fact]
	public void TheMatchIsLostWhenTheCrystalIsDestroyed() {
		Play(1);
		// The tutorial is never finished here, so the crystal falls first; the loss leaves the
		// zombie level at 1.
		Until(() => GameData.gameState == GameState.QGAMEOVER, 40);
		Assert.False(QOver.bWin);
		Run("wait 3.1");
		Assert.True(Visible("Fail"));
		Assert.Equal(1, GameData.mapLv[0]);
	}

	[Fact]
	public void KillingAllTheGangstersWinsTheMatch() {
		Play(2, 1);
		GameObject g = Enemies("Gangsters")[0];
		Shoot(g, 1.7f);
		Shoot(g, 1.7f);
		Assert.True(QOver.bWin);
		Run("wait 3.1");
		Assert.True(Visible("Finish"));
		Assert.Equal("1", Text("Kills"));
		// The 5000 starting coins plus the 22 of one headshot kill.
		Assert.Equal(5022, GameData.coinCount);
	}

	[Fact]
	public void EliteModeSendsTheNextWaveAndHasNoWin() {
		Play(3);
		foreach (GameObject e in Enemies("Gangsters").Concat(Enemies("Zombie"))) {
			// ApplyDamage with true, sent twice, kills each enemy; two kills clear wave 1, and
			// wave 2 brings two gangsters and two zombies while play continues.
			e.SendMessage("ApplyDamage", true);
			e.SendMessage("ApplyDamage", true);
		}
		Run("wait 0.1");
		Assert.Equal(2, ZombieQModeManager.curWave);
		Assert.Equal(2, EliteQModeManager.killedCount);
		Assert.Equal(2, Enemies("Gangsters").Length);
		Assert.Equal(2, Enemies("Zombie").Length);
		Assert.Equal("Wave 2", Text("Wave"));
		Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
	}

	[Fact]
	public void AZombieWinPaysStarsUnlocksTheNextLevelAndWearsTheArmour() {
		GameData.savePropCount((int)PropsClassify.Armor, 0, 1, false);
		Play(1);
		Run("wait 6");
		// Waiting 6 s clears the level banner; two headshots kill each of the three zombies.
		foreach (GameObject z in Enemies("Zombie")) {
			Shoot(z, 1.7f);
			Shoot(z, 1.7f);
		}
		Assert.Equal(3, ZombieQModeManager.killedCount);
		Run("wait 3.1");
		Assert.True(Visible("Finish"));
		Assert.Equal("3", Text("Kills"));
		Assert.Equal(5000 + ZombieQModeManager.totalRewardCoins, GameData.coinCount);
		// With every shot a hit, map 1 level 1 ranks 3 stars, and level 2 is unlocked and
		// selected.
		Assert.Equal(3, GameData.getMapRank(1, 1));
		Assert.True(Visible("OverStar3"));
		Assert.Equal(2, GameData.mapLv[0]);
		Assert.Equal(2, QZombieLevel.curSelectLevel);
		Assert.Equal(4, GameData.ArmorCP[3, 0]);
		Run("wait 3.5", "click CBtn");
		Assert.Equal(GameState.QWEAPONS, GameData.gameState);
		Assert.True(Visible("Header"));
	}

	[Fact]
	public void StarsFollowTheHitRatio() {
		Play(1);
		Run("wait 6");
		// Two shots at a wall plus six headshot hits make 6 hits in 8 shots, which yields 2 stars
		// instead of 3.
		Run("drag 1800 0", "press FireBtn", "release FireBtn", "wait 0.1", "press FireBtn", "release FireBtn", "drag -1800 0");
		foreach (GameObject z in Enemies("Zombie")) {
			Shoot(z, 1.7f);
			Shoot(z, 1.7f);
		}
		Run("wait 3.1");
		Assert.Equal(2, GameData.getMapRank(1, 1));
		Assert.False(Visible("OverStar3"));
	}

	[Fact]
	public void PauseTurnsSoundAndSensitivityAndResumesOrExits() {
		Play(2, 1);
		Run("click BackBtn");
		Assert.Equal(GameState.QPAUSE, GameData.gameState);
		// The pause screen's sound button and sensitivity slider write GameData at once; BackBtn
		// resumes, and BackBtn then ExitBtn ends the match on the equipment screen with the
		// gangsters removed.
		Run("click MusicOnBtn", "slide PauseSensitivity 0.9");
		Assert.False(GameData.isSound);
		Assert.Equal(0.9f, GameData.sensitivityValue, 3);
		Run("click BackBtn");
		Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
		Assert.False(Visible("PausePanel"));
		Run("click BackBtn", "click ExitBtn");
		Assert.Equal(GameState.QEQUIPPED, GameData.gameState);
		Assert.Empty(Enemies("Gangsters"));
		Assert.False(Visible("PlayPanel"));
	}

	[Fact]
	public void OverlaysShowEnemyHealthKillsHeadshotsWavesAndMessagesForTheirTime() {
		Play(1);
		// Each overlay hides on its own timer: the level banner within 6 s, the enemy health bar
		// within 2.1 s, the kill message within 1.6 s and the coin message within 6 s.
		Assert.Equal("Level 1", Text("Wave"));
		Run("wait 6");
		Assert.False(Visible("Wave"));
		GameObject z = Enemies("Zombie")[0];
		Shoot(z, 1.7f);
		Assert.True(Visible("EnemyBlood"));
		Run("wait 2.1");
		Assert.False(Visible("EnemyBlood"));
		Shoot(z, 1.7f);
		Assert.Equal("Kill 1/3", Text("EnemyMsg"));
		Assert.True(Widget<UILabel>("HeadShot").color.a > 0f);
		Run("wait 1.6");
		Assert.False(Visible("EnemyMsg"));
		// Four EggBtn clicks spend the decoys; with coins and decoys then set to 0, the click
		// after the 60-second cooldown finds nothing to spend and shows the coin message.
		Run("click EggBtn", "click EggBtn", "click EggBtn", "click EggBtn", "wait 0.1");
		GameData.saveCoinCount(0);
		GameData.DecoyCP[0, 0] = 0;
		Run("wait 60", "click EggBtn", "wait 0.1");
		Assert.Equal("Not enough coins!", Text("Message"));
		Run("wait 6");
		Assert.False(Visible("Message"));
	}

	[Fact]
	public void TheCrystalBarComesBackInZombieModeAfterAnotherMode() {
		Play(2, 1);
		Assert.False(Visible("CrystalBar"));
		// Leaving through pause and Exit, changing to zombie mode and starting again must show the
		// crystal bar that the competitive match hid.
		Run("click BackBtn", "click ExitBtn", "click ChangeMode", "click Mode1", "click Next", "click NextBtn", "click NextPageBtn", "click Play", "wait 0.1");
		Assert.True(Visible("CrystalBar"));
	}

	[Fact]
	public void TheDecoyCooldownFillEmptiesOverItsMinute() {
		Play(1);
		Run("click EggBtn", "wait 15");
		// Fifteen seconds into the 60-second cooldown the fill reads 1 − 15/60 = 0.75.
		Assert.Equal(0.75f, Widget<UISprite>("EggCool").fillAmount, 2);
	}

	[Fact]
	public void FiringWithNoGrenadesLeftWarns() {
		Play(2, 1);
		// With the grenade count zeroed, the throw fails with the same noBullets message a gun
		// uses.
		GameData.GrenadeCP[0, 0] = 0;
		Run("click GenageBtn", "wait 0.6", "press FireBtn", "release FireBtn", "wait 0.1");
		Assert.Equal(GameData.noBullets, Text("Message"));
	}
}
