using UnityEngine;

/// <summary>
/// Game sounds on "GameLineFire": footsteps at a walking pace while Player walks, and one clip for
/// each sound event of the game; all only while GameData.isSound.
/// </summary>
public class GameSoundController2 : MonoBehaviour {
	public AudioClip[] footSteps;
	public AudioClip dryFireClip;
	public AudioClip switchShotClip;
	public AudioClip drinkMedkitClip;
	public AudioClip niceClip;
	public AudioClip hitClip;
	public AudioClip gDieClip;
	public AudioClip buttonClickClip;
	
	/// <summary>
	/// Seconds between two steps.
	/// </summary>
	public float stepInterval = 0.5f;
	
	private AudioSource gAudio;
	private AudioSource stepAudio;
	private float preStepTime = -100f;
	private int stepIndex;
	
	void Awake () {
		gAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gAudio.loop = false;
		gAudio.playOnAwake = false;
		stepAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		stepAudio.loop = false;
		stepAudio.playOnAwake = false;
	}
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener("dryFire", dryFire);
		Messenger.AddListener("SwitchShotSound", SwitchShotSound);
		Messenger.AddListener("DrinkMedkitSound", DrinkMedkitSound);
		Messenger.AddListener("PlayNiceSound", PlayNiceSound);
		Messenger.AddListener("PlayHit", PlayHit);
		Messenger.AddListener("PlayGDie", PlayGDie);
		Messenger.AddListener("buttonClick", buttonClick);
	}
	
	/// <summary>
	/// Called every frame of walking; a step sounds once each stepInterval, the clips in turn.
	/// </summary>
	public void footStep() {
		if (!GameData.isSound || Time.time - preStepTime < stepInterval) {
			return;
		}
		preStepTime = Time.time;
		stepAudio.clip = footSteps[stepIndex];
		stepAudio.Play();
		stepIndex = (stepIndex + 1) % footSteps.Length;
	}
	
	private void PlayClip(AudioClip clip) {
		if (!GameData.isSound) {
			return;
		}
		gAudio.clip = clip;
		gAudio.Play();
	}
	
	public void dryFire() {
		PlayClip(dryFireClip);
	}
	
	public void SwitchShotSound() {
		PlayClip(switchShotClip);
	}
	
	public void DrinkMedkitSound() {
		PlayClip(drinkMedkitClip);
	}
	
	public void PlayNiceSound() {
		PlayClip(niceClip);
	}
	
	public void PlayHit() {
		PlayClip(hitClip);
	}
	
	public void PlayGDie() {
		PlayClip(gDieClip);
	}
	
	public void buttonClick() {
		PlayClip(buttonClickClip);
	}
}
