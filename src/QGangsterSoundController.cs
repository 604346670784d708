/*
 * Gives an enemy one AudioSource with linear rolloff and sounds for three guns and a knife, all
 * copied in Start from the GameSoundController on the GameObject named GameLineFire. Shot and
 * knife clips come from arrays, but each index is chosen once in Start, so a given enemy always
 * plays the same clip. Reloads are timed Invoke chains whose delayed steps each re-check
 * GameData.isSound, and since every clip shares the one source, a shot during a reload cuts the
 * reload clip off.
 */
using UnityEngine;

public class QGangsterSoundController : MonoBehaviour 
{
	private AudioSource gAudio;
	private AudioClip[] m4a1ShootClip;
	private AudioClip m4a1ClipinClip;
	private AudioClip m4a1ClipoutClip;
	private int shootIndex;
	private int index;
	private float steptime;
	private int st = 1;
	private AudioClip ak47ShootClip;
	private AudioClip ak47ClipinClip;
	private AudioClip ak37ClipoutClip;
	private AudioClip awpShoot;
	private AudioClip awpClipin;
	private AudioClip awpClipout;
	private AudioClip awpBoltpullback;
	private AudioClip awpBoltpullforward;
	private AudioClip[] knifeShoot;
	private int knifeShootIndex;
	void Start () 
	{
		// The object and its GameSoundController must be present when Start runs, and the audio
		// methods below need Start to have run first.
		GameSoundController controller = GameObject.Find("GameLineFire").GetComponent<GameSoundController>();
		
		gAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gAudio.loop = false;
		gAudio.playOnAwake = false;
		gAudio.volume = 1.0f;
		gAudio.rolloffMode = AudioRolloffMode.Linear;
		
		m4a1ShootClip = controller.Shoot;
		m4a1ClipinClip = controller.clipin;
		m4a1ClipoutClip = controller.clipout;
		shootIndex = Random.Range(0,m4a1ShootClip.Length);
		
		ak47ShootClip = controller.ak47ShootClip;
		ak47ClipinClip = controller.ak47ClipinClip;
		ak37ClipoutClip = controller.ak37ClipoutClip;
		
		awpShoot = controller.awpShoot;
		awpClipin = controller.awpClipin;
		awpClipout = controller.awpClipout;
		awpBoltpullback = controller.awpBoltpullback;
		awpBoltpullforward = controller.awpBoltpullforward;
		
		knifeShoot = controller.knifeShoot;
		// Random.Range's upper bound is exclusive: four knife clips give 0 to 3, and an empty
		// array is not allowed.
		knifeShootIndex = Random.Range(0,knifeShoot.Length);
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
		// Magazine-out comes 0.5 s after the request, and magazine-in comes 1.3 s after that.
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
	
	public void JujiShootSound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = awpShoot;
		gAudio.Play();
	}
	
	public void JujiClipSound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = awpClipout;
		gAudio.Play();
		// Sniper reload timeline: out 0 s, in 1.0 s, bolt back 1.5 s, bolt forward 2.0 s.
		Invoke("JujiClipInSound", 1.0f);
	}
	
	public void JujiClipInSound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = awpClipin;
		gAudio.Play();
		Invoke("JujiBoltpullSound", 0.5f);
	}
	
	public void JujiBoltpullSound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = awpBoltpullback;
		gAudio.Play();
		Invoke("JujiBoltpull2Sound", 0.5f);
	}
	
	public void JujiBoltpull2Sound()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = awpBoltpullforward;
		gAudio.Play();
	}
	
		public void KnifeShoot()
	{
		if(!GameData.isSound)
			return;
			
		gAudio.clip = knifeShoot[knifeShootIndex];
		gAudio.Play();
	}
}
