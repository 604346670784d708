using UnityEngine;

/// <summary>
/// Plays this weapon's shot and reload clips through one AudioSource that it adds to itself in
/// Awake.
/// </summary>
public class Saiga12KSoundController : MonoBehaviour {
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
		if(!GameData.isSound) return;
		gunAudio.clip = clipout;
		gunAudio.Play();
		// The reload runs out, in and bolt pull at 0, 1.2 and 2.0 seconds; each Play cuts off the
		// clip before.
		Invoke("ClipInSound",1.2f);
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
