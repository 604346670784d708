using UnityEngine;
using System.Collections;

/// <summary>
/// 角色的生物逻辑实现.
/// </summary>
public class RoleImp : MonoBehaviour {
	
	/// <summary>
	/// 实体角色的状态.
	/// </summary>
	public RoleState roleState;
	
	/// <summary>
	/// 寻路代理.
	/// </summary>
	protected NavMeshAgent man;
	
	/// <summary>
	/// 当前动作名称.
	/// </summary>
	public string curAnim = null;
	
	/// <summary>
	/// 朝向玩家目标.
	/// </summary>
	public  static Transform towardPlayer;
	
	/// <summary>
	/// 存储动作名称的队列（闲置）.
	/// </summary>
	public ArrayList idleAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 存储动作名称的队列（走）.
	/// </summary>
	protected ArrayList walkAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 存储动作名称的队列（跑）.
	/// </summary>
	protected ArrayList runAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 存储动作名称的队列（走攻）.
	/// </summary>
	protected ArrayList walkShootAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 存储动作名称的队列（跑攻）.
	/// </summary>
	protected ArrayList runShootAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 存储动作名称的队列（攻击）.
	/// </summary>
	protected ArrayList shootAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 存储动作名称的队列（装弹）.
	/// </summary>
	protected ArrayList reloadAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 存储动作名称的队列（死）.
	/// </summary>
	protected ArrayList dieAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 存储动作名称的队列（走、跑）.
	/// </summary>
	protected ArrayList walkRunAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 存储动作名称的队列（走、跑、停下攻击）.
	/// </summary>
	protected ArrayList walkRunStopShootAnimArrayList = new ArrayList();
	
	/// <summary>
	/// 上一个播放的动作名称.
	/// </summary>
	private string prePlayAnimName = string.Empty;
	
	/// <summary>
	/// 角色的行走速度.
	/// </summary>
	protected float walkSpeed = 1.7f;
	
	/// <summary>
	/// 角色的奔跑速度.
	/// </summary>
	protected float runSpeed = 4f;
	
	/// <summary>
	/// 目标寻路位置.
	/// </summary>
	protected Vector3 destination = Vector3.zero;
	
	/// <summary>
	/// 每次攻击间隔.
	/// </summary>
	protected float attackTimeInterval = 0.1f;
	
	/// <summary>
	/// 自身攻击力.
	/// </summary>
	protected float attackforce = 1f;
	
	/// <summary>
	/// 玩家的Tag.
	/// </summary>
	private static string playerTag;
	
	/// <summary>
	/// 朝向玩家目标的Tag.
	/// </summary>
	private static string towardTag;
	
	/// <summary>
	/// Timestamp of the last hit dealt; zero means no attack cycle has started, so the first hit
	/// waits one full attackTimeInterval after contact.
	/// </summary>
	protected float beginAttackTime = 0;
	
	protected float roleAi;
	
	/// <summary>
	/// Start of the current search spell in FindingPlayer; zero means not started, and TIMELONG is
	/// re-rolled each time it restarts.
	/// </summary>
	protected float startTime = 0;
	protected float TIMELONG = 5.5f;
	
	/// <summary>
	/// 攻击的目标.
	/// </summary>
	public static Transform playerObj = null;
	
	/// <summary>
	/// Counts finished search spells; from three on, the search heads straight for the player
	/// instead of random points.
	/// </summary>
	protected float findingPlayerCount;
	
	/// <summary>
	/// 玩家随机取种族.
	/// </summary>
	protected float hitPlayRandom = 1f;
	
	protected GameObject[] rolePoints;
	protected GameObject[] hidePoints;
	
	/// <summary>
	/// True while a non-moving animation plays, so reload logic does not call SetDestination and
	/// turn the body mid-animation.
	/// </summary>
	protected bool bStatic = true;
	
	/// <summary>
	/// 角色的血量.
	/// </summary>
	protected float blood = 100f;
	
	/// <summary>
	/// 角色的物理防护.
	/// </summary>
	protected float defense = 0.1f;
	
	/// <summary>
	/// 玩家可见角色动态障碍物检测层.
	/// </summary>
	public LayerMask layerMask;
	
	/// <summary>
	/// 角色的头部.
	/// </summary>
	public Transform headObj;
	
	/// <summary>
	/// 角色死亡时候杀死的奖励.
	/// </summary>
	protected int rewardCoins = 10;
	
	/// <summary>
	/// 到达目的地的距离限定.
	/// </summary>
	protected float REACHTARGETDISTANCE = 1.5f;
	
	
	void Start () {
		StartRole();
		Debug.Log("RoleImpStart");
	}

