/*
 * Plays a bolt-action weapon's sounds on two AudioSources; the second only ever holds the shot
 * clip, so the bolt clips that follow on the first source do not cut the shot short. A shot and a
 * reload each start a timed Invoke chain ending in bolt-back and bolt-forward.
 */
using UnityEngine;

public class Awp1BLTSoundController : MonoBehaviour 
{
	public AudioClip Shoot;
	private AudioSource gunAudio;
	private AudioSource gunAudio2;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpullback;
	public AudioClip boltpullforward;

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
		// Shot at 0 s, bolt back at 0.6 s, bolt forward at 1.1 s.
		Invoke("JujiBoltpullSound", 0.6f);
	}
	
	public void ClipSound()
	{
		if( !GameData.isSound )
			return ;
		
		gunAudio.clip = clipout;
		gunAudio.Play();
		Invoke("ClipInSound", 1.0f);
	}
	
	public void ClipInSound()
	{
		if( !GameData.isSound )
			return ;
		
		gunAudio.clip = clipin;
		gunAudio.Play();
		// Reload timeline: magazine out 0 s, in 1.0 s, bolt back 1.5 s, forward 2.0 s.
		Invoke("JujiBoltpullSound", 0.5f);
	}
	
	public void JujiBoltpullSound()
	{
		if( !GameData.isSound )
			return ;
		
		gunAudio.clip = boltpullback;
		gunAudio.Play();
		Invoke("JujiBoltpull2Sound", 0.5f);
	}
	
	public void JujiBoltpull2Sound()
	{
		if( !GameData.isSound )
			return ;
		
		gunAudio.clip = boltpullforward;
		gunAudio.Play();
	}
	
	/// <summary>
	/// Left empty; bolt sounds come only from the JujiBoltpull chain.
	/// </summary>
	public void BoltpullSound()
	{
	}
}
