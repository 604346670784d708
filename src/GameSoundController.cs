using UnityEngine;

/// <summary>
/// Shared enemy sound clips on "GameLineFire"; QGangsterSoundController and
/// GangsterSoundControllerNew take their clips from here.
/// </summary>
public class GameSoundController : MonoBehaviour {
	public AudioClip[] Shoot;
	public AudioClip clipin;
	public AudioClip clipout;
	
	public AudioClip ak47ShootClip;
	public AudioClip ak47ClipinClip;
	public AudioClip ak37ClipoutClip;
	
	public AudioClip awpShoot;
	public AudioClip awpClipin;
	public AudioClip awpClipout;
	public AudioClip awpBoltpullback;
	public AudioClip awpBoltpullforward;
	
	public AudioClip[] knifeShoot;
}
