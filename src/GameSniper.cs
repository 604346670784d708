/*
 * Runs a match from one scene object: once the package check passes, Start subscribes to Messenger
 * events that build the map, start the game, switch weapons and end a failed level. startGame
 * resets GameData, moves the PlayerObj holder to a random spawn point of the current map, sets
 * life from the selected armor and calls switchWeapon. switchWeapon replaces the Player-tagged
 * prefab with a new one parented under PlayerObj. The public static player and playerController
 * transforms are found again in Update whenever they are missing. Hit and blood effects are each
 * limited to one spawn per 0.2 seconds.
 */
using UnityEngine;

public class GameSniper : MonoBehaviour
{
    /// <summary>
    /// Reassigned by switchWeapon to the new prefab; Start and Update find it by the Player tag.
    /// </summary>
    public static Transform player = null;
    public static Transform playerController;
    /// <summary>
    /// Copied from the controller in switchWeapon and reapplied in Update when the PlayerController
    /// transform has to be found again.
    /// </summary>
    public Quaternion playerControllerRotation;

    private float makeMedicalTime;

    private bool bMakeMedical = false;

    public GameObject hitWallEffect;
    public GameObject bloodOutEffectGreen;
    public GameObject bloodOutEffectRed;
    public GameObject playerbloodOutEffect;

    /// <summary>
    /// Set true at the start of switchWeapon and false at its end.
    /// </summary>
    public static bool bswitchW = false;

    public Material skybox1;
    public Material skybox2;

    public GameObject[] weapons;

    /// <summary>
    /// Time.time of the last spawn of each effect kind. They start at 0, so no effect spawns until
    /// play time passes 0.2 seconds (0.1 - 0 is not above 0.2).
    /// </summary>
    private float preHitWallEffect;
    private float prebloodOutEffect;
    private float prePlayerBloodOutEffect;

	// Use this for initialization
	void Start () {
        // If isValidPackage returns false, Start stops here: no listeners are added, player is not
        // found, the camera position is not copied and ShowAdmob is never scheduled.
        U3dCallAndroid.bOK = U3dCallAndroid.isValidPackage();
        if (!U3dCallAndroid.bOK) return;

        player = GameObject.FindGameObjectWithTag("Player").transform;

        Messenger<int>.AddListener("switchWeapon", switchWeapon);

        Messenger.AddListener("startGame", startGame);
        Messenger.AddListener("FailLevel", FailLevel);

        // Puts this object at the main camera's position; switchWeapon and Update repeat this
        // after the player is replaced.
        transform.position = Camera.mainCamera.transform.position;
        Messenger.AddListener("CreateMap", CreateMap);

        // Invoke calls ShowAdmob by name five seconds later.
        Invoke("ShowAdmob", 5.0f);
	}

    public void ShowAdmob()
    {
        U3dCallAndroid.ShowAdmob();
        U3dCallAndroid.showChartboostAds();

    }
	
