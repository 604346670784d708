/*
 * Gives an enemy gangster M4A1 and AK47 shot and reload sounds on one AudioSource with linear
 * rolloff. Start copies the clips from the GameSoundController on the GameObject named
 * GameLineFire, so that object must exist, and these methods work only after Start has run.
 */
using UnityEngine;

public class GangsterSoundControllerNew : MonoBehaviour 
{

	private AudioSource gAudio;
	private AudioClip[] m4a1ShootClip;
	private AudioClip m4a1ClipinClip;
	private AudioClip m4a1ClipoutClip;
	private int shootIndex;
	private int index;
	private float steptime;
	private float dieVolume = 1.0f;
	private int st = 1;
	
	private AudioClip ak47ShootClip;
	private AudioClip ak47ClipinClip;
	private AudioClip ak37ClipoutClip;
	
	void Start () 
	{
		GameSoundController controller = GameObject.Find("GameLineFire").GetComponent<GameSoundController>();
		
		gAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gAudio.loop = false;
		gAudio.playOnAwake = false;
		gAudio.volume = 1.0f;
		gAudio.rolloffMode = AudioRolloffMode.Linear;
		
		m4a1ShootClip = controller.Shoot;
		m4a1ClipinClip = controller.clipin;
		m4a1ClipoutClip = controller.clipout;
		// Picked once per gangster: with three clips Random.Range returns 0, 1 or 2, and that clip
		// is used for every shot; the array must not be empty.
		shootIndex = Random.Range(0,m4a1ShootClip.Length);
		
		ak47ShootClip = controller.ak47ShootClip;
		ak47ClipinClip = controller.ak47ClipinClip;
		ak37ClipoutClip = controller.ak37ClipoutClip;
	}

	void Update () 
	{
	}
	
	public void M4a1ShootSound()
	{
		if(!GameData.isSound)
			return;
		
		gAudio.clip = m4a1ShootClip[shootIndex];
		gAudio.Play();
	}
	
	public void M4a1ClipSound()
	{
		// Reload timeline: magazine out at 0.5 s, magazine in at 1.8 s; the sound flag is checked
		// only when the delayed calls run.
		Invoke("M4a1ClipOutSound", 0.5f);
	}
	
	public void M4a1ClipOutSound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = m4a1ClipoutClip;
		gAudio.Play();
		Invoke("M4a1ClipInSound", 1.3f);
	}
	
	public void M4a1ClipInSound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = m4a1ClipinClip;
		gAudio.Play();
	}
	
	public void AK47ShootSound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = ak47ShootClip;
		gAudio.Play();
	}
	
	public void AK47ClipSound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = ak37ClipoutClip;
		gAudio.Play();
		Invoke("AK47ClipInSound", 1.6f);
	}
	
	public void AK47ClipInSound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = ak47ClipinClip;
		gAudio.Play();
	}

}
