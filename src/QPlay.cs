/*
 * Runs the in-match HUD. Update does its work only in GAMEPLAY: it swaps the zoom slider with the
 * switch and back buttons, blinks empty item icons red, mirrors the zombie camera slider, draws
 * the grenade and decoy cooldown overlays and moves the minimap marker. Buttons arrive by name
 * through "ResponsePlayBtn", which sets Player input flags, switches weapons, buys items through
 * GameData.Buy, uses medkits and throws decoys; most branches then call updatePlayData to refresh
 * the counters. "ShowPlay" shows or hides the whole HUD.
 */
using UnityEngine;

public class QPlay : MonoBehaviour {
	
	public GameObject playObj;
	public UISlider cameraFovS;
	/// <summary>
	/// The last slider value applied to the camera; DoCameraFovS ignores any change smaller than
	/// 0.05 from it.
	/// </summary>
	private float preCameraFovSV;
	public GameObject backObj;
	public GameObject switchObj;
	public GameObject hideObj;
	public GameObject nohideObj;
	public UILabel gunClip;
	public UILabel medicalCount;
	public UILabel coinsCount;
	
	public UILabel eggCount;
	
	public UISlider bloodValue;
	
	public UILabel gCount;
	public UILabel killCount;
	public UILabel rounds;
	private Player playerScript;
	public UISlicedSprite medicalSS;
	public UISlicedSprite clipSS;
	public UISlicedSprite gSS;
	public UISlicedSprite eggSS;
	/// <summary>
	/// Separate blink timers for SSColor, SSColor2 and SSColor3, so each icon blinks on its own
	/// schedule; each stays zero until its icon first blinks.
	/// </summary>
	private float timeS;
	private float timeS2;
	private float timeS3;
	private float switchWTime;
	
	public GameObject enemypoint;
	public GameObject playerpoint;
	
	/// <summary>
	/// Static minimap calibration set in Start: mapRBPos is the marker's starting local position,
	/// and xDistance/yDistance are the offsets from enemypoint to playerpoint.
	/// </summary>
	public static Vector2 mapRBPos;
	public static float yDistance;
	public static float xDistance;
	
	private Transform player;
	
	public GameObject[] maps;
	
	public GameObject egg;
	
	
	
	
	public UISlider sjSlider;
	public UISlider leftSlider;
	public UISprite eggCool;
	public UISprite gCool;
	public GameObject eggObj;
	/// <summary>
	/// Starting at -100 puts Time.time+100 past the 10 s window, so no grenade overlay shows at
	/// launch.
	/// </summary>
	public static float gStartCoolTime=-100;
	public static float gCoolTime=10;
	
	/// <summary>
	/// The same -100 start keeps the 60 s decoy overlay hidden until a decoy is thrown.
	/// </summary>
	private float eggStartCoolTime=-100;
	private float eggCoolTime=60;
	/// <summary>
	/// Fill rate per second, the reciprocal of eggCoolTime: 1/60 ≈ 0.0167, so the fill goes from 1
	/// to 0 over the cooldown.
	/// </summary>
	private float eggCoolTime2=1/60f;
	/// <summary>
	/// This equals 1/gCoolTime: 4 s into the cooldown the fill is 1-0.4 = 0.6.
	/// </summary>
	private float gCoolTime2=0.1f;
	
	public GameObject snperIcon;
	public UISlicedSprite genageSprite;
	public GameObject lead;
	
	public void ShowSniperIcon(bool bshow)
	{
		snperIcon.SetActiveRecursively(bshow);
	}
	// Use this for initialization
	void Start () {
		Messenger<bool>.AddListener("ShowPlay", ShowPlay);
		Messenger.AddListener("updatePlayData", updatePlayData);
		Messenger<string>.AddListener("ResponsePlayBtn", ResponsePlayBtn);
		preCameraFovSV=cameraFovS.sliderValue;
		// Maps the slider's 0..1 linearly onto fovmin..fovmax; 0.5 lands midway.
		GameData.fov=cameraFovS.sliderValue*(GameData.fovmax-GameData.fovmin)+GameData.fovmin;
		
		yDistance=playerpoint.transform.localPosition.y-enemypoint.transform.localPosition.y;
		xDistance=playerpoint.transform.localPosition.x-enemypoint.transform.localPosition.x;
		
		mapRBPos.x=playerpoint.transform.localPosition.x;
		mapRBPos.y=playerpoint.transform.localPosition.y;
	}
	
