/*
 * Plays one weapon's sounds on a single AudioSource from Awake, with each method returning early
 * while GameData.isSound is false; a reload chains into the bolt clip.
 */
using UnityEngine;

public class M4SoundController : MonoBehaviour 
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
		Invoke("ClipInSound", 0.25f);
	}
	
	public void ClipInSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin;
		audio.Play();
		// Timeline: out 0 s, in 0.25 s, bolt pull 0.85 s.
		Invoke("BoltpullSound", 0.6f);
	}
	
	public void BoltpullSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = boltpull;
		audio.Play();
	}
}
