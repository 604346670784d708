/*
 * Drives one zombie enemy on top of RoleImp. Start fills the animation lists for its zType, and
 * each unpaused Update first forces the egg or destroy-object states, then lets UpdateRole play
 * the state's animation and run the matching override below. States run from hiding or wandering,
 * through seeing the player, to melee in range, timed searching when out of range, and attacks on
 * the destroy object or egg. Hits arrive through RoleImp.ApplyDamage into Killed, which subtracts
 * blood and, at zero, credits the current mode's manager and enters Die.
 */
using UnityEngine;


public class ZombieQ : RoleImp {
	private ZType zType = ZType.Doctor;
	private GameObject destroyPos;
	// Use this for initialization
	void Start () {
		// zType is read only here, so SetZType must run before Start or the Doctor set is used.
		StartRole();
		//添加不同类型动画
		switch(zType){
		case ZType.Doctor: AddDoctorAnims();break;
		case ZType.Fat: AddFatAnims();break;
		case ZType.Girl: AddGirlAnims();break;
		case ZType.Skeleton: AddSkeletonAnims();break;
		case ZType.Terror: AddTerrorAnims();break;
		case ZType.Boss: AddBossAnims();break;
		}
		// Must follow the adds, since it copies walk, run and shoot names into the combined lists;
		// a state whose list is empty plays nothing. With no walk- or run-shoot names added,
		// Fighting draws only shoot clips, which stop the agent.
		AnimAddOk();
		SetAttackforce(10f);
	}
	
	
	/// <summary>
	/// Adds the doctor anims.
	/// </summary>
	private void AddDoctorAnims(){
		AddAnimName(RoleAnim.IdleAnim,"idle");
		AddAnimName(RoleAnim.DieAnim,"death1");
		AddAnimName(RoleAnim.DieAnim,"death2");
		AddAnimName(RoleAnim.RunAnim,"run");
		AddAnimName(RoleAnim.WalkAnim,"walk");
		AddAnimName(RoleAnim.ShootAnim,"shoot1");
		AddAnimName(RoleAnim.ShootAnim,"shoot2");
		AddAnimName(RoleAnim.ShootAnim,"shoot3");
	}
	
	/// <summary>
	/// Adds the skeleton anims.
	/// </summary>
	private void AddSkeletonAnims(){
		AddAnimName(RoleAnim.IdleAnim,"idle");
		AddAnimName(RoleAnim.DieAnim,"death1");
		AddAnimName(RoleAnim.DieAnim,"death2");
		AddAnimName(RoleAnim.RunAnim,"run");
		AddAnimName(RoleAnim.WalkAnim,"walk");
		AddAnimName(RoleAnim.ShootAnim,"shoot1");
		AddAnimName(RoleAnim.ShootAnim,"shoot2");
		AddAnimName(RoleAnim.ShootAnim,"shoot3");
	}
	
	/// <summary>
	/// Adds the girl anims.
	/// </summary>
	private void AddGirlAnims(){
		AddAnimName(RoleAnim.IdleAnim,"idle");
		AddAnimName(RoleAnim.DieAnim,"death1");
		AddAnimName(RoleAnim.DieAnim,"death2");
		AddAnimName(RoleAnim.RunAnim,"run");
		AddAnimName(RoleAnim.WalkAnim,"walk");
		AddAnimName(RoleAnim.ShootAnim,"shoot1");
		AddAnimName(RoleAnim.ShootAnim,"shoot2");
		AddAnimName(RoleAnim.ShootAnim,"shoot3");
		AddAnimName(RoleAnim.ShootAnim,"shoot4");
	}
	
	/// <summary>
	/// Adds the fat anims.
	/// </summary>
	private void AddFatAnims(){
		AddAnimName(RoleAnim.IdleAnim,"idle");
		AddAnimName(RoleAnim.DieAnim,"death1");
		AddAnimName(RoleAnim.DieAnim,"death2");
		AddAnimName(RoleAnim.RunAnim,"run");
		AddAnimName(RoleAnim.WalkAnim,"walk");
		AddAnimName(RoleAnim.ShootAnim,"shoot1");
		AddAnimName(RoleAnim.ShootAnim,"shoot2");
		AddAnimName(RoleAnim.ShootAnim,"shoot3");
	}
	
