using UnityEngine;

/// <summary>
/// Elite matches: gangsters and zombies together in waves, each wave bigger than the last, with
/// no win; the match ends when the player falls. ZombieQModeManager.curWave counts the waves.
/// </summary>
public class EliteQModeManager : MonoBehaviour {
	public static int killedCount;
	public static int headshots;
	public static int totalRewardCoins;
	public static float playTime;
	
	public GameObject gangster;
	public GameObject[] zombies;
	
	private int waveKills;
	private int waveCount;

	// Use this for initialization
	void Start () {
		Messenger.AddListener("CreateQGAndZ", CreateQGAndZ);
		Messenger.AddListener("CheckQAndC", CheckQAndC);
	}
	
	public void CreateQGAndZ() {
		killedCount = 0;
		headshots = 0;
		totalRewardCoins = 0;
		playTime = Time.time;
		ZombieQModeManager.curWave = 0;
		NextWave();
	}
	
	/// <summary>
	/// Wave n brings n gangsters and n zombies, all hunting the player.
	/// </summary>
	private void NextWave() {
		int wave = ++ZombieQModeManager.curWave;
		waveKills = 0;
		waveCount = 2 * wave;
		GameObject[] points = GameObject.FindGameObjectsWithTag("GangstersPoint" + GameData.curMap);
		for (int i = 0; i < wave; i++) {
			GangsterQ g = GangsterQModeManager.Spawn(gangster, points, 2 * i, "Gangsters").GetComponent<GangsterQ>();
			GangsterQModeManager.SetUpGangster(g, i % 2 == 0 ? GType.GTAK47 : GType.GTM4);
			ZType type = (ZType)(i % 5);
			ZombieQ z = GangsterQModeManager.Spawn(zombies[(int)type], points, 2 * i + 1, "Zombie").GetComponent<ZombieQ>();
			ZombieQModeManager.SetUpZombie(z, type, wave);
			z.ChangeRoleState(RoleState.FindingPlayer);
		}
		Messenger<string>.Broadcast("showWave", "Wave " + wave);
		Messenger.Broadcast("updatePlayData");
	}
	
	public void CheckQAndC() {
		waveKills++;
		Messenger<string>.Broadcast("showKillEnemyMsg", "Kill " + killedCount);
		Messenger.Broadcast("updatePlayData");
		if (waveKills >= waveCount && !Player.bGameOver) {
			NextWave();
		}
	}
}
