/*
 * Runs the end-of-match result screen in two timed stages. A "ShowGameOver" message does the first
 * stage: on a loss it lowers the gun, then picks success or failure art, unlocks the next zombie
 * level on a win, replays the result tweens and uses up one life of the equipped armor and gloves.
 * Three seconds later ShowQOver fills in the stats for the current mode, banks the reward coins
 * and, for a zombie win, rates shot accuracy in stars. The close button stays inert until a
 * delayed EnableBtn or showTS sets btnEnable.
 */
using UnityEngine;

public class QOver : MonoBehaviour {

	public GameObject qOver;
	public TweenScale[] result;
	public UISlicedSprite resultSS;
	public UISlicedSprite resultBg;
	public GameObject finishObj;
	public GameObject failObj;
	public UILabel kills;
	public UILabel headShots;
	public UILabel time;
	public UILabel reward;
	public GameObject levelObj;
	public UILabel level;
	public GameObject[] stars;
	/// <summary>
	/// Chooses the win or loss branch in both ShowGameOver and ShowQOver, so it must hold the
	/// outcome before "ShowGameOver" is broadcast.
	/// </summary>
	public static bool bWin=false;
	/// <summary>
	/// Stays false from game over until the 2.5 s or 3.5 s delay inside ShowQOver ends, and is
	/// cleared again when the screen closes.
	/// </summary>
	private bool btnEnable;
	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("ResponseQOverBtn", ResponseQOverBtn);
		Messenger.AddListener("ShowGameOver", ShowGameOver);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
		
	/// <summary>
	/// Closing the result screen, once btnEnable is set, returns to the weapon screen and clears
	/// btnEnable for the next match.
	/// </summary>
	public void ResponseQOverBtn(string btnStr)
	{
		if("CBtn".Equals(btnStr) && btnEnable)
		{
			qOver.SetActiveRecursively(false);
			Messenger<GameState,bool>.Broadcast("ShowQWES",GameState.QWEAPONS,true);
			Messenger<bool>.Broadcast("ShowQCommon", true);
			btnEnable=false;
		}
	}
	
	public void showAds()
        {
            U3dCallAndroid.showAllAds();
    }
	
	private void ShowQOver()
	{
		// Invoke calls by method name, so showAds must keep that name and stay on this component.
		Invoke("showAds", 2f);
		GameData.ClearAll();
		GameData.ClearEffect();
		// The tweens that ShowGameOver played are hidden before the stats panel opens.
		for(int i=0;i<result.Length;i++)
		{
			result[i].gameObject.SetActiveRecursively(false);
		}
		qOver.SetActiveRecursively(true);
		if(bWin)
		{
			finishObj.SetActiveRecursively(true);
			failObj.SetActiveRecursively(false);
		}
		else
		{
			finishObj.SetActiveRecursively(false);
			failObj.SetActiveRecursively(true);
		}
		switch(GameData.curMode)
		{
			case GameMode.CompetitiveMode:
			case GameMode.SniperMode:
			case GameMode.KnifeMode:
			kills.text=string.Empty+GangsterQModeManager.killedCount;
			headShots.text=string.Empty+GangsterQModeManager.headshots;
			// Elapsed seconds since the mode's start, truncated: Time.time 125.7 with playTime
			// 20.2 shows 105.
			time.text=string.Empty+(int)(Time.time-GangsterQModeManager.playTime);
			reward.text=string.Empty+GangsterQModeManager.totalRewardCoins;
			levelObj.SetActiveRecursively(false);
			// Coins are added to the saved total once per call, so a second call would bank the
			// reward twice.
			GameData.saveCoinCount(GameData.coinCount+GangsterQModeManager.totalRewardCoins);
			Invoke("EnableBtn",2.5f);
			break;
			case GameMode.ZombieMode:
			kills.text=string.Empty+ZombieQModeManager.killedCount;
			headShots.text=string.Empty+ZombieQModeManager.headshots;
			time.text=string.Empty+(int)(Time.time-ZombieQModeManager.playTime);
			reward.text=string.Empty+ZombieQModeManager.totalRewardCoins;
			levelObj.SetActiveRecursively(true);
			GameData.saveCoinCount(GameData.coinCount+ZombieQModeManager.totalRewardCoins);
			level.text=string.Empty+QZombieLevel.curSelectLevel;
			if(bWin)
			{
				// The cast comes before the division, so 45 hits from 60 shots gives 0.75 and not
				// the integer 0.
				float f=(float)GameData.shoothited/GameData.shootCount;
				Debug.Log(GameData.shoothited);
				Debug.Log(GameData.shootCount);
				int l=0;
				// Above 0.8 gives three stars, above 0.5 up to 0.8 gives two, anything else
				// (exactly 0.5 included) gives one; 0.75 gives two.
				if(f>0.8f)
				{
					l=3;
					stars[0].SetActiveRecursively(true);
					stars[1].SetActiveRecursively(true);
					stars[2].SetActiveRecursively(true);
				}
				else if(f<=0.8f && f>0.5f)
				{
					l=2;
					stars[0].SetActiveRecursively(true);
					stars[1].SetActiveRecursively(true);
					stars[2].SetActiveRecursively(false);
				}
				else
				{
					l=1;
					stars[0].SetActiveRecursively(true);
					stars[1].SetActiveRecursively(false);
					stars[2].SetActiveRecursively(false);		
				}
				// The saved rank is only ever raised, so a worse replay keeps the best rating.
				int r=GameData.getMapRank(GameData.curMap, QZombieLevel.curSelectLevel);
				if(l>r)
				{
					GameData.saveMapRank(GameData.curMap, QZombieLevel.curSelectLevel, l);
				}
				// The level is advanced after the rank is saved, so that rank goes under the level
				// just played.
				QZombieLevel.curSelectLevel++;
				Invoke("showTS", 3.5f);
			}
			else
			{
				Invoke("EnableBtn",2.5f);
			}
			break;
			
			case GameMode.EliteMode:
			kills.text=string.Empty+EliteQModeManager.killedCount;
			headShots.text=string.Empty+EliteQModeManager.headshots;
			time.text=string.Empty+(int)(Time.time-EliteQModeManager.playTime);
			reward.text=string.Empty+EliteQModeManager.totalRewardCoins;
			levelObj.SetActiveRecursively(false);
			GameData.saveCoinCount(GameData.coinCount+EliteQModeManager.totalRewardCoins);
			Invoke("EnableBtn",2.5f);
			break;
		}
		Messenger<bool>.Broadcast("ShowPlay", false);
	}
	
