using UnityEngine;

/// <summary>
/// Spawns and counts the gangsters of the competitive, sniper and knife modes.
/// </summary>
public class GangsterQModeManager : MonoBehaviour {
	public static int killedCount;
	public static int gangstersCount;
	public static int curWave;
	public static int headshots;
	public static int totalRewardCoins;
	public static float playTime;
	
	public GameObject gangster;
	public GameObject sniperGangster;
	public GameObject knifeGangster;
}
