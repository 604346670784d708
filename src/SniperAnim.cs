using UnityEngine;

/// <summary>
/// 狙击枪动作控制.
/// </summary>
public class SniperAnim : MonoBehaviour {
	
	public GameObject gun ;
	private float preShootTime = 0;
	/// <summary>
	/// 射击.
	/// </summary>
	private bool bShoot = true;
	void Awake() {
		animation.Stop();
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Once the view-model animation ends, shooting is allowed again and the parent is told.
		if(!bShoot && !animation.isPlaying){
			bShoot = true;
			gameObject.SendMessageUpwards("setShoot",true);
		}
	}
	
	/// <summary>
	/// 闲置.
	/// </summary>
	public void idle() {
		animation.CrossFade("idle");
	}
	
	/// <summary>
	/// 装弹.
	/// </summary>
	public void reload() {
		if(GameData.curSelectedGun == (int)GUNS.BOMB){
			bShoot = false;
			return;
		}
		if(GameData.curSelectedGun == (int)GUNS.SPAS12)
		{
		
			bShoot = true;
			// Insert sounds play during the reload animation at 0.1 s and 0.6 s, and m3draw ends
			// it at 1.5 s.
			Invoke("m3Insert",0.1f);
			Invoke("m3Insert",0.6f);
			animation.Play("reload");
			Invoke("m3draw",1.5f);
		}else{
			bShoot = false;
			animation.Play("reload");
		}
	}
	
	/// <summary>
	/// 抬枪.
	/// </summary>
	public void draw() {
		if(GameData.curSelectedGun == (int)GUNS.BOMB){
			DeployBomb();
			return;
		}
		if(name.StartsWith("v_m249")){
			Player.ShootingInterval = 0.067f;
		}else if(name.Equals("v_sfgun")){
			// The shot interval scales with the shoot1 clip length; a 1 s clip gives 0.11 s here
			// and 0.22 s in the default case.
			Player.ShootingInterval = animation["shoot1"].clip.length*0.11f;
		}else if("v_spas12ex2_2".Equals(name)){
			Player.ShootingInterval = animation["shoot1"].clip.length*0.66f;
		}else{
			Player.ShootingInterval = animation["shoot1"].clip.length*0.22f;
		}
		bShoot = false;
		animation.Play("draw");
	}
	
	/// <summary>
	/// 开枪.
	/// </summary>
	public void shoot1() {
		if(GameData.curSelectedGun == (int)GUNS.BOMB){
			PullinBomb();
			return;
		}
		bShoot = false;
		animation.Stop();
		animation["shoot1"].speed = 1.0f;
		animation.Play("shoot1");
	}
	
	/// <summary>
	/// 重复射击.
	/// </summary>
	public void shoot1Loop() {
	}
	
	
	
	
	
	/// <summary>
	/// 快速射击.
	/// </summary>
	public void shootFast() { 
		if (animation.IsPlaying ("shootfast")) {
			return;
		}
		
		// PingPong plays the clip forward and back continuously, so the IsPlaying check above
		// prevents restarting it each call.
		animation["shootfast"].wrapMode = WrapMode.PingPong;
		animation["shootfast"].speed = 2.5f;
		animation.Play("shootfast");
		
	}
	
	/// <summary>
	/// 射击枪内无弹.
	/// </summary>
	public void shootEmpty() {
	}
	
	private void PullinBomb() {
		animation["pullpin"].speed = 1.0f;
		animation.Play("pullpin");
		
		// Grenade sequence: pullpin, throw after 0.6 s, deploy after a further 0.5 s.
		Invoke("throwBomb",0.6f);
		
	}
	private void throwBomb(){
		animation["throw"].speed = 1.0f;
		animation.Play("throw");
		
		Invoke("DeployBomb",0.5f);
	}
	
	/// <summary>
	/// Deploys the bomb.
	/// </summary>
	private void DeployBomb() {
		bShoot = false;
		animation.Play("deploy");
	}
	
	/// <summary>
	/// Boltpull sound.
	/// </summary>
	public void BoltpullSound() {
	}
	
	/// <summary>
	/// M3s the draw.
	/// </summary>
	public void m3draw() {
		SendMessageUpwards("BoltpullSound",SendMessageOptions.DontRequireReceiver);
		bShoot = false;
	}
	
	/// <summary>
	/// M3s the insert.
	/// </summary>
	public void m3Insert() {
		SendMessageUpwards("InsertshellSound");
	}
}