	private float showMapTime;
	
	/// <summary>
	/// Hides the marker without radar. Otherwise, at most every 0.1 s, it scales the player's world
	/// x/z offset from a reference point by xDistance/map width and yDistance/map height, then
	/// subtracts the result from mapRBPos. Example: width 200, xDistance 100, reference x 100 and
	/// player x 50 give an offset of 50, scaled to 25, so the marker x is mapRBPos.x-25.
	/// </summary>
	private void ShowMap()
	{
		if(!GameData.bRadar)
		{
			if(playerpoint.active)
			{
				playerpoint.SetActiveRecursively(false);
			}
			return;
		}
		else
		{
			if(!playerpoint.active)
			{
				playerpoint.SetActiveRecursively(true);
			}
		}
		// Throttles the marker to at most ten updates a second.
		if(Time.time-showMapTime<=0.1f)
		{
			return;
		}
		showMapTime=Time.time;
		Vector2 ltPos=new Vector2(GameData.mapWH[GameData.curMap-1, 0], GameData.mapWH[GameData.curMap-1, 1]);
		
		// The reference x is half the map width; y is the negative half height shifted by column 3
		// of the same mapWH row.
		ltPos.x=GameData.mapWH[GameData.curMap-1, 0]*0.5f;
		ltPos.y=-GameData.mapWH[GameData.curMap-1, 1]*0.5f+GameData.mapWH[GameData.curMap-1, 3];
		if(!player)
		{
			player=GameObject.FindGameObjectWithTag("Player").transform;
		}
		Vector3 playPoint=player.position;
		Vector2 moveDistance;
		moveDistance.x=ltPos.x-playPoint.x;
		// World z drives the minimap y. x is taken as reference minus player, and y as player
		// minus reference.
		moveDistance.y=playPoint.z-ltPos.y;
		
		//计算地图缩小后位移距离
		Vector2 bigMapMoveD;
		
		bigMapMoveD.x=moveDistance.x/GameData.mapWH[GameData.curMap-1, 0]*xDistance;
		
		bigMapMoveD.y=moveDistance.y/GameData.mapWH[GameData.curMap-1, 1]*yDistance;
		
		
		
		Vector3 v1=new Vector3(0,0,0);
		v1.x=mapRBPos.x-bigMapMoveD.x;
		v1.y=mapRBPos.y-bigMapMoveD.y;
		
		v1.z=playerpoint.transform.localPosition.z;
		
		playerpoint.transform.localPosition=v1;
		
		Vector3 euler=player.eulerAngles;
		// The player's yaw becomes the marker's negated z rotation, and the marker keeps its own x
		// and y rotation.
		euler.z=-euler.y;
		euler.x=playerpoint.transform.eulerAngles.x;
		euler.y=playerpoint.transform.eulerAngles.y;
		playerpoint.transform.eulerAngles=euler;
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if(GameData.gameState==GameState.GAMEPLAY)
		{
			// The active checks mean SetActiveRecursively runs only when the sighted state
			// changes.
			if(Player.bSight&&!cameraFovS.gameObject.active)
			{
				cameraFovS.gameObject.SetActiveRecursively(true);
				switchObj.gameObject.SetActiveRecursively(false);
				backObj.gameObject.SetActiveRecursively(false);
			}
			else if(!Player.bSight&&cameraFovS.gameObject.active)
			{
				cameraFovS.gameObject.SetActiveRecursively(false);
				switchObj.gameObject.SetActiveRecursively(true);
				backObj.gameObject.SetActiveRecursively(true);
			}
			
			SSColor3(medicalSS, GameData.MedicalCP[0, 0]);
			SSColor2(eggSS, GameData.DecoyCP[0, 0]);
			// While a grenade is held, its icon blinks at zero grenades; otherwise the clip icon
			// blinks when the current gun has no spare clips.
			if(GameData.curSelectedGun==(int)GUNS.BOMB)
			{
				SSColor(gSS, GameData.GrenadeCP[0, GameData.curSelectedProps[(int)EItemType.Grenade]]);
			}
			else
			{
				SSColor(clipSS, GameData.gunsBulletsClip[GameData.curSelectedGun]);
			}
			
			switch(GameData.curMode)
			{
				case GameMode.ZombieMode:
					if(!sjSlider.gameObject.active)
					{
						sjSlider.gameObject.SetActiveRecursively(true);
					}
					sjSlider.sliderValue=TargetCamera.sliderValue;
				break;
				default:
					if(sjSlider.gameObject.active)
					{
						sjSlider.gameObject.SetActiveRecursively(false);
					}
				break;
			}
			
			if(Time.time-gStartCoolTime<=gCoolTime)
			{
				if(!gCool.gameObject.active)
				{
					gCool.gameObject.SetActiveRecursively(true);
				}
				// Fill runs from 1 down to 0 over the cooldown, and the overlay hides once the
				// window passes.
				gCool.fillAmount=1-(Time.time-gStartCoolTime)*gCoolTime2;
			}
			else
			{
				if(gCool.gameObject.active)
				{
					gCool.gameObject.SetActiveRecursively(false);
				}
			}
			if(Time.time-eggStartCoolTime<=eggCoolTime)
			{
				if(!eggCool.gameObject.active)
				{
					eggCool.gameObject.SetActiveRecursively(true);
				}
				eggCool.fillAmount=1-(Time.time-eggStartCoolTime)*eggCoolTime2;
			}
			else
			{
				if(eggCool.gameObject.active)
				{
					eggCool.gameObject.SetActiveRecursively(false);
				}
			}
			ShowMap();
		}
		else if(GameData.gameState==GameState.GAMEOVER)
		{
			// The zombie camera slider keeps following after game over, while the rest of the HUD
			// stops updating.
			sjSlider.sliderValue=TargetCamera.sliderValue;
		}
	}
	
