/*
 * Plays this weapon's sounds through one AudioSource that Awake adds to the GameObject. Each
 * public method loads a clip into that source and plays it, but only while GameData.isSound is on.
 * ClipSound plays the clip-out sound and schedules ClipInSound 1.6 seconds later.
 */
using UnityEngine;

public class AK47SoundController : MonoBehaviour {
	public AudioClip Shoot;
	
	private AudioSource ak47Audio;
	
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	
	// Use this for initialization
	void Awake () {
		ak47Audio = gameObject.AddComponent("AudioSource") as AudioSource;
		ak47Audio.loop = false;
		ak47Audio.playOnAwake = false;
		ak47Audio.clip = Shoot;
		ak47Audio.volume = 1f;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShootSound(){
		
		// Every sound shares one source, so calling Play again restarts it with the new clip. A
		// shot fired during a reload cuts off the reload sound.
		if(!GameData.isSound) return;
		ak47Audio.clip = Shoot;
		ak47Audio.Play();
	}
	public void ClipSound(){
		if(!GameData.isSound) return;
		
		ak47Audio.clip = clipout;
		ak47Audio.Play();
		// ClipInSound checks GameData.isSound again when it runs, so turning sound off during the
		// 1.6 second wait skips the second half.
		Invoke("ClipInSound",1.6f);
	}
	public void ClipInSound(){
		if(!GameData.isSound) return;
		ak47Audio.clip = clipin;
		ak47Audio.Play();
	}
	public void BoltpullSound(){
		if(!GameData.isSound) return;
		ak47Audio.clip = boltpull;
		ak47Audio.Play();
	}
}
