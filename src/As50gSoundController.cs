/*
 * Plays a weapon's shot, reload and bolt clips on a single AudioSource from Awake, where assigning
 * a new clip stops the one before; every method checks GameData.isSound first.
 */
using UnityEngine;

public class As50gSoundController : MonoBehaviour 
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
		// Long gap: magazine-out at 0 s, magazine-in at 1.9 s, and the invoked call re-checks the
		// sound flag itself.
		Invoke("ClipInSound", 1.9f);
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