	/// <summary>
	/// With count at or below zero, the color flips between white and red once more than 0.5 s has
	/// passed (red at 3.2 s, white at 3.8 s); any color other than pure white flips to white. With
	/// items in stock, the icon is forced white once any blink has happened.
	/// </summary>
	public void SSColor3(UISlicedSprite ss,int count)
	{
		if(count<=0)
		{
			if(Time.time-timeS3>0.5f)
			{
				timeS3=Time.time;
				if(ss.color==Color.white)
				{
					ss.color=Color.red;
				}
				else
				{
					ss.color=Color.white;
				}
			}
		}
		else
		{
			if(timeS3!=0)
			{
				ss.color=Color.white;
			}
		}
	}
	public void SSColor2(UISlicedSprite ss,int count)
	{
		if(count<=0)
		{
			if(Time.time-timeS2>0.5f)
			{
				timeS2=Time.time;
				if(ss.color==Color.white)
				{
					ss.color=Color.red;
				}
				else
				{
					ss.color=Color.white;
				}
			}
		}
		else
		{
			if(timeS2!=0)
			{
				ss.color=Color.white;
			}
		}
	}
	public void SSColor(UISlicedSprite ss,int count)
	{
		if(count<=0)
		{
			if(Time.time-timeS>0.5f)
			{
				timeS=Time.time;
				if(ss.color==Color.white)
				{
					ss.color=Color.red;
				}
				else
				{
					ss.color=Color.white;
				}
			}
		}
		else
		{
			if(timeS!=0)
			{
				ss.color=Color.white;
			}
		}
	}
	
