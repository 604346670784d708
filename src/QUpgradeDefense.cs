/*
 * Opens a defense panel and turns a typed coin amount into defense power, one point per coin. The
 * Upgrade button parses the input label, charges that amount through GameData.Buy, and on success
 * saves and shows the raised defense and broadcasts "UpdateQCommon". Closing hides the panel and
 * asks the equipped page to return without pushing a page.
 */
using UnityEngine;

public class QUpgradeDefense : MonoBehaviour {

	
	public GameObject gUpgradeDefense;
	public UILabel defenseLabel;
	public UILabel inputLabel;
	
	
	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QUpgradeDefenseBtnResponse", new Callback<string>(QUpgradeDefenseBtnResponse));
		Messenger.AddListener("ShowQUpgradeDefense", new Callback(ShowQUpgradeDefense));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowQUpgradeDefense() {
		GameData.gameState = GameState.QUPGRADEDEFENSE;
		gUpgradeDefense.SetActiveRecursively(true);
		
		defenseLabel.text = ""+GameData.defensePower;
	}
	
	public void QUpgradeDefenseBtnResponse (string btnname) {
		if ("Upgrade".Equals(btnname)) {
			try {
				// int.Parse throws on empty or non-numeric text. The catch below turns that into a
				// message and buys nothing.
				int price = int.Parse(inputLabel.text);
				
				int bought = GameData.Buy(1, price);

				if (bought > 0) {
					// Defense rises by exactly the amount paid. Entering 100 at a defense of 20
					// saves 120.
					GameData.saveDefensePower(GameData.defensePower + price);
					
					defenseLabel.text = ""+GameData.defensePower;
					Messenger.Broadcast("UpdateQCommon");
				}
			} catch (System.Exception ) {
				Messenger<string>.Broadcast("showMsg", GameData.inputCoins);
				return;
			}
		} else if ("CloseBtn".Equals(btnname)) {
			gUpgradeDefense.SetActiveRecursively(false);
			Messenger<bool>.Broadcast("ShowQEquiped", true);
		}
	}
	
	
}