	/// <summary>
	/// Adds the terror anims.
	/// </summary>
	private void AddTerrorAnims(){
		AddAnimName(RoleAnim.IdleAnim,"idle");
		AddAnimName(RoleAnim.DieAnim,"death1");
		AddAnimName(RoleAnim.DieAnim,"death2");
		AddAnimName(RoleAnim.RunAnim,"run");
		AddAnimName(RoleAnim.WalkAnim,"walk");
		AddAnimName(RoleAnim.ShootAnim,"shoot1");
		AddAnimName(RoleAnim.ShootAnim,"shoot2");
		AddAnimName(RoleAnim.ShootAnim,"shoot3");
	}
	
	/// <summary>
	/// Adds the boss anims.
	/// </summary>
	private void AddBossAnims(){
		AddAnimName(RoleAnim.IdleAnim,"idle");
		AddAnimName(RoleAnim.IdleAnim,"idle2");
		AddAnimName(RoleAnim.DieAnim,"death");
		AddAnimName(RoleAnim.RunAnim,"run");
		AddAnimName(RoleAnim.WalkAnim,"walk");
		AddAnimName(RoleAnim.ShootAnim,"shoot1");
		AddAnimName(RoleAnim.ShootAnim,"shoot2");
		AddAnimName(RoleAnim.ShootAnim,"shoot3");
	}
	
	// Update is called once per frame
	void Update () {
        // While paused, UpdateRole is skipped, so neither animation nor AI advances.
        if (GameData.gameState != GameState.QPAUSE)
        {
            // An egg on the field pulls every zombie to it; once it is gone, zombies still in egg
            // states fall back to the destroy object.
            if (Egg.bHasEgg)
            {
                if (roleState != RoleState.FindingEggObj && roleState != RoleState.FightingEggObj)
                {
                    ChangeRoleState(RoleState.FindingEggObj);
                }
            }
            else
            {
                if (roleState == RoleState.FindingEggObj || roleState == RoleState.FightingEggObj)
                {
                    ChangeRoleState(RoleState.FindingDestroyObj);
                }
            }
            UpdateRole();
        }
	}
	
	protected override void PlayIdleAi(){
		// UpdateRole picks curAnim before the AI runs, so it stays null here only when the state's
		// animation list is empty.
		if(curAnim == null){
			return ;
		}
		if(CanSeeTarget(towardPlayer)){
			ChangeRoleState(RoleState.Fighting);
			RandomDestination();
		}
		else{
			ChangeRoleState(RoleState.Hide);
			//寻找隐蔽点
			destination = hidePoints[Random.Range(0, hidePoints.Length)].transform.position;
		}
	}
	
	protected override void PlayHideAi(){
		if(curAnim == null){
			return ;
		}
		//移动逻辑
		man.SetDestination(destination);
		// Distances ignore height; with the default 1.5, a point 1.2 units away counts as reached.
		if(Distance2Pos(transform.position,man.destination)<=REACHTARGETDISTANCE){//到达隐蔽点
			//播放随机等待攻击设置动作
			ChangeRoleState(RoleState.ReadyFight);
			Debug.Log("PlayHideAi ChangeRoleState");
		}
		//检测是否看到玩家
		if(NoObstacle()){
			// Runs after the arrival check, so seeing the player in the same frame overrides
			// ReadyFight with Fighting.
			if(CanSeeTarget(towardPlayer)){
				//看的到
				ChangeRoleState(RoleState.Fighting);//转变状态
				RandomDestination();//随机选取行进路径
			}
		}
	}
	
	protected override void PlayFightingAi(){
		if(curAnim == null){
			return ;
		}
		// TowardTarget turns one slerp step per frame and reports facing once the yaw moved by no
		// more than 0.1 degrees.
		bool bTowardPlayer = TowardTarget(towardPlayer);
			if(NearTarget(towardPlayer)){
				if(bTowardPlayer){
					// Zero means the attack timer is idle. With interval 0.1 started at t=5.0,
					// ApplyDamage with attackforce 10 goes out on the first frame at t of 5.1 or
					// later. The field is shared with the other attacks and is not cleared when
					// leaving.
					if(beginAttackTime == 0){
						beginAttackTime = Time.time;
					}
					if(Time.time - beginAttackTime >= attackTimeInterval){
						playerObj.SendMessage("ApplyDamage",attackforce,SendMessageOptions.DontRequireReceiver);
						beginAttackTime = Time.time;
					}
				}
			}else{
				//追寻目标
				ChangeRoleState(RoleState.FindingPlayer);
				// Integer Random.Range returns 1 to 99, so roleAi acts as a chase percentage: at
				// 30, 30 of 99 rolls aim at the player's spot; left at 0, a random point is always
				// chosen.
				if(Random.Range(1,100) <= roleAi){				
					destination = playerObj.position;
				}else{
					RandomDestination();
				}
			}
	}
	