	public void ResponsePlayBtn(string btnname)
	{
		if("ReloadBtn".Equals(btnname))
		{
			Player.bPressedReloadBtn=true;
		}
		else if("JumpBtn".Equals(btnname))
		{
			Player.bPressedJumpBtn=true;
		}
		else if("SlightBtn".Equals(btnname))
		{
			// Only for sniper guns: while sighted, the hide/no-hide pair follows the crouch flag;
			// unsighted, both are hidden.
			Player.bPressedSightBtn=true;
			bool isSniper=false;
			for(int i=0;i<QWES.wpSniperIndex.Length;i++)
			{
				if(GameData.curSelectedGun==QWES.wpSniperIndex[i])
				{
					isSniper=true;
				}
			}
			if(isSniper)
			{
				if(Player.bSight)
				{
					// The Player component is found by tag on first need and cached.
					if(!playerScript)
					{
						playerScript =GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
					}			
					
					if(playerScript.bSquat)
					{
						hideObj.SetActiveRecursively(true);
						nohideObj.SetActiveRecursively(false);
					}
					else
					{
						hideObj.SetActiveRecursively(false);
						nohideObj.SetActiveRecursively(true);
					}
				}
				else
				{
					hideObj.SetActiveRecursively(false);
					nohideObj.SetActiveRecursively(false);
				}
			}
		}
		else if("BackBtn".Equals(btnname))
		{
			if(GameData.gameState==GameState.GAMEPLAY)
			{
				GameData.saveGunBullets();
				Messenger.Broadcast("ShowQPause");
			}
		}
		else if("HideBtn".Equals(btnname))
		{
			hideObj.SetActiveRecursively(false);
			nohideObj.SetActiveRecursively(true);
			if(!playerScript)
			{
				playerScript =GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
			}
			if(playerScript)
			{
				playerScript.DoNoHide();
			}
		}
		else if("ShootBtn".Equals(btnname))
		{
			hideObj.SetActiveRecursively(true);
			nohideObj.SetActiveRecursively(false);
			if(!playerScript)
			{
				playerScript =GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
			}
			if(playerScript)
			{
				playerScript.DoHide();
			}
		}
		else if("SwitchBtn".Equals(btnname))
		{
			// Switching is limited to once per second and is ignored after game over.
			if(Time.time-switchWTime<=1||Player.bGameOver)
			{
				return;
			}
			switchWTime=Time.time;
			hideObj.SetActiveRecursively(false);
			nohideObj.SetActiveRecursively(true);
			
			// In sniper and knife modes the weapon alternates between the sub gun and the grenade.
			// Elsewhere the grenade returns to the main gun, and a gun listed in QWES.mainGunIndex
			// swaps to the sub gun, otherwise to the main gun.
			if(GameData.curSelectedGun==(int)GUNS.BOMB)
			{
				if(GameData.curMode==GameMode.SniperMode||GameData.curMode==GameMode.KnifeMode)
				{
					Messenger<int>.Broadcast("switchWeapon",GameData.curSelectedSubGun);
				}
				else
				{
					Messenger<int>.Broadcast("switchWeapon",GameData.curSelectedMainGun);
				}
			}
			else
			{
				if(GameData.curMode==GameMode.SniperMode||GameData.curMode==GameMode.KnifeMode)
				{
					Messenger<int>.Broadcast("switchWeapon", (int)GUNS.BOMB);
				}
				else
				{
					bool isMainGun=false;
					foreach(int i in QWES.mainGunIndex)
					{
						if(GameData.curSelectedGun==i)
						{
							isMainGun=true;
						}
					}
					if(isMainGun)
					{
						Messenger<int>.Broadcast("switchWeapon",GameData.curSelectedSubGun);
					}
					else
					{
						Messenger<int>.Broadcast("switchWeapon", GameData.curSelectedMainGun);
					}
				}
			}
			updatePlayData();
		}
		else if("ClipBtn".Equals(btnname))
		{
			if(GameData.curSelectedGun!=(int)GUNS.BOMB)
			{
				// A nonzero return is added to the stored count and saved; zero leaves everything
				// unchanged.
				int bought=GameData.Buy(5, GameData.gunsBulletsPrice[GameData.curSelectedGun]);
			
				if(bought!=0)
				{
					GameData.saveGunBulletsClip(GameData.curSelectedGun, GameData.gunsBulletsClip[GameData.curSelectedGun]+bought);
					updatePlayData();
				}
			}
			else
			{
				int gType=GameData.curSelectedProps[(int)EItemType.Grenade];
				int bought=GameData.Buy(5, GameData.GrenadeCP[1, gType]);
				
				if(bought!=0)
				{
					GameData.savePropCount((int)EItemType.Grenade, gType, GameData.GrenadeCP[0, gType]+bought,true);
					updatePlayData();
				}
			}
		}
		else if("MedicalBtn".Equals(btnname))
		{
			Debug.Log(Player.lifeValue);
			// Heals 40 up to a cap of 100 and does nothing at full health: 75 becomes 100, 50
			// becomes 90. With no medkits it tries to buy some instead.
			if(GameData.MedicalCP[0, 0]>0)
			{
				if(Player.lifeValue>=100)
				{
					return;
				}
				Messenger.Broadcast("DrinkMedkitSound");
				Player.lifeValue+=40;
				if(Player.lifeValue>100)
				{
					Player.lifeValue=100;
				}
				// The -= inside the argument lowers the in-memory count before it is saved, so
				// both drop together.
				GameData.savePropCount((int)EItemType.Medical,0,GameData.MedicalCP[0, 0]-=1,true);
			}
			else
			{
				int bought=GameData.Buy(5, GameData.MedicalCP[1, 0]);
				
				if(bought!=0)
				{
					GameData.savePropCount((int)EItemType.Medical,0,GameData.MedicalCP[0, 0]+bought,true);
				}
			}
			updatePlayData();
		}
		else if("GenageBtn".Equals(btnname))
		{
			// The first press switches to the grenade; pressing again while holding it buys more.
			if(GameData.curSelectedGun!=(int)GUNS.BOMB)
			{
				Messenger<int>.Broadcast("switchWeapon", (int)GUNS.BOMB);
				updatePlayData();
			}
			else
			{
				int gType=GameData.curSelectedProps[(int)EItemType.Grenade];
				int bought=GameData.Buy(5, GameData.GrenadeCP[1, gType]);
			
				if(bought!=0)
				{
					GameData.savePropCount((int)EItemType.Grenade, gType, GameData.GrenadeCP[0, gType]+bought,true);
					updatePlayData();
				}
			}
		}
		else if("EggBtn".Equals(btnname))
		{
			// With no decoys the press only tries a purchase; during the 60 s cooldown it is
			// ignored.
			if(GameData.DecoyCP[0, 0]<=0)
			{
				int bought=GameData.Buy(5, GameData.DecoyCP[1,0]);
			
				if(bought!=0)
				{
					GameData.savePropCount((int)EItemType.Decoy, 0, GameData.DecoyCP[0, 0]+bought,true);
					updatePlayData();
				}
				return;
			}
			else if(Time.time-eggStartCoolTime<=eggCoolTime)
			{
				return;
			}
			// The cooldown starts only when a decoy is thrown.
			if(!Egg.bHasEgg)
			{
				eggStartCoolTime=Time.time;
				Vector3 euler=GameSniper.playerController.eulerAngles;
				// Only the yaw is kept, so the decoy is thrown level along the facing direction
				// with a force of 2500.
				euler.z=euler.x=0;
				GameObject eggObj=Instantiate(egg,GameSniper.playerController.position, Quaternion.Euler(euler.x, euler.y,euler.z)) as GameObject;
				eggObj.rigidbody.AddForce(eggObj.transform.forward*2500);
				GameData.savePropCount((int)EItemType.Decoy, 0, GameData.DecoyCP[0, 0]-=1,true);
				updatePlayData();
			}
		}
	}
	
