/*
 * Plays one weapon's sounds on a single AudioSource added in Awake. A reload runs a five-clip
 * Invoke chain, and each link checks GameData.isSound before playing and scheduling the next, so
 * muting mid-reload stops the rest.
 */
using UnityEngine;

public class M60gSoundController : MonoBehaviour 
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
	public AudioClip clipin2;
	public AudioClip clipin3;
	public AudioClip clipin4;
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
		// Timeline: out 0 s, in 1.0 s, in2 2.0 s, in3 2.5 s, in4 3.0 s.
		Invoke("ClipInSound", 1f);
	}
	
	public void ClipInSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin;
		audio.Play();
		Invoke("ClipInSound2", 1f);
	}
	
	public void ClipInSound2()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin2;
		audio.Play();
		Invoke("ClipInSound3", 0.5f);
	}
	
	public void ClipInSound3()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin3;
		audio.Play();
		// Last scheduled link; ClipInSound4 ends the chain.
		Invoke("ClipInSound4", 0.5f);
	}
	
	public void ClipInSound4()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin4;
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
