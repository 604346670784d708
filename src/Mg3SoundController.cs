/*
 * Plays one weapon's sounds on a single AudioSource from Awake. Reload is a four-clip Invoke chain
 * where each step is gated by GameData.isSound, and a muted step stops the steps after it.
 */
using UnityEngine;

public class Mg3SoundController : MonoBehaviour 
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
	public AudioClip clipin2;
	public AudioClip clipin3;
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
		// Timeline: out 0 s, in 1.0 s, in2 2.2 s, in3 3.7 s.
		Invoke("ClipInSound", 1f);
	}
	
	public void ClipInSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin;
		audio.Play();
		Invoke("ClipInSound2", 1.2f);
	}
	
	public void ClipInSound2()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin2;
		audio.Play();
		Invoke("ClipInSound3", 1.5f);
	}
	
	public void ClipInSound3()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin3;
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