	public void updatePlayData()
	{
		if(GameData.curSelectedGun==(int)GUNS.BOMB)
		{
			// With a grenade held, the clip label shows 0; guns show loaded/spare.
			gunClip.text=(string.Empty+0);
		}
		else
		{
			gunClip.text=(string.Empty+GameData.gunBullets[GameData.curSelectedGun]+"/"+GameData.gunsBulletsClip[GameData.curSelectedGun]);
		}
		
		medicalCount.text="X"+GameData.MedicalCP[0, 0];
		coinsCount.text=string.Empty+GameData.coinCount;
		eggCount.text="X"+GameData.DecoyCP[0, 0];
		bloodValue.sliderValue=Player.lifeValue*0.01f;
		
		gCount.text="X"+GameData.GrenadeCP[0, GameData.curSelectedProps[(int)EItemType.Grenade]];
		
		switch(GameData.curMode)
		{
			case GameMode.CompetitiveMode:
			case GameMode.SniperMode:
			case GameMode.KnifeMode:
			
			killCount.text=(string.Empty+GangsterQModeManager.killedCount+"/"+GangsterQModeManager.gangstersCount);
			rounds.text=string.Empty+GangsterQModeManager.curWave;
			break;
			case GameMode.ZombieMode:
			killCount.text=(string.Empty+ZombieQModeManager.killedCount+"/"+ZombieQModeManager.zombiesCount);
			rounds.text=string.Empty+ZombieQModeManager.curWave;
			// Fraction of zombies still alive: 20 total with 5 killed gives 0.75.
			leftSlider.sliderValue=(float)(ZombieQModeManager.zombiesCount-ZombieQModeManager.killedCount)/ZombieQModeManager.zombiesCount;
			break;
			case GameMode.EliteMode:
			killCount.text=(string.Empty+EliteQModeManager.killedCount);
			rounds.text=string.Empty+ZombieQModeManager.curWave;
			break;
		}
		
		if(isJuji())
		{
			snperIcon.SetActiveRecursively(true);
		}
		else
		{
			snperIcon.SetActiveRecursively(false);
		}
		
		// Grenade types 0-2 pick matching icons; any other value falls back to Grenade1.
		switch(GameData.curSelectedProps[(int)EItemType.Grenade])
		{
			case 0:
			genageSprite.spriteName="Grenade1";
			break;
			case 1:
			genageSprite.spriteName="Grenade2";
			break;
			case 2:
			genageSprite.spriteName="Grenade3";
			break;
			default:
			genageSprite.spriteName="Grenade1";
			break;
		}
	}
	
