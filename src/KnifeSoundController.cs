/*
 * Plays melee sounds on one AudioSource from Awake: a random swing clip, an empty-swing clip or a
 * bolt clip, each skipped while GameData.isSound is false.
 */
using UnityEngine;

public class KnifeSoundController : MonoBehaviour 
{
	private AudioSource audio;
	public AudioClip[] shoot;
	public AudioClip shootEmpty;
	public AudioClip boltpull;
	
	void Awake () 
	{
		audio = gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
		audio.clip = shootEmpty;
		audio.volume = 1.0f;
	}
	
	public void ShootSound()
	{
		if( !GameData.isSound )
			return ;
		
		// A new pick on each call; the upper bound is exclusive, so three clips give index 0 to 2.
		audio.clip = shoot[Random.Range(0,shoot.Length)];
		audio.Play();
	}
	
	public void ShootEmptySound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = shootEmpty;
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
