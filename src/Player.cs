/*
 * Runs the first-person player while GameData.gameState is GAMEPLAY: each frame it pulls the body
 * down when it is off the ground, turns keyboard keys or the joystick into CharacterController
 * movement, and handles the input flags that UI code sets on the static fields. Shots cast a ray
 * from a fixed screen point, or from the screen centre while in sight view, against layerMask, and
 * send ApplyDamage upwards to objects tagged as head or body. Ammo and grenade counts live in
 * GameData, and each change is announced with the Messenger event "updatePlayData". initPlay fills
 * the cached references that Update and the shooting code read, so it has to run first, and
 * setShoot later re-enables firing and finishes a pending reload.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    
	/// <summary>
	/// Minimum number of seconds between accepted shots, compared in shoot against Time.time minus
	/// beginShootTime.
	/// </summary>
	public static float ShootingInterval = 0.01f;
	public GameObject[] armGuiTextureObjs;
	/// <summary>
	/// Reduced by ApplyDamage and truncated to int each time; at 0 or below PlayerDie runs.
	/// </summary>
	public static int lifeValue = 100;
	public static GameObject armObj;
	public Transform shootPos;
	
	private Quaternion lowerBodyDeltaRotation;
	private Quaternion qq;
	private CharacterController cc;						//character controller component
	private float normalMoveSpeed = 6.0f;				
	private float squatMoveSpeed = 2.5f;			
	private float rotateValue = 10.0f;
	public static float moveSpeed;
	/// <summary>
	/// Rate per second of the gun bob in MoveGuns; only its sign changes, to reverse the bob
	/// direction.
	/// </summary>
	private float stepD = 0.04f;
	/// <summary>
	/// Time of the last accepted shot; ReloadGun also refuses to start a reload within 0.5 s of it.
	/// </summary>
	private float beginShootTime;
	private float beginFootStepTime;
	private float beginDoJump;
	/// <summary>
	/// Forward offset that MoveGuns has added to gunObject, kept so that huiFuMoveGuns can undo it
	/// exactly.
	/// </summary>
	private float moveArmDistance;	
	private RaycastHit hit;
	private static GUITexture fireButton;
	private static GUITexture reloadButton;
	private static GUITexture sightButton;	
	
	private Vector3 rotateVec3;	
	/// <summary>
	/// Height of playerController above the character controller at initPlay, used by DoNoHide to
	/// restore standing height.
	/// </summary>
	private float ccHeight;
	public GameObject playerController;
	public GameObject gunObject;
	public static bool enableShoot;	
	/// <summary>
	/// One-shot flag: initPlay sets it so that the first gameplay Update broadcasts "draw" once.
	/// </summary>
	private bool bDraw;
	private bool bPressed;
	/// <summary>
	/// True from the start of a reload until setShoot refills the clip.
	/// </summary>
	private bool bReload;
	private bool bJump;
	public bool bSquat;
	public LayerMask layerMask;
	private Vector3 armVec3;
	private Vector3 armSightVec3;
	public static bool bSight;
	private static GameObject sightObject;
	/// <summary>
	/// Set when DoTmpNoSight leaves sight view, so that setShoot can return to it.
	/// </summary>
	private bool bTmpSight;
	public static bool bGameOver;
    public static GameSniper gameSniper;
	/// <summary>
	/// Set by other code; Update clears the reload, sight and jump flags after use, but not the
	/// fire flag, so firing repeats every frame while it stays true.
	/// </summary>
	public static bool bPressedFireBtn;
	public static bool bPressedReloadBtn;
	public static bool bPressedSightBtn;
	public static bool bPressedJumpBtn;
	private static Joystick leftJoystick;
	private static GameSoundController2 gameSoundController2;
	public ParticleSystem fireEffect;
	
	public GameObject bomb;
	
	void Awake(){
	}
	
	/// <summary>
	/// A square inset has both sides scaled by xScale so it stays square; for example 64x64 with
	/// xScale 1.5 and yScale 1.2 becomes 96x96, while a 100x50 inset becomes 150x60.
	/// </summary>
	void AdjustGuiTexture(GUITexture guiTexture){
		Rect rc = guiTexture.pixelInset;
		if(rc.width == rc.height){
			rc.height *= AdjustGui.xScale;
		}else{
			rc.height *= AdjustGui.yScale;
		}
		rc.x *= AdjustGui.xScale;
		rc.y *= AdjustGui.yScale;
		rc.width *= AdjustGui.xScale;
		guiTexture.pixelInset = rc;
	}
	
	public void initPlay(){
		// Each lookup here is skipped when the static already holds an object, so repeated calls
		// reuse the first objects found by name.
		if(armObj == null){
            armObj = GameObject.Find("Arms");
		}
        if (!armObj.active)
        {
		    armObj.SetActiveRecursively(true);
        }
	    
	    armVec3.x = 400f * AdjustGui.xScale;
	    armVec3.y = 300f * AdjustGui.yScale;
	    armVec3.z = 0f;
	    
	    armSightVec3.x = Screen.width * 0.5f;
	    armSightVec3.y = Screen.height * 0.5f;
	    armSightVec3.z = 0f;
	        
		// A CharacterController on this object is removed; movement uses the one on "PlayerObj"
		// instead.
		CharacterController exist_cc = gameObject.GetComponent<CharacterController>();
		if(exist_cc){
			Destroy(exist_cc);
		}
	
		cc = GameObject.Find("PlayerObj").GetComponent<CharacterController>();
	
		ccHeight = (playerController.transform.position.y - cc.transform.position.y);
	
		if(!leftJoystick){
			leftJoystick = GameObject.Find("LeftJoystick").GetComponent<Joystick>();
		}
	    
	    if(!sightObject){
			sightObject = GameObject.Find("Sight");
		}
		sightObject.SetActiveRecursively(false);
        if(!gameSniper){
			gameSniper = GameObject.Find("GameLineFire").GetComponent<GameSniper>();
		}
        
        if(!gameSoundController2){
			gameSoundController2 = GameObject.Find("GameLineFire").GetComponent<GameSoundController2>();
		}

        // Firing stays off until setShoot(true), and sight view starts off.
        enableShoot = false;
        bDraw = true;
		bSight = false;
		
		BroadcastMessage("BoltpullSound");
	}
	
	
	
	/// <summary>
	/// When a reload is pending, the clip is refilled to gunsBulletsPerClip and the saved
	/// spare-clip count is one less; for example 3 spare clips become 2. Returning to a sight that
	/// DoTmpNoSight left sets enableShoot to true inside switchSightOrNo.
	/// </summary>
	public void setShoot(bool b){
		enableShoot = b;
		if(bTmpSight){
			bSight = true;
			switchSightOrNo();
			bTmpSight = false;
		}
		if(bReload){
			GameData.gunBullets[GameData.curSelectedGun] = GameData.gunsBulletsPerClip[GameData.curSelectedGun];
			GameData.saveGunBulletsClip(GameData.curSelectedGun,GameData.gunsBulletsClip[GameData.curSelectedGun]-1);
			Messenger.Broadcast("updatePlayData");
			bReload = false;
		}
	}
	// player death processes
	public void PlayerDie()
	{
		bGameOver = true;

		lifeValue = 0;  // set life to zero

		QOver.bWin = false;
		Messenger.Broadcast("ShowGameOver");
	}
	void Update () {
        if (GameData.gameState != GameState.GAMEPLAY)
        {
            return;
        }
		// While airborne the controller is moved down by 1000.1 units per second, about 16.7 units
		// in a 60 fps frame; collision stops it at the ground. This runs before movement and
		// DoJump in the same frame.
		if(!cc.isGrounded){
			cc.Move(Vector3.down * 1000.1f * Time.deltaTime);	
		}
		if(bDraw){
			BroadcastMessage("draw",SendMessageOptions.DontRequireReceiver);
			bDraw = false;
		}
		// Away from iPhone, a held key writes a fixed joystick position, so MovePlayer can read
		// the joystick either way. Only one key counts per frame, checked in the order w, s, a, d.
		if(Application.platform != RuntimePlatform.IPhonePlayer){
			if(Input.GetKey ("w")) {
				leftJoystick.position.x = 0f;
			    leftJoystick.position.y = 0.5f;
			    MovePlayer();
            }
            else if(Input.GetKey("s")){
				leftJoystick.position.x = 0f;
			    leftJoystick.position.y = -0.5f;
			    MovePlayer();
			}
			else if(Input.GetKey("a")){
				leftJoystick.position.x = -0.5f;
			    leftJoystick.position.y = 0f;
			    MovePlayer();		
			}
			else if(Input.GetKey("d")){	
				leftJoystick.position.x = 0.5f;
			    leftJoystick.position.y = 0f;
			    MovePlayer();
			}
			else{
				moveSpeed = 0f;
				huiFuMoveGuns();
			}
		}else{
        	MovePlayer();
		}
		
		if(bPressedFireBtn){
			shoot();	
		}
		// Only one of reload, sight or jump is handled per frame, in that order; the others stay
		// set until a later frame.
		if(bPressedReloadBtn){
			ReloadGun(true);
			Messenger.Broadcast("updatePlayData");
			bPressedReloadBtn = false;
		}
		else if(bPressedSightBtn){
			Messenger.Broadcast("SwitchShotSound");
			// Sight toggles only for guns listed in QWES.wpSniperIndex, and not while a temporary
			// exit is waiting to be undone.
			if(isJuji() && !bTmpSight){
				bSight = !bSight;
				switchSightOrNo();
			}
			bPressedSightBtn = false;
		}
		else if(bPressedJumpBtn){
			Jump();
			bPressedJumpBtn = false;		
		}
			if(bJump){
				DoJump();
			}
	}
	
	/// <summary>
	/// Either stick axis must reach 0.15 to move. The direction is normalized, so stick (0.5, 0.5)
	/// moves at the same speed as (0, 0.5), and it is turned into playerController's local frame.
	/// Footsteps play only when not squatting.
	/// </summary>
	public void MovePlayer() {
		if(GameSniper.bswitchW){
			return;
		}
        Vector2 stickPos = leftJoystick.position;
		
        if (Mathf.Abs(stickPos.y) >= 0.15f || Mathf.Abs(stickPos.x) >= 0.15f)
        {
            MoveGuns();

            SpeedUp();
            Vector3 speed = Vector3.forward * stickPos.y + Vector3.right * stickPos.x;

            speed.Normalize();
            Vector3 velocity = playerController.transform.TransformDirection(speed);
            cc.Move(velocity * Time.deltaTime * moveSpeed);
            if (!bSquat)
            {
                gameSoundController2.footStep();
            }
        }
        else
        {
            moveSpeed = 0f;
            huiFuMoveGuns();
        }		
	}
	
	/// <summary>
	/// For guns in QWES.wpSniperIndex this leaves sight view, records that it did so in bTmpSight,
	/// and turns firing off until setShoot.
	/// </summary>
	private void DoTmpNoSight(bool reload=false){
		
		if(isJuji()){
			if(bSight){
				bSight = false;
				switchSightOrNo();
				bTmpSight = true;
			}			
			enableShoot = false;
		}
	}
	
	/// <summary>
	/// True when the selected gun index appears anywhere in QWES.wpSniperIndex; an empty array
	/// gives false.
	/// </summary>
	private bool isJuji(){
		bool rs = false;
		for(int i=0;i<QWES.wpSniperIndex.Length;i++){
			if(GameData.curSelectedGun == QWES.wpSniperIndex[i]){
				rs = true;
			}
		}
		return rs;
	}
	
	private bool isKnife(){
		bool rs = false;
		for(int i=0;i<QWES.wpKnifeIndex.Length;i++){
			if(GameData.curSelectedGun == QWES.wpKnifeIndex[i]){
				rs = true;
			}
		}
		return rs;
	}
	
	/// <summary>
	/// The camera takes its rotation from the object named "CameraSight" or "CameraMain". In sight
	/// view the field of view is GameData.fov and the gun and arms are hidden; otherwise the field
	/// of view is 60.
	/// </summary>
	private void switchSightOrNo(){
		if(bSight){
			GameObject cameraSightObject = GameObject.Find("CameraSight");
			
			Camera.mainCamera.transform.rotation = cameraSightObject.transform.rotation;
			Camera.mainCamera.fov = GameData.fov;
			sightObject.SetActiveRecursively(true);
			gunObject.SetActiveRecursively(false);
			armObj.SetActiveRecursively(false);
		    enableShoot = true;
		}else{
		    GameObject cameraMainObject = GameObject.Find("CameraMain");
			
			Camera.mainCamera.transform.rotation = cameraMainObject.transform.rotation;
			Camera.mainCamera.fov = 60f;
			sightObject.SetActiveRecursively(false);
			gunObject.SetActiveRecursively(true);
			armObj.SetActiveRecursively(true);
		}
	}
	
	
	
	
	/// <summary>
	/// Lowers playerController by 0.5 and switches to squat speed. DoNoHide resets the height from
	/// ccHeight instead of adding 0.5 back, so standing height is restored even after repeated
	/// calls here.
	/// </summary>
	public void DoHide() {
		Vector3 adjustPos = playerController.transform.position;
        adjustPos.y -= 0.5f;
        playerController.transform.position = adjustPos;
        moveSpeed = squatMoveSpeed; 
		bSquat = true;
	}

	public void DoNoHide() {
        Vector3 adjustPos = playerController.transform.position;
        adjustPos.y = cc.transform.position.y+ccHeight;
        playerController.transform.position = adjustPos;
        moveSpeed = normalMoveSpeed;
		bSquat =false;
	}
	
	/// <summary>
	/// Returns true when the caller must not fire this frame; qz forces a reload. A pending reload
	/// or the BOMB gun only checks the selected grenade count. Otherwise a forced reload with a
	/// full clip does nothing, and an empty clip with spare clips starts a reload, unless the last
	/// shot was less than 0.5 s ago. For example, 0 bullets, 2 spare clips and a shot 0.3 s ago
	/// return true without reloading.
	/// </summary>
	private bool ReloadGun(bool qz){
		if(isKnife()){
			return false;
		}
		if(bReload || GameData.curSelectedGun == (int)GUNS.BOMB){
            if (GameData.GrenadeCP[0,GameData.curSelectedProps[(int)PropsClassify.Grenade]] <= 0)
            {
                Messenger.Broadcast("dryFire");
                return true;
            }
            return false;
		}
		else if(qz || GameData.gunBullets[GameData.curSelectedGun] == 0){
			if (qz && (GameData.gunBullets[GameData.curSelectedGun] == GameData.gunsBulletsPerClip[GameData.curSelectedGun]))
            {
                return false;
            }	
			if(GameData.gunsBulletsClip[GameData.curSelectedGun] > 0){
				if(Time.time - beginShootTime<0.5f){
					return true;
				}
				DoTmpNoSight(true);
				bReload = true;
				BroadcastMessage("reload",SendMessageOptions.DontRequireReceiver);
				BroadcastMessage("ClipSound",SendMessageOptions.DontRequireReceiver);
				enableShoot = false;
			}else{
				Messenger.Broadcast("dryFire");
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Checks run in order: firing enabled, then no reload needed, then ShootingInterval elapsed;
	/// only then is beginShootTime updated.
	/// </summary>
	private void shoot(){
		if(!enableShoot){
			return;
		}
		if(ReloadGun(false)){
			return;
		}
		float tmpInterval = Time.time-beginShootTime;
		if(tmpInterval>=ShootingInterval){
			beginShootTime = Time.time;
			bool bKnife = false;
			for(int i=0;i<QWES.wpKnifeIndex.Length;i++){
				if(GameData.curSelectedGun == QWES.wpKnifeIndex[i]){
					bKnife = true;
				}
			}
			if(bKnife){
				DoKnifeShoot();
			}else{
				doShoot();
			}
			
			
		}
		
	}
	
	/// <summary>
	/// A hit counts only within 2 units horizontally of the player, because Distance2Pos ignores
	/// height. The head tag sends ApplyDamage true, the body tag sends false, and anything else
	/// plays the empty sound.
	/// </summary>
	private void DoKnifeShoot(){
		Ray ray;
		if(bSight){
			ray = Camera.mainCamera.ScreenPointToRay(armSightVec3);
		}else{
		    ray = Camera.mainCamera.ScreenPointToRay(armVec3);	
		}

		if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)){ 
			if(Distance2Pos(hit.collider.gameObject.transform.position,transform.position)<=2f){
				
				if (hit.collider.gameObject.tag == "GangsterHead") {
				                        gameSniper.PlayBloodOutEffect(hit.point);
				                        hit.collider.gameObject.SendMessageUpwards("ApplyDamage", true); //true 爆头	
										GameData.shoothited++;
										SendMessage("ShootSound",SendMessageOptions.DontRequireReceiver);
				}
				else if (hit.collider.gameObject.tag == "GangsterBody") {
				                        gameSniper.PlayBloodOutEffect(hit.point);
				                        hit.collider.gameObject.SendMessageUpwards("ApplyDamage", false); //false 不爆头
										GameData.shoothited++;
										SendMessage("ShootSound",SendMessageOptions.DontRequireReceiver);
				}else{
					SendMessage("ShootEmptySound",SendMessageOptions.DontRequireReceiver);
				}            
			}else{
				SendMessage("ShootEmptySound",SendMessageOptions.DontRequireReceiver);
			}
		}else{
			SendMessage("ShootEmptySound",SendMessageOptions.DontRequireReceiver);
		}
             
		ShootSoundAndAnim();
		Messenger.Broadcast("updatePlayData");
	}
	
	private void doShoot(){
		// A grenade throw is refused until gCoolTime has passed. With gCoolTime 5 and a throw at
		// 10 s, the next throw is refused up to 15 s.
		if(GameData.curSelectedGun == (int)GUNS.BOMB && (Time.time - QPlay.gStartCoolTime) <= QPlay.gCoolTime) {
			Messenger<string>.Broadcast("showMsg", GameData.gCooling);
			return;
		}
		// The bullet count of the selected index drops here for the BOMB gun as well.
		SendMessage("ShootSound",SendMessageOptions.DontRequireReceiver);
		
        GameData.shootCount++;      
		GameData.gunBullets[GameData.curSelectedGun]--;
		
		if(GameData.curSelectedGun != (int)GUNS.BOMB){

			if(!bSight){
				// Muzzle flash shows only outside sight view; shootPos is found by name the first
				// time it is needed.
				if (!shootPos){
					shootPos = GameObject.Find("shootPos").transform;
					
				}
				fireEffect.transform.position = shootPos.position;
				fireEffect.transform.rotation = shootPos.rotation;
				fireEffect.Play();
			}
			
			Ray ray;
			if(bSight){
				ray = Camera.mainCamera.ScreenPointToRay(armSightVec3);
			}else{
			    ray = Camera.mainCamera.ScreenPointToRay(armVec3);	
			}
			
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)){ 
				
			    if (hit.collider.gameObject.tag == "GangsterHead") {
			                        gameSniper.PlayBloodOutEffect(hit.point);
			                        hit.collider.gameObject.SendMessageUpwards("ApplyDamage", true); //true 爆头		
									GameData.shoothited++;
			    }
			    else if (hit.collider.gameObject.tag == "GangsterBody") {
			                        gameSniper.PlayBloodOutEffect(hit.point);
			                        hit.collider.gameObject.SendMessageUpwards("ApplyDamage", false); //false 不爆头
									GameData.shoothited++;
			    }
			    else { // shoot wall
			    	gameSniper.PlayHitWallEffect(hit.point);			    	
			    }
			}
			ShootSoundAndAnim();
			
		}else {//20为手雷
			// Starts the grenade cooldown, spawns the bomb 1 s later, and keeps firing off until
			// setShoot.
			QPlay.gStartCoolTime = Time.time;
			
			Invoke("ThrowBomb", 1f);
			enableShoot = false;
			
			int tmpIndex = GameData.curSelectedProps[(int)PropsClassify.Grenade];
			// The -= changes GrenadeCP in place before the new value is passed on to be saved.
			GameData.savePropCount((int)PropsClassify.Grenade, tmpIndex, GameData.GrenadeCP[0, tmpIndex] -= 1, true);
			
			BroadcastMessage("shoot1",SendMessageOptions.DontRequireReceiver);
		}
		Messenger.Broadcast("updatePlayData");
	}
	
	/// <summary>
	/// After each shot, sight view is left for guns in QWES.wpSniperIndex, then gunObject plays
	/// "shoot1".
	/// </summary>
	private void ShootSoundAndAnim(){
			
			DoTmpNoSight();
			gunObject.SendMessage("shoot1",SendMessageOptions.DontRequireReceiver);

		
	}
	
	/// <summary>
	/// Ignored after game over or while Lead.bLead is set. Zombie mode scales damage by
	/// defensePowerxs with a floor of 5, so lv 20 at 0.2 gives 4, raised to 5. Modes not listed
	/// leave damage at 0. Truncation turns 100 minus 7.9 into 92.
	/// </summary>
	public void ApplyDamage(float lv){
	    if(bGameOver || Lead.bLead){
			return;
		}
        float fvalue = 0f;
        switch (GameData.curMode)
        {
            case GameMode.CompetitiveMode:
            case GameMode.EliteMode:
            case GameMode.SniperMode:
            case GameMode.KnifeMode:
                fvalue = lv;
                break;
            case GameMode.ZombieMode:
                fvalue = lv * GameData.defensePowerxs;
                if (fvalue <= 5f)
                {
                    fvalue = 5f;
                }
                break;
        }
		lifeValue = (int)(lifeValue - fvalue);

		if(lifeValue <= 0)
		{
			// we are either dead already or about to be
			PlayerDie();
		}
		Vector3 posDes = transform.position;
		// The blood effect uses shootPos x and y with the player's own z.
		posDes.y = shootPos.position.y;
		posDes.x = shootPos.position.x;
		gameSniper.PlayPlayerBloodOutEffect(posDes);
		Messenger.Broadcast("updatePlayData");
	}
	
	
	private void ShowNextLead(){
		if(BtnClick.lead){
			BtnClick.lead.ShowNextLead();
		}
	}
	
	private void MoveGuns(){
		// During the lead the first movement schedules ShowNextLead after 3.5 s, only once,
		// because bHasLeft is set.
		if(Lead.bLead && !Lead.bHasLeft){
			Invoke("ShowNextLead",3.5f);
			Lead.bHasLeft = true;
		}
        

        // A step over 0.016 is cut to 0.015; with stepD 0.04 that takes a frame longer than 0.4 s.
        // At 60 fps each step is about 0.00067, so reaching 0.015 and turning back takes about 23
        // frames.
        float distance = Time.deltaTime * stepD;
        if (Mathf.Abs(distance) > 0.016f)
        {
            if (distance < 0){
                distance = -0.015f;
            }
            else{ 
                distance = 0.015f;
            }
        }
		
		moveArmDistance += distance;
		
		gunObject.transform.Translate(Vector3.forward * distance);
		if(moveArmDistance >= 0.015f){
			stepD = -Mathf.Abs(stepD);
		}else if(moveArmDistance <= 0f){
			stepD = Mathf.Abs(stepD);
		}
	}
	
	private void huiFuMoveGuns(){
		if(moveArmDistance == 0f){
			return;
		}

        // Moves the gun back by the whole offset at once and zeroes it.
        gunObject.transform.Translate(Vector3.forward * -moveArmDistance);
        moveArmDistance = 0f;
	}
	
	private void showArm(){
	    
	}
	
	private void ThrowBomb()
	{
		GameObject bombThis = (GameObject)Instantiate(bomb, shootPos.transform.position, Quaternion.identity);
		
		// The bomb is pushed with a force of 2500 along GameSniper.playerController's forward
		// direction.
		bombThis.rigidbody.AddForce(GameSniper.playerController.forward*2500f);
	}
	
	
	/// <summary>
	/// Speed rises by 10 units per second each frame until it reaches the cap for the current
	/// stance; from 0 at 60 fps it reaches 6 in about 36 frames.
	/// </summary>
	private void SpeedUp(){
		float _moveSpeed = bSquat ? squatMoveSpeed : normalMoveSpeed;
		if(moveSpeed >= _moveSpeed){
			moveSpeed = _moveSpeed;
		}else{
			moveSpeed += Time.deltaTime * 10;
		}
	}
	
	public void Jump(){
		// Ignored while squatting or while a jump is still in progress.
		if(!bSquat && !bJump){
			bJump = true;
			beginDoJump = Time.time;
		}
	}
	
	private void DoJump(){
		// For the first 0.3 s the controller is moved up by 7 units per second. Between 0.3 s and
		// 0.6 s nothing happens, and after 0.6 s the flag clears so that Jump can start again.
		if((Time.time - beginDoJump) < 0.3f){
			Vector3 velocity;
			velocity.x = velocity.z = 0;
			velocity.y = 7 * Time.deltaTime;
			cc.Move(velocity);
		}else if((Time.time - beginDoJump) > 0.6f){
			bJump = false;
		}
	}
	
	
	
	
	/// <summary>
	/// Horizontal distance only; for example (0,5,0) and (3,0,4) give 5.
	/// </summary>
	protected float Distance2Pos(Vector3 pos1,Vector3 pos2){
		pos1.y = pos2.y = 0f;
		return Vector3.Distance(pos1,pos2);
	}
}