	protected override void PlayReadyFightAi(){
		if(curAnim == null){
			return ;
		}
		// Holds position every frame until the player comes into view.
		man.Stop();//终止NavMeshAgent行走
		//看到玩家
		if(CanSeeTarget(towardPlayer)){
			ChangeRoleState(RoleState.Fighting);//转变状态
		}
	}
	
	protected override void PlayRandomWalkAi(){
		man.SetDestination(destination);
		if(Distance2Pos(transform.position,man.destination)<=REACHTARGETDISTANCE){
			RandomDestination();
		}
		if(CanSeeTarget(towardPlayer)){
			ChangeRoleState(RoleState.Fighting);
		}
	}
	
	protected override void PlayFindingPlayerAi(){
		// Zero marks no running search period; each lasts a random 3 to 10 seconds, and clearing
		// curAnim on expiry makes PlayAnim draw a fresh walk or run clip.
		if(startTime == 0){
			startTime = Time.time;
			TIMELONG = Random.Range(3f,10f);
		}
		if(Time.time - startTime>=TIMELONG){
			startTime = 0;
			findingPlayerCount++;
			curAnim = null;
			RandomDestination();
		}
		
		// During the first three periods the zombie roams random points unless it sees the player;
		// after the third expiry, or while visible, it heads for playerObj. startTime is not
		// cleared when leaving this state.
		if(findingPlayerCount<3 && !CanSeeTarget(towardPlayer)){
			if(NearDestination()){
				RandomDestination();
			}
			man.SetDestination(destination);
			
		}else{
			man.SetDestination(playerObj.position);
		}
		
		if(NearTarget(towardPlayer)){
			// Reaching melee range restarts the three-period allowance.
			findingPlayerCount = 0;
			ChangeRoleState(RoleState.Fighting);
			RandomDestination();
		}
	}
	
	protected override void PlayFightingDestroyAi(){
		if(curAnim == null){
			return ;
		}
		// Same timing as the player attack, but each tick takes attackforce from the shared
		// crystalBlood: at 10 every 0.1 s, 100 points last at least one second of contact.
		bool bTowardTarget = TowardTarget(ZombieQModeManager.destroyObjPos.transform);
			if(NearTarget(ZombieQModeManager.destroyObjPos.transform)){
				if(bTowardTarget){
					if(beginAttackTime == 0){
						beginAttackTime = Time.time;
					}
					if(Time.time - beginAttackTime >= attackTimeInterval){
						ZombieQModeManager.crystalBlood -= attackforce;
						beginAttackTime = Time.time;
					}
				}
			}else{
				//追寻目标
				ChangeRoleState(RoleState.FindingDestroyObj);
			}
	}
	
	protected override void PlayFightingEggAi(){
		if(curAnim == null){
			return ;
		}
		// Turns and times against the egg like the other attacks; leaving range returns to
		// FindingEggObj.
		bool bTowardEgg = TowardTarget(Egg.eggTran);
				Debug.Log("bTowardEgg:"+bTowardEgg);
			if(NearTarget(Egg.eggTran)){
				Debug.Log("NearTarget(Egg.eggTran)");
				if(bTowardEgg){
					if(beginAttackTime == 0){
						beginAttackTime = Time.time;
					}
					if(Time.time - beginAttackTime >= attackTimeInterval){
						beginAttackTime = Time.time;
					}
				}
			}else{
				Debug.Log("NOT NearTarget(Egg.eggTran)");
				//追寻目标
				ChangeRoleState(RoleState.FindingEggObj);
			}
	}
	
	protected override void PlayFindingDestroyAi(){
		man.SetDestination(ZombieQModeManager.destroyObjPos.transform.position);
		if(NearTarget(ZombieQModeManager.destroyObjPos.transform)){
			ChangeRoleState(RoleState.FightingDestroyObj);
		}
		
		// Checked after the arrival test, so a player within 4 flat units pulls the zombie off the
		// destroy object into Fighting.
		if(NearTarget(towardPlayer,4)){
			ChangeRoleState(RoleState.Fighting);
		}
	}
	
