/*
 * Calls GameData's buy, save and load methods directly, with no screen in between, to check coin
 * spending, the attack power a gun level gives, and that saved values read back after the stored
 * preferences are reloaded.
 */
using UnityEngine;
using Xunit;

public class GameDataTests : Fresh {
	[Fact]
	public void BuyTakesTheCoinsWhenTheyCoverThePriceAndRefusesOtherwise() {
		GameData.saveCoinCount(100);
		string msg = null;
		Messenger<string>.AddListener("showMsg", m => msg = m);
		// 100 coins cover 5 items at 20 exactly, so all 5 are bought, the balance reaches 0 and no
		// showMsg goes out; Buy(1, 1) then finds 0 coins, returns 0 and does broadcast a message.
		Assert.Equal(5, GameData.Buy(5, 20));
		Assert.Equal(0, GameData.coinCount);
		Assert.Null(msg);
		Assert.Equal(0, GameData.Buy(1, 1));
		Assert.Equal(0, GameData.coinCount);
		Assert.NotNull(msg);
	}

	[Fact]
	public void AGunLevelRaisesItsPowerByAFifthOfTheBasePerLevel() {
		GameData.saveGunLevel(1, 3);
		// Level 3 gives 1 + 3 × 0.2 = 1.6 times the base power, checked to three decimal places.
		Assert.Equal(GameData.gunsAttackPowerPre[1] * 1.6f, GameData.gunsAttackPower[1], 3);
	}

	[Fact]
	public void SavedValuesAreReadBackUnderTheSameKeys() {
		GameData.saveCoinCount(1234);
		GameData.saveGunLevel(2, 2);
		GameData.savePropCount((int)PropsClassify.Armor, 1, 4, false);
		GameData.saveMapRank(3, 2, 3);
		GameData.saveSensitivityValue(0.8f);
		// Reloading before Load means the asserts see what was stored, not what the save calls
		// left in the fields.
		PlayerPrefs.Reload();
		GameData.Load();
		Assert.Equal(1234, GameData.coinCount);
		Assert.Equal(2, GameData.LV[2]);
		Assert.Equal(GameData.gunsAttackPowerPre[2] * 1.4f, GameData.gunsAttackPower[2], 3);
		Assert.Equal(4, GameData.ArmorCP[0, 1]);
		Assert.Equal(3, GameData.getMapRank(3, 2));
		Assert.Equal(0.8f, GameData.sensitivityValue, 3);
	}
}
