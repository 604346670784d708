/*
 * Plays a machine gun's sounds on one AudioSource and tracks spin-up and spin-down in static flags
 * shared by every instance and readable by any class. ShootSound marks firing, SpinUpDown starts
 * one spin-down per burst, and SpinDownOver resets the flags 1.669 s later.
 */
using UnityEngine;

public class M249SoundController : MonoBehaviour 
{
	public AudioClip Shoot;
	private AudioSource audio;
	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	
	public AudioClip spinup;
	public AudioClip spindown;
	
	public static bool bSpinUp = true;
	public static bool hasSpinUp = false;
	public static bool bSpinDown = false;
	public static bool hasSpinDown = false;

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
	
	public void SpinUpDown()
	{
		// Repeated calls before the next shot return here, so only one spin-down is scheduled per
		// burst.
		if (hasSpinDown) {
			return;
		}
		Invoke("SpinDownOver", 1.669f);
		hasSpinDown = true;
		bSpinUp = true;
		if( !GameData.isSound )
			return ;
		
		// Spin-down plays only when the source last held one of these two named clips.
		if (audio.clip.name == "m134-2" || audio.clip.name == "m134_spinup_0") {
			audio.clip = spindown;
			audio.Play();
		}
	}
	private void SpinDownOver() {
		bSpinDown = false;
		bSpinUp = true;
		hasSpinUp = false;
	}
	private void SpinUpOver() {
		bSpinUp = false;
		hasSpinUp = false;
	}
	
	/// <summary>
	/// The spin state is set before the sound check, as in SpinUpDown.
	/// </summary>
	public void ShootSound()
	{
		hasSpinDown = false;
		bSpinDown = true;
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
		Invoke("ClipInSound", 1.6f);
	}
	
	public void ClipInSound()
	{
		if( !GameData.isSound )
			return ;
		
		audio.clip = clipin;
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
