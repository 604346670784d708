/*
 * Plays this weapon's sounds through two AudioSources that Awake adds to the GameObject. Every
 * public method that plays anything returns early when GameData.isSound is off. ShootSound plays
 * the shot on gunAudio2 and schedules the bolt pull on gunAudio 0.6 seconds later. The reload
 * chain plays clip-out, then clip-in at 1.4 seconds, then the bolt pull 0.8 seconds after that.
 */
using UnityEngine;

public class Awp2SoundController : MonoBehaviour {
	public AudioClip Shoot;
	
	private AudioSource gunAudio;
	private AudioSource gunAudio2;
	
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
		
		// gunAudio2 only ever holds Shoot, so the shot keeps playing when gunAudio switches to the
		// bolt-pull clip.
		gunAudio2 = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio2.loop = false;
		gunAudio2.playOnAwake = false;
		gunAudio2.clip = Shoot;
		gunAudio2.volume = 1f;
		
		gunAudio2.clip = Shoot;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShootSound(){
		if(!GameData.isSound) return;
		gunAudio2.Play();
		Invoke("JujiBoltpullSound",0.6f);

	}
	public void ClipSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = clipout;
		gunAudio.Play();
		Invoke("ClipInSound",1.4f);
	}
	public void ClipInSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = clipin;
		gunAudio.Play();
		Invoke("JujiBoltpullSound",0.8f);
	}
	public void JujiBoltpullSound(){
		if(!GameData.isSound) return;
		gunAudio.clip = boltpull;
		gunAudio.Play();
	}
	/// <summary>
	/// BoltpullSound is empty. The bolt-pull sound plays only through JujiBoltpullSound.
	/// </summary>
	public void BoltpullSound(){
		
	}
}
