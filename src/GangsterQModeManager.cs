using UnityEngine;

/// <summary>
/// Gangster matches of the competitive, sniper and knife modes: spawns GameData.terroristsCount
/// gangsters at the map's gangster points and ends the match as won once all are killed.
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

	// Use this for initialization
	void Start () {
		Messenger.AddListener("CreateQGangsters", CreateQGangsters);
		Messenger.AddListener("CheckQGangsters", CheckQGangsters);
	}
	
	public void CreateQGangsters() {
		killedCount = 0;
		headshots = 0;
		totalRewardCoins = 0;
		curWave = 1;
		playTime = Time.time;
		gangstersCount = GameData.terroristsCount;
		
		GameObject[] points = GameObject.FindGameObjectsWithTag("GangstersPoint" + GameData.curMap);
		for (int i = 0; i < gangstersCount; i++) {
			GameObject prefab;
			GType type;
			switch (GameData.curMode) {
			case GameMode.SniperMode:
				prefab = sniperGangster;
				type = GType.GTSNIPER;
				break;
			case GameMode.KnifeMode:
				prefab = knifeGangster;
				type = GType.GTKNIFE;
				break;
			default:
				prefab = gangster;
				type = i % 2 == 0 ? GType.GTAK47 : GType.GTM4;
				break;
			}
			GangsterQ g = Spawn(prefab, points, i, "Gangsters").GetComponent<GangsterQ>();
			SetUpGangster(g, type);
		}
		Messenger<string>.Broadcast("ShowRounds", string.Empty + curWave);
		Messenger.Broadcast("updatePlayData");
	}
	
	/// <summary>
	/// An enemy at point i of the map's points (later ones a little aside when they share one).
	/// </summary>
	public static GameObject Spawn(GameObject prefab, GameObject[] points, int i, string tag) {
		Transform p = points[i % points.Length].transform;
		Vector3 pos = p.position + Vector3.right * (i / points.Length) * 1.5f;
		GameObject enemy = Instantiate(prefab, pos, p.rotation) as GameObject;
		enemy.tag = tag;
		return enemy;
	}
	
	/// <summary>
	/// Sets a gangster up before its Start: its kind, whom it hunts, and how well it fights
	/// (terroristsIntelligent 0-3).
	/// </summary>
	public static void SetUpGangster(GangsterQ g, GType type) {
		float ai = GameData.terroristsIntelligent;
		g.SetGType(type);
		g.SetPlayerTag("Player");
		g.SetTowardTag("MainCamera");
		g.SetRoleAi(25f * (ai + 1));
		g.SetAttackforce(type == GType.GTSNIPER ? 20f + 5f * ai : 4f + 2f * ai);
		g.SetAttackTimeInterval(type == GType.GTSNIPER ? 3f - 0.5f * ai : 1f - 0.2f * ai);
		g.SetHitPlayRandom(0.3f + 0.15f * ai);
		g.SetDefense(1f - 0.1f * ai);
		g.SetRewardCoins(10 + 5 * (int)ai);
	}
	
	public void CheckQGangsters() {
		Messenger<string>.Broadcast("showKillEnemyMsg", "Kill " + killedCount + "/" + gangstersCount);
		Messenger.Broadcast("updatePlayData");
		if (killedCount >= gangstersCount && !Player.bGameOver) {
			Player.bGameOver = true;
			QOver.bWin = true;
			Messenger.Broadcast("ShowGameOver");
		}
	}
}
