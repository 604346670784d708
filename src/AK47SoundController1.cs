/*
 * Plays one weapon's sounds on a single AudioSource that Awake adds to this GameObject. Each
 * public method does nothing while GameData.isSound is false, and since every clip shares the one
 * source, starting a clip cuts off whatever it was playing.
 */
using UnityEngine;

public class AK47SoundController1 : MonoBehaviour 
{
	public AudioClip Shoot;
	private AudioSource ak47Audio;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;

	void Awake () 
	{
		ak47Audio = gameObject.AddComponent("AudioSource") as AudioSource;
		ak47Audio.loop = false;
		ak47Audio.playOnAwake = false;
		ak47Audio.clip = Shoot;
		ak47Audio.volume = 1.0f;
	}

	void Update () 
	{
	}
	
	public void ShootSound()
	{
		if( !GameData.isSound )
			return ;
		
		ak47Audio.clip = Shoot;
		ak47Audio.Play();
	}
	
	public void ClipSound()
	{
		if( !GameData.isSound )
			return ;
		
		ak47Audio.clip = clipout;
		ak47Audio.Play();
		// Magazine-in follows 1.6 s later, and Invoke finds ClipInSound by this exact name.
		Invoke("ClipInSound", 1.6f);
	}
	
	public void ClipInSound()
	{
		if( !GameData.isSound )
			return ;
		
		ak47Audio.clip = clipin;
		ak47Audio.Play();
	}
	
	public void BoltpullSound()
	{
		if( !GameData.isSound )
			return ;
		
		ak47Audio.clip = boltpull;
		ak47Audio.Play();
	}
}
