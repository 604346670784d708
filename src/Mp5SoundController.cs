/*
 * Plays this weapon's sounds through one AudioSource that Awake adds to the GameObject, and only
 * while GameData.isSound is on. The reload chain plays clip-out, then clip-in at 1.0 seconds, then
 * the bolt pull at 1.6 seconds.
 */
using UnityEngine;

public class Mp5SoundController : MonoBehaviour {
	public AudioClip Shoot;
	
	private AudioSource mp5Audio;
	
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	
	// Use this for initialization
	void Awake () {
		mp5Audio = gameObject.AddComponent("AudioSource") as AudioSource;
		mp5Audio.loop = false;
		mp5Audio.playOnAwake = false;
		mp5Audio.clip = Shoot;
		mp5Audio.volume = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShootSound(){
		if(!GameData.isSound) return;
		mp5Audio.clip = Shoot;
		mp5Audio.Play();
	}
	public void ClipSound(){
		if(!GameData.isSound) return;
		mp5Audio.clip = clipout;
		mp5Audio.Play();
		// Every clip shares mp5Audio, so a shot fired during these waits cuts off the reload sound
		// that is playing.
		Invoke("ClipInSound",1.0f);
	}
	public void ClipInSound(){
		if(!GameData.isSound) return;
		mp5Audio.clip = clipin;
		mp5Audio.Play();
		Invoke("BoltpullSound",0.6f);
	}
	public void BoltpullSound(){
		if(!GameData.isSound) return;
		mp5Audio.clip = boltpull;
		mp5Audio.Play();
	}
}
