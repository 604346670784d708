/*
 * Plays a weapon's clips on one AudioSource created in Awake, with each method gated by
 * GameData.isSound; reload is a three-step chain of magazine-out, then a first and a second
 * magazine-in clip.
 */
using UnityEngine;

public class Hk23SoundController : MonoBehaviour 
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
	public AudioClip clipin2;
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
		Invoke("ClipInSound", 1.1f);
	}
	
	public void ClipInSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin;
		audio.Play();
		// Timeline: out 0 s, in 1.1 s, second in 2.2 s; any step that finds sound off also ends
		// the chain.
		Invoke("ClipInSound2", 1.1f);
	}
	
	public void ClipInSound2()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin2;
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
