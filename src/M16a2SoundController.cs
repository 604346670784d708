using UnityEngine;

/// <summary>
/// Plays this weapon's shot and reload clips through one AudioSource that it adds to itself in
/// Awake.
/// </summary>
public class M16a2SoundController : MonoBehaviour {
	public AudioClip Shoot;
	
	private AudioSource m4a1Audio;
	
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	
	float ShootVolume = 1f ;
	// Use this for initialization
	void Awake () {
		m4a1Audio = gameObject.AddComponent("AudioSource") as AudioSource;
		m4a1Audio.loop = false;
		m4a1Audio.playOnAwake = false;
		m4a1Audio.clip = Shoot;
		// The volume is set once here; changing ShootVolume later has no effect on the source.
		m4a1Audio.volume = ShootVolume;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShootSound(){
		if(!GameData.isSound) return;
		m4a1Audio.clip = Shoot;
		m4a1Audio.Play();

	}
	public void ClipSound(){
		if(!GameData.isSound) return;
		m4a1Audio.clip = clipout;
		m4a1Audio.Play();
		// Clip-in and bolt pull are each 0.7 seconds apart, so the reload ends at 1.4 seconds.
		Invoke("ClipInSound",0.7f);
	}
	public void ClipInSound(){
		if(!GameData.isSound) return;
		m4a1Audio.clip = clipin;
		m4a1Audio.Play();
		Invoke("BoltpullSound",0.7f);
	}
	public void BoltpullSound(){
		if(!GameData.isSound) return;
		m4a1Audio.clip = boltpull;
		m4a1Audio.Play();
	}
}