	public void ShowPlay(bool bShowPlay)
	{
		if(bShowPlay)
		{
			// Showing the HUD saves settings, enters GAMEPLAY, hides the map items and the enemy
			// marker, and keeps the decoy button only in zombie mode.
			GameData.saveSensitivityValue(GameData.sensitivityValue);
			GameData.saveTerroristsIntelligent(GameData.terroristsIntelligent);
			GameData.gameState=GameState.GAMEPLAY;
			playObj.SetActiveRecursively(true);
			hideObj.SetActiveRecursively(false);
			nohideObj.SetActiveRecursively(true);
			foreach(GameObject mapItem in maps)
			{
				mapItem.SetActiveRecursively(false);
			}
			enemypoint.SetActiveRecursively(false);
			if(GameData.curMode!=GameMode.ZombieMode)
			{
				eggObj.SetActiveRecursively(false);
			}
			recommandNextGun();
			// The first-play guide shows for 10 s, then Invoke calls HideLead by name.
			if(GameData.bFirstPlay)
			{
				lead.SetActiveRecursively(true);
				Invoke("HideLead", 10);
			}
			else
			{
				lead.SetActiveRecursively(false);
			}
		}
		else
		{
			playObj.SetActiveRecursively(false);
		}
	}
	
	public void HideLead()
	{
		lead.SetActiveRecursively(false);
	}
	
	public void DoCameraFovS()
	{
		// Changes under 0.05 are skipped. The slider maps linearly onto fovmin..fovmin+37, and the
		// result goes straight to the main camera.
		if(Mathf.Abs(preCameraFovSV-cameraFovS.sliderValue)>=0.05f)
		{
			GameData.fov=cameraFovS.sliderValue*(37)+GameData.fovmin;
			
			preCameraFovSV=cameraFovS.sliderValue;
			
			Camera.mainCamera.fov=GameData.fov;
		}
	}
	
	private void recommandNextGun()
	{
	}
	
	private bool isJuji()
	{
		// True when the current gun appears anywhere in QWES.wpSniperIndex.
		bool isSniper=false;
		for(int i=0;i<QWES.wpSniperIndex.Length;i++)
		{
			if(GameData.curSelectedGun==QWES.wpSniperIndex[i])
			{
				isSniper=true;
			}
		}
		return isSniper;
	}
}
