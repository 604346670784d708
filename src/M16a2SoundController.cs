/*
 * Plays this weapon's sounds through one AudioSource that Awake adds to the GameObject, and only
 * while GameData.isSound is on. The reload chain plays clip-out, then clip-in at 0.7 seconds, then
 * the bolt pull at 1.4 seconds.
 */
using UnityEngine;

public class M16a2SoundController : MonoBehaviour {
	public AudioClip Shoot;
	
	private AudioSource gunAudio;
	
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	
	/// <summary>
	/// The volume is applied once in Awake. Changing this field afterwards does not affect the
	/// source.
	/// </summary>
	float ShootVolume = 1f ;
	// Use this for initialization
	void Awake () {
		gunAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio.loop = false;
		gunAudio.playOnAwake = false;
		gunAudio.clip = Shoot;
		gunAudio.volume = ShootVolume;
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
		Invoke("ClipInSound",0.7f);
	}
	public void ClipInSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = clipin;
		gunAudio.Play();
		Invoke("BoltpullSound",0.7f);
	}
	public void BoltpullSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = boltpull;
		gunAudio.Play();
	}
}
