/*
 * Each frame, shows ZombieQModeManager.crystalBlood on the slider and in the static sliderValue as
 * a fraction of fullCrystalBlood. The values are updated only when the blood has changed. When the
 * blood falls below zero, the game-over flags are set and ShowGameOver is broadcast.
 */
using UnityEngine;

public class TargetCamera : MonoBehaviour {
	public UISlider bloodSlider;
	public static float sliderValue = 0;
	
	private float rotationSpeed = 30;

	private bool bLive = true;
	private float preBlood;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
			if(ZombieQModeManager.crystalBlood < 0f && bLive)
			{
				// Clearing bLive makes the game-over branch run only once, and it also stops any
				// later slider updates.
				bLive = false;
				
				Player.bGameOver = true;
				Player.lifeValue = 0;
				
				QOver.bWin = false;
				
				float sv = 0f;
				bloodSlider.sliderValue = sv;
				sliderValue = sv;
				
				Messenger.Broadcast("ShowGameOver");
			}
			else
			{
				if(ZombieQModeManager.crystalBlood != preBlood)
				{
				 	// For example, 250 blood out of 1000 gives 0.25.
				 	float sv = ZombieQModeManager.crystalBlood/ZombieQModeManager.fullCrystalBlood;
					bloodSlider.sliderValue =sv;
					sliderValue = sv;
					
					preBlood = ZombieQModeManager.crystalBlood;
				}
			}
	}
}