	protected override void PlayFindingEggAi(){
		man.SetDestination(Egg.eggTran.position);
		if(NearTarget(Egg.eggTran)){
			ChangeRoleState(RoleState.FightingEggObj);
		}
	}
	

	
	/// <summary>
	/// Sets the type of the z.
	/// </summary>
	/// <param name='zt'>
	/// Zt.
	/// </param>
	public void SetZType(ZType zt){
		zType = zt;
	}
	
	/// <summary>
	/// ApplyDamage calls this only while alive and after switching to Fighting; the mode decides
	/// which manager gets the counts and which check is broadcast.
	/// </summary>
	protected override void Killed(bool bHitHead){
		Debug.Log(GameData.curMode);
		if(GameData.curMode == GameMode.EliteMode){
			KilledEliteMode(bHitHead);
		}else{
			KilledZombieMode(bHitHead);
		}
	}
	
	/// <summary>
	/// Killeds the zombie mode.
	/// </summary>
	/// <param name='bHitHead'>
	/// If set to <c>true</c> b hit head.
	/// </param>
	private void KilledZombieMode(bool bHitHead){
		Debug.Log(defense);
		if(bHitHead){
			// Damage is gun power times defense, doubled for the head: power 50 with defense 0.1
			// takes 5 or 10 from the starting 100.
			blood -= 2*GameData.gunsAttackPower[GameData.curSelectedGun]*defense;
		}else{
			blood -= GameData.gunsAttackPower[GameData.curSelectedGun]*defense;
		}
		Debug.Log(GameData.curSelectedGun);
		Debug.Log(GameData.gunsAttackPower[GameData.curSelectedGun]);
		if(blood>0){
			// The bar receives a 0 to 1 fraction, so blood 75 sends 0.75.
			Messenger<float>.Broadcast("showEnemyBlood",0.01f*blood);
		}else{
			blood = 0f;
			//记录角色死亡之前造成的爆头
			if(bHitHead){
				//记录角色死亡之前造成的爆头
				rewardCoins = (int)(1.5f*rewardCoins);
				Messenger.Broadcast("ShowHeadShot");
				ZombieQModeManager.headshots++;
				Messenger.Broadcast("PlayNiceSound");
			}
			Messenger<float>.Broadcast("showEnemyBlood",0f);
			gameObject.tag = "GangstersDeath";
			man.Stop();
			//记录角色死亡之前造成的钻石
			ZombieQModeManager.totalRewardCoins+=rewardCoins;
			//记录角色死亡之前造成的死亡
			if(man){
				Destroy(man);
				man = null;
			}
			ZombieQModeManager.killedCount++;
			// Die has no case in PlayAi, so no AI method touches the destroyed agent afterwards,
			// while PlayAnim still plays a death clip.
			ChangeRoleState(RoleState.Die);
			//检查死亡
			Messenger.Broadcast("CheckQZombies");
		}
	}
	
	/// <summary>
	/// Killeds the elite mode.
	/// </summary>
	/// <param name='bHitHead'>
	/// If set to <c>true</c> b hit head.
	/// </param>
	private void KilledEliteMode(bool bHitHead){
		// Same damage, reward and death steps as KilledZombieMode, credited to EliteQModeManager
		// and ending with a CheckQAndC broadcast.
		if(bHitHead){
			blood -= 2*GameData.gunsAttackPower[GameData.curSelectedGun]*defense;
		}else{
			blood -= GameData.gunsAttackPower[GameData.curSelectedGun]*defense;
		}
		
		if(blood>0){
			Messenger<float>.Broadcast("showEnemyBlood",0.01f*blood);
		}else{
			blood = 0f;
			//记录角色死亡之前造成的爆头
			if(bHitHead){
				//记录角色死亡之前造成的爆头
				rewardCoins = (int)(1.5f*rewardCoins);
				Messenger.Broadcast("ShowHeadShot");
				EliteQModeManager.headshots++;
				Messenger.Broadcast("PlayNiceSound");
			}
			Messenger<float>.Broadcast("showEnemyBlood",0f);
			gameObject.tag = "GangstersDeath";
			man.Stop();
			//记录角色死亡之前造成的钻石
			EliteQModeManager.totalRewardCoins+=rewardCoins;
			//记录角色死亡之前造成的死亡
			if(man){
				Destroy(man);
				man = null;
			}
			EliteQModeManager.killedCount++;
			ChangeRoleState(RoleState.Die);
			//检查死亡
			Messenger.Broadcast("CheckQAndC");
		}
	}
}
