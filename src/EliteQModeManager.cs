using UnityEngine;

/// <summary>
/// Spawns gangsters and zombies together in waves for the elite mode.
/// </summary>
public class EliteQModeManager : MonoBehaviour {
	public static int killedCount;
	public static int headshots;
	public static int totalRewardCoins;
	public static float playTime;
	
	public GameObject gangster;
	public GameObject[] zombies;
}