	void Update () {
		UpdateRole();
		Debug.Log("RoleImpUpdate");
	}
	
	/// <summary>
	/// Point arrays are looked up by tag once per map suffix; both must be non-empty or
	/// RandomDestination will index out of range.
	/// </summary>
	protected void StartRole(){
		if( rolePoints == null){
			rolePoints = GameObject.FindGameObjectsWithTag("GangstersPoint"+GameData.curMap);
			
		}
		if( hidePoints == null){
			hidePoints = GameObject.FindGameObjectsWithTag("GangstersHidePoint"+GameData.curMap);
		}
		Debug.Log(hidePoints.Length);
		Debug.Log(rolePoints.Length);
		man = GetComponent<NavMeshAgent>();
		RandomDestination();
	}
	
	/// <summary>
	/// Player and toward targets are static, so the first role to run fills them for every role;
	/// the tags must be set before the first Update.
	/// </summary>
	protected void UpdateRole(){
		if(!playerObj){
			playerObj = GameObject.FindGameObjectWithTag(playerTag).transform;
		}
		if(!towardPlayer){
			towardPlayer = GameObject.FindGameObjectWithTag(towardTag).transform;
		}
		
		// Animation runs before AI so the AI sees the animation chosen this frame; most AI states
		// wait until curAnim is non-null.
		PlayAnim();
		PlayAi();
	}
	
	/// <summary>
	/// 播放AI逻辑.
	/// </summary>
	private void PlayAi(){
		switch(roleState){
		case RoleState.Idle:PlayIdleAi();break;
		case RoleState.Hide:PlayHideAi();break;
		case RoleState.RandomWalk:PlayRandomWalkAi();break;
		case RoleState.ReadyFight:PlayReadyFightAi();break;
		case RoleState.Fighting:PlayFightingAi();break;
		case RoleState.FindingPlayer:PlayFindingPlayerAi();break;
		case RoleState.Reload:PlayReloadAi();break;
		case RoleState.FightingDestroyObj:PlayFightingDestroyAi();break;
		case RoleState.FightingEggObj:PlayFightingEggAi();break;
		case RoleState.FindingDestroyObj:PlayFindingDestroyAi();break;
		case RoleState.FindingEggObj:PlayFindingEggAi();break;
		}
	}
	
	/// <summary>
	/// 播放攻击破坏物的AI.
	/// </summary>
	protected virtual void PlayFightingDestroyAi(){
			Debug.Log("PlayFightingDestroyAi");
	}
	
	/// <summary>
	/// 播放攻击鸡蛋AI.
	/// </summary>
	protected virtual void PlayFightingEggAi(){
			Debug.Log("PlayFightingEggAi");
	}
	
	/// <summary>
	/// 播放找解构AI.
	/// </summary>
	protected virtual void PlayFindingDestroyAi(){
		Debug.Log("PlayFindingDestroyAi");
	}
	
	/// <summary>
	/// 播放找鸡蛋AI.
	/// </summary>
	protected virtual void PlayFindingEggAi(){
		Debug.Log("PlayFindingEggAi");
	}
	
	/// <summary>
	/// 播放闲置AI.
	/// </summary>
	protected virtual void PlayIdleAi(){
		Debug.Log("PlayIdleAi");
	}
	
	/// <summary>
	/// 播放躲避AI.
	/// </summary>
	protected virtual void PlayHideAi(){
		Debug.Log("PlayHideAi");
	}
	
	/// <summary>
	/// 播放战斗AI.
	/// </summary>
	protected virtual void PlayFightingAi(){
		Debug.Log("PlayFightingAi");
	}
	
	/// <summary>
	/// 播放准备战斗AI.
	/// </summary>
	protected virtual void PlayReadyFightAi(){
		Debug.Log("PlayReadyFightAi");
	}
	
	/// <summary>
	/// 播放随即行走AI.
	/// </summary>
	protected virtual void PlayRandomWalkAi(){
		Debug.Log("PlayRandomWalkAi");
	}
	/// <summary>
	/// 播放寻找玩家AI.
	/// </summary>
	protected virtual void PlayFindingPlayerAi(){
		Debug.Log("PlayFindingPlayerAi");
	}
	
	/// <summary>
	/// 播放装弹AI.
	/// </summary>
	protected virtual void PlayReloadAi(){
		if(!bStatic){
			//移动逻辑.静态逻辑(装弹，死亡）不需要移动.避免NavAgent能让自己转身导致装弹突然转身问题
			man.SetDestination(destination);	
			if(Distance2Pos(transform.position,man.destination)<=REACHTARGETDISTANCE){
				RandomDestination();
			}
		}
	}
	
