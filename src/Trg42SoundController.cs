/*
 * Plays a weapon's sounds on two AudioSources. The second keeps only the shot clip, so the bolt
 * clip played on the first 0.6 s later can overlap the shot instead of cutting it off. Reloads
 * chain magazine-out, magazine-in and bolt on the first source.
 */
using UnityEngine;

public class Trg42SoundController : MonoBehaviour 
{
	public AudioClip Shoot;
	private AudioSource gunAudio;
	private AudioSource gunAudio2;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;

	void Awake () 
	{
		gunAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio.loop = false;
		gunAudio.playOnAwake = false;
		gunAudio.clip = Shoot;
		gunAudio.volume = 1.0f;
		
		gunAudio2 = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio2.loop = false;
		gunAudio2.playOnAwake = false;
		gunAudio2.clip = Shoot;
		gunAudio2.volume = 1.0f;
		
		gunAudio2.clip = Shoot;
	}

	void Update () 
	{
	}
	
	public void ShootSound()
	{
		if( !GameData.isSound )
			return ;
		gunAudio2.Play();
		Invoke("JujiBoltpullSound", 0.6f);
	}
	
	public void ClipSound()
	{
		if( !GameData.isSound )
			return ;
		
		gunAudio.clip = clipout;
		gunAudio.Play();
		Invoke("ClipInSound", 1.4f);
	}
	
	public void ClipInSound()
	{
		if( !GameData.isSound )
			return ;
		
		gunAudio.clip = clipin;
		gunAudio.Play();
		// Reload timeline: out 0 s, in 1.4 s, bolt 2.2 s.
		Invoke("JujiBoltpullSound", 0.8f);
	}
	
	public void JujiBoltpullSound()
	{
		if( !GameData.isSound )
			return ;
		
		gunAudio.clip = boltpull;
		gunAudio.Play();
	}
	
	/// <summary>
	/// Empty; the bolt clip plays through JujiBoltpullSound.
	/// </summary>
	public void BoltpullSound()
	{
	}
}