	private void EnableBtn()
	{
		btnEnable=true;
	}
	
	private void showTS()
	{
		btnEnable=true;
	}
	
	public void ShowGameOver()
	{
		
		// Needs a Player-tagged object with a Player component; the gun slides 0.6 units down over
		// 2 seconds, and a new TweenPosition is added on each loss.
		if(!bWin)
		{
			GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
			GameObject gunObj =playerObj.GetComponent<Player>().gunObject;
			TweenPosition gunTP=gunObj.AddComponent<TweenPosition>();
			gunTP.duration=2;
			gunTP.from=gunObj.transform.localPosition;
			Vector3 toV3=gunTP.from;
			toV3.y-=0.6f;
			gunTP.to=toV3;
			gunTP.Play(true);
		}
		GameData.gameState=GameState.QGAMEOVER;
		if(bWin)
		{
			resultSS.spriteName="success";
			resultBg.spriteName="success-di";
			switch(GameData.curMode)
			{
				case GameMode.ZombieMode:
					// mapLv is indexed by curMap-1, and this runs before ShowQOver advances
					// curSelectLevel: stored 4 and cleared 4 saves 5, while cleared 2 leaves it
					// unchanged.
					if(QZombieLevel.curSelectLevel>=GameData.mapLv[GameData.curMap-1])
					{
						GameData.saveMapLevel(GameData.curMap-1, QZombieLevel.curSelectLevel+1);
					}
				break;
			}
		}
		else
		{
			resultSS.spriteName="failed";
			resultBg.spriteName="failed di";
		}
		// Reset before Play, so the tweens start from the beginning on every game over.
		for(int i=0;i<result.Length;i++)
		{
			result[i].gameObject.SetActiveRecursively(true);
			result[i].Reset();
			result[i].Play(true);
		}
						
		//decrease props
		
		int pIndex = GameData.curSelectedProps[(int)PropsClassify.Armor];
		// Row 0 holds the item count and row 3 its remaining life: each match takes one life, and
		// at zero life one item is removed. Both values are saved.
		if(GameData.ArmorCP[0,pIndex]>0)
		{
			GameData.ArmorCP[3, pIndex]--;
			if(GameData.ArmorCP[3, pIndex]<=0)
			{
				GameData.ArmorCP[0,pIndex]--;
			}
			GameData.savePropCount((int)PropsClassify.Armor,pIndex,GameData.ArmorCP[0,pIndex],false);
			GameData.savePropLife((int)PropsClassify.Armor, pIndex, GameData.ArmorCP[3, pIndex]);
		}
		
		pIndex = GameData.curSelectedProps[(int)PropsClassify.Gloves];
		if(GameData.GlovesCP[0,pIndex]>0)
		{
			GameData.GlovesCP[3, pIndex]--;
			if(GameData.GlovesCP[3, pIndex]<=0)
			{
				GameData.GlovesCP[0,pIndex]--;
			}
			GameData.savePropCount((int)PropsClassify.Gloves,pIndex,GameData.GlovesCP[0,pIndex],false);
			GameData.savePropLife((int)PropsClassify.Gloves, pIndex, GameData.GlovesCP[3, pIndex]);
		}
		// The delay gives the gun and result tweens time to play before the stats appear.
		Invoke("ShowQOver", 3f);
	}
}
