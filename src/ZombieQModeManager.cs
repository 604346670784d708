using UnityEngine;

/// <summary>
/// Zombie matches: the selected level brings level*2+1 zombies that go for the crystal; the
/// match is won once all are killed and lost when the crystal's blood runs out (TargetCamera).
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
	public static float fullCrystalBlood = 200;
	
	/// <summary>
	/// One prefab a ZType, in its order; the last is the boss.
	/// </summary>
	public GameObject[] zombies;
	public GameObject crystal;

	// Use this for initialization
	void Start () {
		Messenger.AddListener("CreateQZombies", CreateQZombies);
		Messenger.AddListener("CheckQZombies", CheckQZombies);
	}
	
	public void CreateQZombies() {
		killedCount = 0;
		headshots = 0;
		totalRewardCoins = 0;
		curWave = 1;
		playTime = Time.time;
		destroyObjPos = crystal;
		crystalBlood = fullCrystalBlood;
		int level = QZombieLevel.curSelectLevel;
		zombiesCount = level * 2 + 1;
		
		GameObject[] points = GameObject.FindGameObjectsWithTag("GangstersPoint" + GameData.curMap);
		for (int i = 0; i < zombiesCount; i++) {
			// Every fifth level ends with the boss.
			ZType type = (level % 5 == 0 && i == zombiesCount - 1) ? ZType.Boss : (ZType)(i % 5);
			ZombieQ z = GangsterQModeManager.Spawn(zombies[(int)type], points, i, "Zombie").GetComponent<ZombieQ>();
			SetUpZombie(z, type, level);
			z.ChangeRoleState(RoleState.FindingDestroyObj);
		}
		Messenger<string>.Broadcast("showWave", "Level " + level);
		Messenger.Broadcast("updatePlayData");
	}
	
	/// <summary>
	/// Sets a zombie up before its Start; higher levels make it tougher and keener on the player.
	/// </summary>
	public static void SetUpZombie(ZombieQ z, ZType type, int level) {
		z.SetZType(type);
		z.SetPlayerTag("Player");
		z.SetTowardTag("MainCamera");
		z.SetRoleAi(Mathf.Min(90f, 30f + 5f * level));
		z.SetAttackTimeInterval(1.5f);
		z.SetWalkSpeed(1.2f);
		z.SetRunSpeed(2.5f);
		z.SetDefense(type == ZType.Boss ? 0.3f : Mathf.Max(0.4f, 1f - 0.05f * level));
		z.SetRewardCoins(type == ZType.Boss ? 100 : 10 + level);
	}
	
	public void CheckQZombies() {
		Messenger<string>.Broadcast("showKillEnemyMsg", "Kill " + killedCount + "/" + zombiesCount);
		Messenger.Broadcast("updatePlayData");
		if (killedCount >= zombiesCount && !Player.bGameOver) {
			Player.bGameOver = true;
			QOver.bWin = true;
			Messenger.Broadcast("ShowGameOver");
		}
	}
}