	/// <summary>
	/// 播放动作.
	/// </summary>
	private void PlayAnim(){
		switch(roleState){
		case RoleState.Idle:PlayAnim(idleAnimArrayList);break;
		case RoleState.Hide:PlayAnim(walkRunAnimArrayList);break;
		case RoleState.RandomWalk:PlayAnim(walkRunAnimArrayList);break;
		case RoleState.ReadyFight:PlayAnim(idleAnimArrayList); break;
		case RoleState.Fighting:PlayAnim(walkRunStopShootAnimArrayList);break;
		case RoleState.FightingDestroyObj:PlayAnim(walkRunStopShootAnimArrayList);break;
		case RoleState.FightingEggObj:PlayAnim(walkRunStopShootAnimArrayList);break;
		case RoleState.FindingPlayer:PlayAnim(walkRunAnimArrayList);break;
		case RoleState.FindingDestroyObj:PlayAnim(walkRunAnimArrayList);break;
		case RoleState.FindingEggObj:PlayAnim(walkRunAnimArrayList);break;
		case RoleState.Reload:PlayAnim(reloadAnimArrayList);break;
		case RoleState.Die:PlayAnim(dieAnimArrayList);break;
		}
	}
	
	/// <summary>
	/// 播放指定动作队列动作.
	/// </summary>
	/// <param name='animList'>
	/// Anim list.
	/// </param>
	private void PlayAnim(ArrayList animList){
		// An empty list leaves curAnim unchanged, so states without animations keep whatever was
		// last set.
		if(animList.Count<=0){
			return;
		}
		//随机一个待动作
		if(curAnim == null){
			curAnim = (string)animList[Random.Range(0,animList.Count)];
		}
		// Only a change of animation name reaches the agent and the receiver, so a state can call
		// this every frame cheaply.
		if(prePlayAnimName.Equals(curAnim)){
			return ;
		}
		prePlayAnimName = curAnim;
		//设定行走或者奔跑
		if(curAnim.StartsWith("run")){
			man.speed = runSpeed;
			bStatic = false;
		}else if(curAnim.StartsWith("walk")){
			man.speed = walkSpeed;
			bStatic = false;
		}else{
			//站住,以免站定破坏原动作
			if(man!=null){
				man.Stop();
			}
			//setDestination会让自己转身,从而可能影响动作，所以设定为静态动作，以保证动作原样。避免意外
			bStatic = true;
		}
		//播放动作
		SendMessage("playAnimByName",curAnim,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// 重置动作.
	/// </summary>
	public void ResetAnim(){
		curAnim = null;
	}
	
	/// <summary>
	/// 设置动作.
	/// </summary>
	/// <param name='anim'>
	/// Anim.
	/// </param>
	public void SetAnim(string anim){
		curAnim = anim;
	}
	
	/// <summary>
	/// 设置目标的状态.
	/// </summary>
	/// <param name='rs'>
	/// Rs.
	/// </param>
	public void SetRoleState(RoleState rs){
		roleState = rs;
	}
	
	/// <summary>
	/// 设置移动速度.
	/// </summary>
	/// <param name='ms'>
	/// Ms.
	/// </param>
	public void SetMoveSpeed(Vector3 pos,float ms){
		man.speed = ms;
		man.SetDestination(pos);
	}
	
	/// <summary>
	/// 中止角色行走.
	/// </summary>
	public void Stop(){
		man.Stop();
	}
	
	/// <summary>
	/// Adds the name of the anim.
	/// Key
	/// </summary>
	/// <param name='ra'>
	/// Ra.
	/// </param>
	/// <param name='animName'>
	/// Anim name.
	/// </param>
	public void AddAnimName(RoleAnim ra,string animName){
		switch(ra){
		case RoleAnim.IdleAnim:idleAnimArrayList.Add(animName);break;
		case RoleAnim.WalkAnim:walkAnimArrayList.Add(animName);break;
		case RoleAnim.RunAnim:runAnimArrayList.Add(animName);break;
		case RoleAnim.WalkShootAnim:walkShootAnimArrayList.Add(animName);break;
		case RoleAnim.RunShootAnim:runShootAnimArrayList.Add(animName);break;
		case RoleAnim.ShootAnim:shootAnimArrayList.Add(animName);break;
		case RoleAnim.ReloadAnim:reloadAnimArrayList.Add(animName);break;
		case RoleAnim.DieAnim:dieAnimArrayList.Add(animName);break;
		}
	}
	
	/// <summary>
	/// 完成所有动作添加.
	/// </summary>
	public void AnimAddOk(){
		// Must be called once after all AddAnimName calls; calling it twice appends the walk, run
		// and shoot names again.
		for(int i=0;i<walkAnimArrayList.Count;i++){
			walkRunAnimArrayList.Add(walkAnimArrayList[i]);
		}
		for(int i=0;i<runAnimArrayList.Count;i++){
			walkRunAnimArrayList.Add(runAnimArrayList[i]);
		}
		for(int i=0;i<walkShootAnimArrayList.Count;i++){
			walkRunStopShootAnimArrayList.Add(walkShootAnimArrayList[i]);
		}
		for(int i=0;i<runShootAnimArrayList.Count;i++){
			walkRunStopShootAnimArrayList.Add(runShootAnimArrayList[i]);
		}
		for(int i=0;i<shootAnimArrayList.Count;i++){
			walkRunStopShootAnimArrayList.Add(shootAnimArrayList[i]);
		}
		
	}
	
	
	/// <summary>
	/// 动态障碍物检测.
	/// </summary>
	protected bool NoObstacle(){
		if(!towardPlayer){
			return false;
		}
        Vector3 headPos = towardPlayer.position;
		RaycastHit hit;
		// Any collider on layerMask between the head and the target counts as blocking.
		if(Physics.Linecast(headObj.position, headPos, out hit,layerMask)){
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// 玩家位置是否可见.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance can see target the specified target; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='target'>
	/// If set to <c>true</c> target.
	/// </param>
	public bool CanSeeTarget(Transform target){
		if(!target){
			return false;
		}
		//动态障碍物可视，且目标则在可视范围内
		if(NoObstacle()){
			// A positive dot product means the target is anywhere in the front half-space, a 180
			// degree view with no distance limit.
			Vector3 forward = transform.TransformDirection(Vector3.forward);
       		Vector3 targetDir = target.position - transform.position;
       	
			if(Vector3.Dot(forward, targetDir) > 0)
           	{
				return true;//看的到
			}
		}
		return false;
	}
	
	/// <summary>
	/// 是否距离目标很近.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance near target the specified target; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='target'>
	/// If set to <c>true</c> target.
	/// </param>
	public bool NearTarget(Transform target){
		if(!target){
			return false;
		}
		if(Distance2Pos(transform.position, target.position) < REACHTARGETDISTANCE){
			return true;
		}
		return false;
	}
	
	public bool NearTarget(Transform target,float distance){
		if(!target){
			return false;
		}
		if(Distance2Pos(transform.position, target.position) < distance){
			return true;
		}
		return false;
	}
	
	public bool NearDestination(){
		if(Distance2Pos(transform.position, destination) < REACHTARGETDISTANCE){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 是否朝向目标.
	/// </summary>
	public bool TowardTarget(Transform target){
		if(!target){
			return false;
		}
		// Turns the role a step toward the target each call and reports true once the yaw changed
		// by 0.1 degrees or less in that step.
		Quaternion targetRotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
		Vector3 oldRotate = transform.rotation.eulerAngles;
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 5);
		oldRotate -= transform.rotation.eulerAngles;
		if(Mathf.Abs(oldRotate.y)>0.1f)
		{
			return false;//未朝向
		}	
		return true;//转身完毕
	}
	
	/// <summary>
	/// 测距.用于检测NavMeshAgent.Remain时候不能取得正确平面距离的补充函数
	/// </summary>
	/// <returns>
	/// The to position.
	/// </returns>
	/// <param name='pos1'>
	/// Position1.
	/// </param>
	/// <param name='pos2'>
	/// Position2.
	/// </param>
	protected float Distance2Pos(Vector3 pos1,Vector3 pos2){
		// Heights are dropped so floor level does not count; for example (0,0,0) and (3,5,4) are 5
		// apart.
		pos1.y = pos2.y = 0;
		return Vector3.Distance(pos1, pos2);
	}
	
	/// <summary>
	/// 改变角色状态.
	/// </summary>
	/// <param name='rs'>
	/// Rs.
	/// </param>
	public void ChangeRoleState(RoleState rs){
		roleState = rs;
		// Clearing curAnim makes the next PlayAnim pick a fresh animation from the new state's
		// list.
		curAnim = null;
	}
	
	/// <summary>
	/// 获得一个随机的目标点.
	/// </summary>
	protected void RandomDestination(){
		// Random.Range(0,10) gives 0 to 9, so a hide point and a walk point each have an even
		// chance.
		if(Random.Range(0,10)<5){
			//获得随机隐蔽点
			destination = hidePoints[Random.Range(0, hidePoints.Length)].transform.position;
		}else{
			//获得随机行走点
			destination = rolePoints[Random.Range(0, rolePoints.Length)].transform.position;
		}
	}
	
	/// <summary>
	/// 设置玩家物体Transform.
	/// </summary>
	/// <param name='pobj'>
	/// Pobj.
	/// </param>
	public void SetPlayerObj(Transform pobj){
		playerObj = pobj;
	}
	
	/// <summary>
	/// 设置朝向玩家物体Transform.
	/// </summary>
	/// <param name='tobj'>
	/// Tobj.
	/// </param>
	public void SetTowardPlayer(Transform tobj){
		towardPlayer = tobj;
	}
	
	/// <summary>
	/// Sets the speed of the walk.
	/// </summary>
	/// <param name='ws'>
	/// Ws.
	/// </param>
	public void SetWalkSpeed(float ws){
		walkSpeed = ws;
	}
	
	/// <summary>
	/// Sets the speed of the running.
	/// </summary>
	/// <param name='rs'>
	/// Rs.
	/// </param>
	public void SetRunSpeed(float rs){
		runSpeed = rs;
	}
	
	/// <summary>
	/// Sets the destination.
	/// </summary>
	/// <param name='dvec'>
	/// Dvec.
	/// </param>
	public void SetDestination(Vector3 dvec){
		destination = dvec;
	}
	
	/// <summary>
	/// Sets the attack time interval.
	/// </summary>
	/// <param name='att'>
	/// Att.
	/// </param>
	public void SetAttackTimeInterval(float att){
		attackTimeInterval = att;	
	}
	
	/// <summary>
	/// Sets the attackforce.
	/// </summary>
	/// <param name='af'>
	/// Af.
	/// </param>
	public void SetAttackforce(float af){
		attackforce = af;
	}
	
	/// <summary>
	/// Sets the role ai.
	/// </summary>
	/// <param name='ra'>
	/// Ra.
	/// </param>
	public void SetRoleAi(float ra){
		roleAi = ra;
	}
	
	/// <summary>
	/// Sets the player tag.
	/// </summary>
	/// <param name='ptag'>
	/// Ptag.
	/// </param>
	public void SetPlayerTag(string ptag){
		playerTag = ptag;	
	}
	
	/// <summary>
	/// Sets the towardplayer object determined by tag.
	/// </summary>
	/// <param name='ttag'>
	/// Ttag.
	/// </param>
	public void SetTowardTag(string ttag){
		towardTag = ttag;
	}
	
	/// <summary>
	/// Sets the hit play random.
	/// </summary>
	/// <param name='hpr'>
	/// Hpr.
	/// </param>
	public void SetHitPlayRandom(float hpr){
		hitPlayRandom = hpr;
	}
	
	/// <summary>
	/// Sets the reach target distance.
	/// </summary>
	/// <param name='rtd'>
	/// Rtd.
	/// </param>
	public void SetReachTargetDistance(float rtd){
		REACHTARGETDISTANCE = rtd;
	}
	
	/// <summary>
	/// Sets the reward coins.
	/// </summary>
	/// <param name='rc'>
	/// Rc.
	/// </param>
	public void SetRewardCoins(int rc){
		rewardCoins = rc;
	}
	
	/// <summary>
	/// Gets the defense.
	/// </summary>
	/// <returns>
	/// The defense.
	/// </returns>
	public float GetDefense(){
		return defense;	
	}
	
	/// <summary>
	/// Sets the defense.
	/// </summary>
	/// <param name='df'>
	/// Df.
	/// </param>
	public void SetDefense(float df){
		defense = df;
	}
	
	/// <summary>
	/// Applies the damage.
	/// </summary>
	/// <param name='bHitHead'>
	/// If set to <c>true</c> b hit head.
	/// </param>
	public void ApplyDamage(bool bHitHead){
		// Any hit on a living role switches it to Fighting before the damage is applied.
		if(roleState != RoleState.Die ){
			if(roleState != RoleState.Fighting){
				ChangeRoleState(RoleState.Fighting);
			}
			Killed(bHitHead);
		}
	}
	
	/// <summary>
	/// Killed the specified bHitHead.
	/// </summary>
	/// <param name='bHitHead'>
	/// If set to <c>true</c> b hit head.
	/// </param>
	protected virtual void Killed(bool bHitHead){
	}
}
