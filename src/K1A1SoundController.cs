/*
 * Plays this weapon's sounds through one AudioSource that Awake adds to the GameObject, and only
 * while GameData.isSound is on. A reload plays clip-out, then clip-in at 1.0 seconds, then the
 * bolt pull at 1.8 seconds. BoltpullSound plays initboltpull first and then the regular bolt pull
 * 0.8 seconds later.
 */
using UnityEngine;

public class K1A1SoundController : MonoBehaviour {
	public AudioClip Shoot;
	
	private AudioSource gunAudio;
	
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	public AudioClip initboltpull;
	
	// Use this for initialization
	void Awake () {
		gunAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio.loop = false;
		gunAudio.playOnAwake = false;
		gunAudio.clip = Shoot;
		gunAudio.volume = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShootSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = Shoot;
		gunAudio.Play();
	}
	public void ClipSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = clipout;
		gunAudio.Play();
		Invoke("ClipInSound",1.0f);
	}
	public void ClipInSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = clipin;
		gunAudio.Play();
		// The reload chain goes to BoltpullSound2, so it plays only the regular bolt pull and
		// skips initboltpull.
		Invoke("BoltpullSound2",0.8f);
	}
	public void BoltpullSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = initboltpull;
		gunAudio.Play();
		Invoke("BoltpullSound2",0.8f);
	}
	public void BoltpullSound2(){
		if(!GameData.isSound) return;
		gunAudio.clip = boltpull;
		gunAudio.Play();
	}
}
