/*
 * Plays this weapon's sounds through one AudioSource that Awake adds to the GameObject, and only
 * while GameData.isSound is on. ClipSound starts a chain of Invoke calls: clip-out at 0.3 seconds,
 * clip-in at 0.5 seconds, and the bolt pull at 1.3 seconds.
 */
using UnityEngine;

public class M1911A1SoundController : MonoBehaviour {
	public AudioClip Shoot;
	
	private AudioSource gunAudio;
	
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	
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
		// There is no sound check here; ClipOutSound makes the check when it runs 0.3 seconds
		// later.
		Invoke("ClipOutSound",.3f);
	}
	public void ClipOutSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = clipout;
		gunAudio.Play();
		Invoke("ClipInSound",0.2f);
	}
	public void ClipInSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = clipin;
		gunAudio.Play();
		Invoke("BoltpullSound",0.8f);
	}
	public void BoltpullSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = boltpull;
		gunAudio.Play();
	}
}
