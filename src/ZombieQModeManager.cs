using UnityEngine;

/// <summary>
/// Spawns and counts the zombies of the zombie mode and keeps the crystal's blood.
/// </summary>
public class ZombieQModeManager : MonoBehaviour {
	public static int killedCount;
	public static int zombiesCount;
	public static int curWave;
	public static int headshots;
	public static int totalRewardCoins;
	public static float playTime;
	public static GameObject destroyObjPos;
	public static float crystalBlood;
	public static float fullCrystalBlood = 1000;
	
	public GameObject[] zombies;
	public GameObject crystal;
}
