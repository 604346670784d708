/*
 * Gives one weapon its shot, magazine and bolt sounds, all played on a single AudioSource created
 * in Awake, so a new clip replaces any that is still sounding; nothing plays while
 * GameData.isSound is false.
 */
using UnityEngine;

public class An94SoundController : MonoBehaviour 
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;

	void Awake () 
	{
		audio = gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
		audio.clip = Shoot;
		audio.volume = 1.0f;
	}

	void Update () 
	{
	}
	
	public void ShootSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = Shoot;
		audio.Play();
	}
	
	public void ClipSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipout;
		audio.Play();
		// Magazine-in starts 0.9 s after magazine-out, and is skipped if sound is switched off
		// during that wait.
		Invoke("ClipInSound", 0.9f);
	}
	
	public void ClipInSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin;
		audio.Play();
	}
	
	public void BoltpullSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = boltpull;
		audio.Play();
	}
}