	// Update is called once per frame
	void Update () {
        // Unity treats a destroyed or unassigned Transform as false here, so the controller is
        // found again by name and given the rotation that switchWeapon saved.
        if (!playerController)
        {
            playerController = GameObject.Find("PlayerController").transform;
            playerController.rotation = playerControllerRotation;
        }

        // switchWeapon destroys the Player-tagged object each time it runs, so this finds the new
        // one by tag and moves this object back to the camera.
        if (!player)
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
            transform.position = Camera.mainCamera.transform.position;
        }
	}

    private void GoBack()
    {
    }

    private void UpDownPos()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                GameData.touchDownPosition = touch.position;
            }
            else if((touch.phase == TouchPhase.Ended))
            {
                // A release clears the down position to (0,0) before storing the up position, so
                // after a release touchDownPosition reads zero.
                GameData.touchDownPosition.x = GameData.touchDownPosition.y = 0;

                GameData.touchUpPosition = touch.position;
            }
        }

        // Mouse button 0 is handled after the touches, so if both change in one frame the mouse
        // values are the ones kept.
        if (Input.GetMouseButtonDown(0))
        {
            GameData.touchDownPosition = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            GameData.touchDownPosition.x = GameData.touchDownPosition.y = 0;

            GameData.touchUpPosition = Input.mousePosition;
        }
    }

    /// <summary>
    /// Called through the switchWeapon event or directly from startGame. index is both a GUNS value
    /// and, except for BOMB, the slot in weapons.
    /// </summary>
    public void switchWeapon(int index)
    {
        bswitchW = true;

        GUNS gun = (GUNS)index;
        // GUNS.NULL keeps curSelectedGun as it was but still spawns weapons[index]; FailLevel uses
        // it this way.
        if (gun != GUNS.NULL)
        {
            GameData.curSelectedGun = index;
        }

        // Taken before the new prefab exists, so the object destroyed below is the previous one.
        GameObject oldplayer = GameObject.FindGameObjectWithTag("Player");
        playerController = GameObject.Find("PlayerController").transform;
        Transform newpC = playerController.transform;
        // The controller's Euler angles are written back unchanged, and the FingerEvent rotation
        // values are zeroed.
        Vector3 newpCV = playerController.eulerAngles;
        FingerEvent.xRotateValue = 0.0f;
        FingerEvent.yRotateValue = 0.0f;
        newpC.eulerAngles = newpCV;

        GameObject newplayer;
        if (gun == GUNS.BOMB)
        {
            // BOMB picks the grenade prefab from the selected Grenade prop: 0 → weapons[20], 1 →
            // weapons[21], 2 → weapons[22], and any other value → weapons[20].
            switch (GameData.curSelectedProps[(int)PropsClassify.Grenade])
            {
                case 0:
                    newplayer = Instantiate(weapons[20], player.position, player.rotation) as GameObject;
                    break;
                case 1:
                    newplayer = Instantiate(weapons[21], player.position, player.rotation) as GameObject;
                    break;
                case 2:
                    newplayer = Instantiate(weapons[22], player.position, player.rotation) as GameObject;
                    break;
                default:
                    newplayer = Instantiate(weapons[20], player.position, player.rotation) as GameObject;
                    break;
            }
           
        }
        else
        {
             newplayer = Instantiate(weapons[index], player.position, player.rotation) as GameObject;
        }

        player = newplayer.transform;
        playerControllerRotation = playerController.rotation;

        // Destroy takes effect at the end of the frame, so until then both the old and the new
        // prefab exist.
        Destroy(oldplayer.gameObject);

        if (gun != GUNS.NULL)
        {
            // BroadcastMessage calls initPlay on the new prefab and its children; the NULL prefab
            // gets no call.
            newplayer.BroadcastMessage("initPlay");
        }

        // Refills an empty magazine of the selected gun from one spare clip and saves the lowered
        // clip count: bullets 0, clips 3, 30 per clip → bullets 30, clips 2. BOMB skips this, and
        // NULL uses whichever gun stayed selected.
        if (gun != GUNS.BOMB && GameData.gunBullets[GameData.curSelectedGun] == 0 && GameData.gunsBulletsClip[GameData.curSelectedGun] > 0)
        {
            GameData.gunBullets[GameData.curSelectedGun] = GameData.gunsBulletsPerClip[GameData.curSelectedGun];
            GameData.saveGunBulletsClip(GameData.curSelectedGun, GameData.gunsBulletsClip[GameData.curSelectedGun] - 1);
        }


        // The new prefab is moved onto PlayerObj and parented to it; PlayerObj is the holder that
        // setPlayerPosition places.
        Transform PlayerObj = GameObject.Find("PlayerObj").transform;
        newplayer.transform.position = PlayerObj.position;
        newplayer.transform.parent = PlayerObj;

        transform.position = Camera.mainCamera.transform.position;
        bswitchW = false;
    }

    public void setPlayerPosition()
    {
        // Spawn points carry the tag PlayerPos plus the map number, e.g. PlayerPos3. The int
        // Random.Range excludes its upper bound, so any of them can be chosen, and the map needs
        // at least one.
        GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("PlayerPos" + GameData.curMap);
        GameObject ppt = spawnPoints[Random.Range(0, spawnPoints.Length)];

        Transform PlayerObj = GameObject.Find("PlayerObj").transform;
        PlayerObj.position = ppt.transform.position;

        // Uses the static player and playerController, so both must be found before startGame
        // runs.
        player.rotation = ppt.transform.rotation;
        playerController.rotation = player.rotation;
    }

    private void startGame()
    {
        // A current gun that is neither the main nor the sub choice is replaced by the main gun.
        if (GameData.curSelectedGun != GameData.curSelectedSubGun && GameData.curSelectedGun != GameData.curSelectedMainGun)
        {
            GameData.curSelectedGun = GameData.curSelectedMainGun;
        }

        GameData.ClearAll();

        setPlayerPosition();

        // With a positive row-0 entry for the selected armor, the row-2 entry is added to base
        // life: a row-2 value of 50 gives 150. Otherwise life is 100.
        if (GameData.ArmorCP[0, GameData.curSelectedProps[(int)PropsClassify.Armor]] > 0)
        {
            Player.lifeValue = 100 + GameData.ArmorCP[2, GameData.curSelectedProps[(int)PropsClassify.Armor]];
        }
        else
        {
            Player.lifeValue = 100;
        }

        Player.bGameOver = false;

        // Each mode spawns its enemies through its own event, and Sniper and Knife modes switch to
        // the sub gun first. A mode not listed here neither switches weapon nor spawns.
        switch (GameData.curMode)
        {
            case GameMode.ZombieMode:
                switchWeapon(GameData.curSelectedGun);
                Messenger.Broadcast("CreateQZombies");
                break;
            case GameMode.CompetitiveMode:
                switchWeapon(GameData.curSelectedGun);
                Messenger.Broadcast("CreateQGangsters");
                break;
            case GameMode.SniperMode:
            case GameMode.KnifeMode:
                GameData.curSelectedGun = GameData.curSelectedSubGun;
                switchWeapon(GameData.curSelectedGun);
                Messenger.Broadcast("CreateQGangsters");
                break;
            case GameMode.EliteMode:
                switchWeapon(GameData.curSelectedGun);
                Messenger.Broadcast("CreateQGAndZ");
                break;
        }
    }

    public void FailLevel()
    {
        // Goes through the event path, so the handler added in Start swaps in the GUNS.NULL
        // prefab.
        Messenger<int>.Broadcast("switchWeapon", (int)GUNS.NULL);
        Messenger<string, int>.Broadcast("PopMsg", "Sorry! You Lost.", 2);
    }

    public void AddPointsByAds(string coins)
    {
        // int.Parse throws on a non-numeric string, before any coins are saved or messages sent.
        GameData.saveCoinCount(GameData.coinCount + int.Parse(coins));

        Messenger<string>.Broadcast("showMsg", "Get " + coins + " coins");

        Messenger.Broadcast("UpdateQCommon");
    }

    public void AddPointsByPay(string payitem)
    {
        U3dCallAndroid.resetCoinsTmp();
    }

    public void ExitGame(string str)
    {
        Application.Quit();
    }

    public void PlayHitWallEffect(Vector3 point)
    {
        // Example: last spawn at 3.0 s; a call at 3.1 s is dropped, and a call at 3.25 s spawns
        // and becomes the new reference.
        if (Time.time - preHitWallEffect > 0.2f)
        {
            Instantiate(hitWallEffect, point, Camera.mainCamera.transform.rotation);
            preHitWallEffect = Time.time;
        }
    }

    public void PlayBloodOutEffect(Vector3 point)
    {
        if (Time.time - prebloodOutEffect > 0.2f)
        {
            // Zombie mode gets green blood, and every other mode red.
            if (GameData.curMode == GameMode.ZombieMode)
            {
                Instantiate(bloodOutEffectGreen, point, Camera.mainCamera.transform.rotation);
            }
            else
            {
                Instantiate(bloodOutEffectRed, point, Camera.mainCamera.transform.rotation);
            }
            prebloodOutEffect = Time.time;
        }
    }

    public void PlayPlayerBloodOutEffect(Vector3 point)
    {
        if (Time.time - prePlayerBloodOutEffect > 0.2f)
        {
            Instantiate(playerbloodOutEffect, point, Camera.mainCamera.transform.rotation);
            prePlayerBloodOutEffect = Time.time;
        }
    }

    public GameObject[] maps;

    void CreateMap()
    {
        // Every MAP-tagged object is destroyed, but Destroy waits until the end of the frame, so
        // the new map briefly exists alongside the old one.
        mapToMapPos();
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("MAP"))
        {
            Destroy(g);
        }

        // Skybox by map number: 2 and 5 use skybox1, 3 uses skybox2, and the rest have none.
        if (GameData.curMap == 2 || GameData.curMap == 5)
        {
            RenderSettings.skybox = skybox1;
        }
        else if (GameData.curMap == 3)
        {
            RenderSettings.skybox = skybox2;
        }
        else
        {
            RenderSettings.skybox = null;
        }
        
        
        
        // curMap counts from 1, so map 1 is maps[0].
        Instantiate(maps[GameData.curMap - 1]);

        Debug.Log("Cur Map:" + GameData.curMap);
    }

    void mapToMapPos()
    {
        
    }
}
