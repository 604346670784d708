/*
 * Receives the playAnimByName message RoleImp sends when its chosen clip changes; death clips play
 * once, all others loop.
 */
using UnityEngine;

public class ZombieQAnim : MonoBehaviour {
	private AnimationState shoot; 
	private float shootTime = 0f;
	private string preAnimName = string.Empty;
	// Use this for initialization
	void Start () {
		animation.Stop();
		animation.wrapMode = WrapMode.Once;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void playAnimByName(string animName){
		if(animName.StartsWith("death")){
			animation[animName].wrapMode = WrapMode.Once;
			animation.CrossFade(animName);
		}else{
			// A looping clip is restarted only when the name changed or playback stopped.
			if(!animName.Equals(preAnimName) || !animation.isPlaying){
				animation[animName].wrapMode =  WrapMode.Loop;	//动作循环播放
				animation.CrossFade(animName);
			}
		}
		preAnimName = animName;
	}
	
}
