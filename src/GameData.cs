/*
 * Keeps the whole game's shared state in static fields that every scene reads and writes directly.
 * The first use of the class runs Load through the static constructor, and later calls to Load
 * rebuild the same state. Each save method sets a field, writes it under the same key that Load
 * reads, and flushes with PlayerPrefs.Save. A field changed without its save method is therefore
 * lost on the next Load or restart. ClearAll and ClearEffect empty the scene of enemies and thrown
 * items between matches.
 */
using UnityEngine;

public enum GameState {
	NONE,
	QMODE,
	QAICOUNTSETTING,
	QMAP,
	QZOMBIELEVEL,
	QEQUIPPED,
	QWEAPONS,
	QPROP,
	QSUITE,
	QUPGRADE,
	QUPGRADEDEFENSE,
	QSETTING,
	QSHOP,
	QLUCK,
	GAMEPLAY,
	QPAUSE,
	QGAMEOVER,
	GAMEOVER
}

public enum GameMode {
	ZombieMode,
	CompetitiveMode,
	EliteMode,
	SniperMode,
	KnifeMode
}

/// <summary>
/// Gun indexes 0-19, then BOMB (the grenade hand, 20) and NULL (21).
/// </summary>
public enum GUNS {
	/// <summary>
	/// The order here matches the guns array and every per-gun array built in Load, so
	/// (int)GUNS.AWP is index 5 of each; NULL has no entry there.
	/// </summary>
	AK47,
	M4A1,
	M16A2,
	AN94,
	M1911A1,
	AWP,
	AWP2,
	TRG42,
	M249,
	M60,
	KNIFE,
	KNIFE2,
	HK417,
	MG3,
	HK23,
	QBARREL,
	SAIGA12K,
	SFGUN,
	SPAS12,
	AS50,
	BOMB,
	NULL
}

public enum EItemType {
	Gloves,
	Armor,
	Medical,
	Grenade,
	Decoy
}

/// <summary>
/// PropsClassify values index propKeys, curSelectedProps and the propTable switch, which all list
/// the kinds in this order; EItemType uses the same order.
/// </summary>
public enum PropsClassify {
	Gloves,
	Armor,
	Medical,
	Grenade,
	Decoy
}

public enum QPROPType {
	GLOVES,
	ARMOR,
	MEDICAL,
	GRENADE,
	DECOY,
	RADAR,
	ALL
}

public enum QWPType {
	ALLWP,
	MAINGUN,
	SUBGUN,
	HeavyMachineGun,
	RIFLEWP,
	SHOTGUN,
	SNIPERWP
}

public enum RoleState {
	Idle,
	Hide,
	RandomWalk,
	ReadyFight,
	Fighting,
	FindingPlayer,
	Reload,
	FightingDestroyObj,
	FightingEggObj,
	FindingDestroyObj,
	FindingEggObj,
	Die
}

public enum RoleAnim {
	IdleAnim,
	WalkAnim,
	RunAnim,
	WalkShootAnim,
	RunShootAnim,
	ShootAnim,
	ReloadAnim,
	DieAnim
}

public enum ZType {
	Doctor,
	Fat,
	Girl,
	Skeleton,
	Terror,
	Boss
}

public enum GType {
	GTAK47,
	GTM4,
	GTSNIPER,
	GTKNIFE
}

/// <summary>
/// Global game state, shop tables and saved progress. Progress and settings live in PlayerPrefs;
/// Load resets every field to its default and then reads the saved values back.
/// </summary>
public class GameData {
	
	// Uses of a newly equipped glove or armour item (row 3 of the prop tables).
	const int PROP_FULL_LIFE = 5;
	const string NOT_ENOUGH_COINS = "Not enough coins!";
	// PlayerPrefs key prefixes of the prop tables, indexed by PropsClassify.
	static readonly string[] propKeys = new string[]{"Gloves", "Armor", "Medical", "Grenade", "Decoy"};
	
	//  state
	public static GameState gameState;
	public static GameMode curMode;
	/// <summary>1-based.</summary>
	public static int curMap;
	
	//  coins
	public static int coinCount;
	
	//  guns, 0-19 and 20 the grenade hand
	public static string[] guns;
	public static string[] wpSpriteNames;
	public static int[] gunsPrice;
	public static int[] gunsBulletsPrice;
	public static int[] gunsBulletsPerClip;
	/// <summary>
	/// With nothing saved, Load fills gunBullets with a full clip (gunsBulletsPerClip) and
	/// gunsBulletsClip with 5 for every gun.
	/// </summary>
	public static int[] gunBullets;
	public static int[] gunsBulletsClip;
	public static float[] gunsAttackPowerPre;
	/// <summary>
	/// Derived from gunsAttackPowerPre and LV by attackPower. saveGunLevel keeps it in step, while
	/// writing LV directly leaves it stale until the next Load.
	/// </summary>
	public static float[] gunsAttackPower;
	public static int[] LV;
	public static float[] RELOAD;
	public static float[] FRATES;
	/// <summary>
	/// With nothing saved, only AK47 (0), M1911A1 (4) and the grenade hand (20) are unlocked.
	/// </summary>
	public static bool[] gunBActivate;
	/// <summary>
	/// Not saved: Load always resets it to 0, unlike the main and sub gun choices.
	/// </summary>
	public static int curSelectedGun;
	public static int curSelectedMainGun;
	public static int curSelectedSubGun;
	
	//  props: row 0 owned, 1 price, 2 effect, 3 uses left of the equipped item
	public static int[,] GlovesCP;
	public static int[,] ArmorCP;
	public static int[,] MedicalCP;
	public static int[,] GrenadeCP;
	public static int[,] DecoyCP;
	// row 0 name, row 1 description
	public static string[,] GlovesClassify;
	public static string[,] ArmorClassify;
	public static string[,] MedicalClassify;
	public static string[,] GrenadeClassify;
	public static string[,] DecoyClassify;
	/// <summary>
	/// propNames and propSpriteNames list every item in one run, in PropsClassify order: three
	/// gloves, three armours, one medkit, three grenades, one decoy, then the radar, 12 entries. A
	/// prop table column maps to this list by adding the widths of the kinds before it, e.g.
	/// grenade column 1 is 3 + 3 + 1 + 1 = 8.
	/// </summary>
	public static string[] propNames;
	public static string[] propSpriteNames;
	/// <summary>Indexed by PropsClassify.</summary>
	public static int[] curSelectedProps;
	public static bool bRadar;
	public static int radarPrice;
	public static string radar;
	public static string radarDesc;
	
	//  modes
	public static bool bModeSniperActive;
	public static bool bModeKnifeActive;
	public static int ModeSniperPrice;
	public static int ModeKnifePrice;
	/// <summary>
	/// The per-mode AI values default to 1 and the counts to 6 with nothing saved; terroristsCount
	/// is not saved, and Load always sets it to 6.
	/// </summary>
	public static float competitiveModeAI;
	public static int competitiveModeGCount;
	public static float sniperModeAI;
	public static int sniperModeGCount;
	public static float knifeModeAI;
	public static int knifeModeGCount;
	public static float terroristsIntelligent;
	public static int terroristsCount;
	
	//  maps
	public static string[] mapNames;
	/// <summary>
	/// Map arrays are 0-based while curMap is 1-based, so map n uses index n - 1. With nothing
	/// saved, only index 0 is unlocked, it costs 0, and every map starts at level 1.
	/// </summary>
	public static int[] mapPrice;
	public static bool[] mapBActivate;
	public static int[] mapLv;
	/// <summary>Per map: width, depth, unused, offset.</summary>
	public static float[,] mapWH;
	
	//  defence
	public static int defensePower;
	public static string defenseValueStr;
	
	//  settings
	public static bool isSound;
	public static float sensitivityValue;
	public static float fov;
	public static float fovmin;
	public static float fovmax;
	public static bool bFirstPlay;
	
	//  match
	public static int shootCount;
	public static int shoothited;
	public static Vector2 touchDownPosition;
	public static Vector2 touchUpPosition;
	
	//  messages
	public static string gCooling;
	public static string noBullets;
	public static string inputCoins;
	/// <summary>"$" is replaced by the number of kills.</summary>
	public static string needKill;
	
	/// <summary>
	/// Runs Load once, before the first access to any member of the class.
	/// </summary>
	static GameData() {
		Load();
	}
	
	/// <summary>
	/// Factor on zombie damage; 1 with no defence, falling as defence rises (400 gives 0.2).
	/// </summary>
	public static float defensePowerxs {
		get {
			// Example: defensePower 100 gives 100 / 200 = 0.5; for positive values the factor
			// shrinks toward 0 but never reaches it.
			return 100f / (100f + defensePower);
		}
	}
	
	/// <summary>
	/// Every field is replaced, including gameState, curMode, curMap and the in-match counters. New
	/// arrays are made, so an old array still held elsewhere no longer sees updates. Unsaved
	/// changes, such as gunBullets not yet written by saveGunBullets, are dropped.
	/// </summary>
	public static void Load() {
		gameState = GameState.QMODE;
		curMode = GameMode.CompetitiveMode;
		curMap = 1;
		
		coinCount = PlayerPrefs.GetInt("coinCount", 5000);
		
		guns = new string[]{"AK47", "M4A1", "M16A2", "AN94", "M1911A1",
			"AWP", "AWP2", "TRG42", "M249", "M60",
			"Knife", "Knife2", "HK417", "MG3", "HK23",
			"QBarrel", "Saiga12K", "SFGun", "SPAS12", "AS50",
			"Grenade"};
		wpSpriteNames = new string[]{"ak47_normal", "m4a1_normal", "m16a2_normal", "an94_normal", "m1911a1_normal",
			"awp_normal", "awp2_normal", "trg42_normal", "m249_normal", "m60_normal",
			"knife_normal", "knife2_normal", "hk417_normal", "mg3_normal", "hk23_normal",
			"qbarrel_normal", "saiga12k_normal", "sfgun_normal", "spas12_normal", "as50_normal",
			"grenade_normal"};
		gunsPrice = new int[]{400, 1000, 1200, 1500, 200,
			2000, 3000, 3500, 2500, 3000,
			500, 1000, 2000, 4000, 3500,
			5000, 2500, 6000, 1500, 5000,
			0};
		gunsBulletsPrice = new int[]{20, 20, 20, 20, 10,
			40, 50, 50, 50, 50,
			10, 10, 25, 60, 50,
			60, 30, 60, 30, 60,
			10};
		gunsBulletsPerClip = new int[]{30, 30, 30, 30, 7,
			10, 10, 5, 100, 100,
			1, 1, 30, 100, 100,
			100, 8, 100, 8, 5,
			1};
		gunsAttackPowerPre = new float[]{40, 42, 44, 46, 25,
			100, 110, 90, 45, 50,
			50, 60, 50, 55, 48,
			60, 70, 65, 80, 120,
			100};
		RELOAD = new float[]{2.5f, 2.5f, 2.5f, 2.5f, 1.5f,
			3.5f, 3.5f, 3.5f, 4.5f, 4.5f,
			0.5f, 0.5f, 2.5f, 4.5f, 4.5f,
			4.5f, 3f, 4.5f, 3f, 3.5f,
			1f};
		FRATES = new float[]{10, 11, 9, 10, 4,
			1, 1, 1.2f, 12, 11,
			2, 2.5f, 8, 13, 12,
			14, 3, 15, 1.5f, 1,
			1};
		// n is 21. gunsBulletsPerClip and gunsAttackPowerPre must have at least that many entries,
		// or the loop throws when it reads past their end.
		int n = guns.Length;
		gunBullets = new int[n];
		gunsBulletsClip = new int[n];
		LV = new int[n];
		gunsAttackPower = new float[n];
		gunBActivate = new bool[n];
		for (int i = 0; i < n; i++) {
			gunBullets[i] = PlayerPrefs.GetInt("gunBullets" + i, gunsBulletsPerClip[i]);
			gunsBulletsClip[i] = PlayerPrefs.GetInt("gunsBulletsClip" + i, 5);
			LV[i] = PlayerPrefs.GetInt("LV" + i, 0);
			// attackPower gets the level just read, so the derived power matches the saved level
			// from the start.
			gunsAttackPower[i] = attackPower(i, LV[i]);
			gunBActivate[i] = GetBool("gunBActivate" + i, i == 0 || i == 4 || i == 20);
		}
		curSelectedGun = 0;
		curSelectedMainGun = PlayerPrefs.GetInt("curSelectedMainGun", 0);
		// The sub gun defaults to 4, the M1911A1.
		curSelectedSubGun = PlayerPrefs.GetInt("curSelectedSubGun", 4);
		
		GlovesCP = new int[,]{
			{0, 0, 0},
			{500, 1000, 1500},
			{5, 10, 15},
			{PROP_FULL_LIFE, PROP_FULL_LIFE, PROP_FULL_LIFE}};
		ArmorCP = new int[,]{
			{0, 0, 0},
			{800, 1500, 2500},
			{20, 50, 100},
			{PROP_FULL_LIFE, PROP_FULL_LIFE, PROP_FULL_LIFE}};
		MedicalCP = new int[,]{
			{3},
			{100},
			{40},
			{PROP_FULL_LIFE}};
		GrenadeCP = new int[,]{
			{3, 0, 0},
			{100, 200, 300},
			{6, 8, 10},
			{PROP_FULL_LIFE, PROP_FULL_LIFE, PROP_FULL_LIFE}};
		DecoyCP = new int[,]{
			{2},
			{200},
			{20},
			{PROP_FULL_LIFE}};
		// Overlays only rows 0 (owned) and 3 (uses left), from keys such as "GlovesCount0" and
		// "GlovesLife0"; prices and effects always come from the literals. The tables must exist
		// before this loop, since propTable returns the fields just set. With nothing saved, a
		// player owns 3 medkits, 3 frag grenades and 2 decoys.
		for (int t = 0; t < propKeys.Length; t++) {
			int[,] cp = propTable(t);
			for (int i = 0; i < cp.GetLength(1); i++) {
				cp[0, i] = PlayerPrefs.GetInt(propKeys[t] + "Count" + i, cp[0, i]);
				cp[3, i] = PlayerPrefs.GetInt(propKeys[t] + "Life" + i, cp[3, i]);
			}
		}
		GlovesClassify = new string[,]{
			{"Leather Gloves", "Tactical Gloves", "Combat Gloves"},
			{"Steadier aim.", "Much steadier aim.", "Rock-steady aim."}};
		ArmorClassify = new string[,]{
			{"Light Armor", "Kevlar Armor", "Heavy Armor"},
			{"Adds 20 life.", "Adds 50 life.", "Adds 100 life."}};
		MedicalClassify = new string[,]{
			{"Medkit"},
			{"Restores 40 life."}};
		GrenadeClassify = new string[,]{
			{"Frag Grenade", "HE Grenade", "Cluster Grenade"},
			{"Blast radius 6.", "Blast radius 8.", "Blast radius 10."}};
		DecoyClassify = new string[,]{
			{"Decoy"},
			{"Draws the zombies away from you."}};
		propNames = new string[]{"Leather Gloves", "Tactical Gloves", "Combat Gloves",
			"Light Armor", "Kevlar Armor", "Heavy Armor",
			"Medkit",
			"Frag Grenade", "HE Grenade", "Cluster Grenade",
			"Decoy",
			"Radar"};
		propSpriteNames = new string[]{"Gloves1", "Gloves2", "Gloves3",
			"Armor1", "Armor2", "Armor3",
			"Medical1",
			"Grenade1", "Grenade2", "Grenade3",
			"Decoy1",
			"radar"};
		curSelectedProps = new int[propKeys.Length];
		for (int t = 0; t < curSelectedProps.Length; t++) {
			curSelectedProps[t] = PlayerPrefs.GetInt("curSelectedProps" + t, 0);
		}
		bRadar = GetBool("bRadar", false);
		radarPrice = 2000;
		radar = "Radar";
		radarDesc = "Shows where you are on the minimap.";
		
		bModeSniperActive = GetBool("bModeSniperActive", false);
		bModeKnifeActive = GetBool("bModeKnifeActive", false);
		ModeSniperPrice = 3000;
		ModeKnifePrice = 3000;
		competitiveModeAI = PlayerPrefs.GetFloat("competitiveModeAI", 1f);
		competitiveModeGCount = PlayerPrefs.GetInt("competitiveModeGCount", 6);
		sniperModeAI = PlayerPrefs.GetFloat("sniperModeAI", 1f);
		sniperModeGCount = PlayerPrefs.GetInt("sniperModeGCount", 6);
		knifeModeAI = PlayerPrefs.GetFloat("knifeModeAI", 1f);
		knifeModeGCount = PlayerPrefs.GetInt("knifeModeGCount", 6);
		terroristsIntelligent = PlayerPrefs.GetFloat("terroristsIntelligent", 1f);
		terroristsCount = 6;
		
		mapNames = new string[]{"Downtown", "Desert", "Harbor", "Factory", "Snowfield"};
		mapPrice = new int[]{0, 1000, 1500, 2000, 3000};
		mapBActivate = new bool[mapNames.Length];
		mapLv = new int[mapNames.Length];
		for (int i = 0; i < mapNames.Length; i++) {
			mapBActivate[i] = GetBool("mapBActivate" + i, i == 0);
			mapLv[i] = PlayerPrefs.GetInt("mapLv" + i, 1);
		}
		mapWH = new float[,]{
			{100, 100, 0, 0},
			{100, 100, 0, 0},
			{100, 100, 0, 0},
			{100, 100, 0, 0},
			{100, 100, 0, 0}};
		
		defensePower = PlayerPrefs.GetInt("defensePower", 0);
		defenseValueStr = "Defense: ";
		
		isSound = true;
		sensitivityValue = PlayerPrefs.GetFloat("sensitivityValue", 0.5f);
		// QPlay assumes fovmax - fovmin is 37.
		fovmin = 23f;
		fovmax = 60f;
		// The field of view starts halfway: 23 + 37 * 0.5 = 41.5.
		fov = fovmin + (fovmax - fovmin) * 0.5f;
		// The key is written at once, so bFirstPlay is true only on the first Load ever; a second
		// Load in the same run already reads false.
		bFirstPlay = !PlayerPrefs.HasKey("firstPlayDone");
		if (bFirstPlay) {
			PlayerPrefs.SetInt("firstPlayDone", 1);
			PlayerPrefs.Save();
		}
		
		shootCount = 0;
		shoothited = 0;
		touchDownPosition = new Vector2(0f, 0f);
		touchUpPosition = new Vector2(0f, 0f);
		
		gCooling = "The grenade is cooling down!";
		noBullets = "No bullets left!";
		inputCoins = "Please enter a number of coins.";
		needKill = "Kill $ zombies";
	}
	
	static bool GetBool(string key, bool defaultValue) {
		// Bools are kept as ints, and any saved non-zero value reads as true.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}
	
	static void SetBool(string key, bool b) {
		PlayerPrefs.SetInt(key, b ? 1 : 0);
	}
	
	/// <summary>
	/// Example: AK47 (base 40) at level 3 gives 40 + 3 * 40 * 0.2 = 64.
	/// </summary>
	static float attackPower(int i, int lv) {
		// Same sum QUpgrade shows: base plus 20% of the base per level.
		return gunsAttackPowerPre[i] + lv * gunsAttackPowerPre[i] * 0.2f;
	}
	
	/// <summary>
	/// The prop table of a PropsClassify value, or null for any other number.
	/// </summary>
	static int[,] propTable(int type) {
		switch (type) {
			case (int)PropsClassify.Gloves:
				return GlovesCP;
			case (int)PropsClassify.Armor:
				return ArmorCP;
			case (int)PropsClassify.Medical:
				return MedicalCP;
			case (int)PropsClassify.Grenade:
				return GrenadeCP;
			case (int)PropsClassify.Decoy:
				return DecoyCP;
			default:
				return null;
		}
	}
	
	//  coins
	
	public static void saveCoinCount(int count) {
		coinCount = count;
		PlayerPrefs.SetInt("coinCount", count);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Takes count * price coins and returns count, or returns 0 and shows a message when there
	/// are not enough.
	/// </summary>
	public static int Buy(int count, int price) {
		// Example: 3 items at 100 cost 300. With 250 coins nothing is taken, 0 is returned and the
		// message is broadcast as "showMsg". A count of 0 costs 0, so it passes whenever coinCount
		// is at least 0 and returns 0 without a message.
		int total = count * price;
		if (coinCount >= total) {
			saveCoinCount(coinCount - total);
			return count;
		}
		Messenger<string>.Broadcast("showMsg", NOT_ENOUGH_COINS);
		return 0;
	}
	
	//  guns
	
	public static void saveGunBullets() {
		// Writes every gun's count in one go, unlike the other gun saves, which take one index.
		for (int i = 0; i < gunBullets.Length; i++) {
			PlayerPrefs.SetInt("gunBullets" + i, gunBullets[i]);
		}
		PlayerPrefs.Save();
	}
	
	public static void saveGunBulletsClip(int i, int n) {
		gunsBulletsClip[i] = n;
		PlayerPrefs.SetInt("gunsBulletsClip" + i, n);
		PlayerPrefs.Save();
	}
	
	public static void saveGunBActivate(int i, bool b) {
		gunBActivate[i] = b;
		SetBool("gunBActivate" + i, b);
		PlayerPrefs.Save();
	}
	
	public static void saveGunLevel(int i, int lv) {
		LV[i] = lv;
		gunsAttackPower[i] = attackPower(i, lv);
		PlayerPrefs.SetInt("LV" + i, lv);
		PlayerPrefs.Save();
	}
	
	public static void saveCurSelectedMainGun(int i) {
		curSelectedMainGun = i;
		PlayerPrefs.SetInt("curSelectedMainGun", i);
		PlayerPrefs.Save();
	}
	
	public static void saveCurSelectedSubGun(int i) {
		curSelectedSubGun = i;
		PlayerPrefs.SetInt("curSelectedSubGun", i);
		PlayerPrefs.Save();
	}
	
	//  props
	
	public static void saveSelectedProp() {
		for (int t = 0; t < curSelectedProps.Length; t++) {
			PlayerPrefs.SetInt("curSelectedProps" + t, curSelectedProps[t]);
		}
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Sets and saves the owned count (row 0) of a prop; type is a PropsClassify value. inMatch
	/// makes no difference to what is saved.
	/// </summary>
	public static void savePropCount(int type, int index, int count, bool inMatch) {
		// An unknown type is ignored silently. An index past the table's columns throws, e.g.
		// index 1 for Medical, which has one column.
		int[,] cp = propTable(type);
		if (cp == null) {
			return;
		}
		cp[0, index] = count;
		PlayerPrefs.SetInt(propKeys[type] + "Count" + index, count);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Saves the uses left (row 3). When they run out, the next item starts with full uses.
	/// </summary>
	public static void savePropLife(int type, int index, int life) {
		int[,] cp = propTable(type);
		if (cp == null) {
			return;
		}
		// Example: an equipped item at 1 use is used once, so life becomes 0 and is stored as 5,
		// the full life of the next item. Negative values are handled the same way.
		if (life <= 0) {
			life = PROP_FULL_LIFE;
		}
		cp[3, index] = life;
		PlayerPrefs.SetInt(propKeys[type] + "Life" + index, life);
		PlayerPrefs.Save();
	}
	
	public static void saveBRadar(bool b) {
		bRadar = b;
		SetBool("bRadar", b);
		PlayerPrefs.Save();
	}
	
	//  modes
	
	public static void saveModeSniperActive(bool b) {
		bModeSniperActive = b;
		SetBool("bModeSniperActive", b);
		PlayerPrefs.Save();
	}
	
	public static void saveModeKnifeActive(bool b) {
		bModeKnifeActive = b;
		SetBool("bModeKnifeActive", b);
		PlayerPrefs.Save();
	}
	
	public static void saveCompetitiveModeAI(float ai) {
		competitiveModeAI = ai;
		PlayerPrefs.SetFloat("competitiveModeAI", ai);
		PlayerPrefs.Save();
	}
	
	public static void saveCompetitiveModeGCount(int count) {
		competitiveModeGCount = count;
		PlayerPrefs.SetInt("competitiveModeGCount", count);
		PlayerPrefs.Save();
	}
	
	public static void saveSniperModeAI(float ai) {
		sniperModeAI = ai;
		PlayerPrefs.SetFloat("sniperModeAI", ai);
		PlayerPrefs.Save();
	}
	
	public static void saveSniperModeGCount(int count) {
		sniperModeGCount = count;
		PlayerPrefs.SetInt("sniperModeGCount", count);
		PlayerPrefs.Save();
	}
	
	public static void saveKnifeModeAI(float ai) {
		knifeModeAI = ai;
		PlayerPrefs.SetFloat("knifeModeAI", ai);
		PlayerPrefs.Save();
	}
	
	public static void saveKnifeModeGCount(int count) {
		knifeModeGCount = count;
		PlayerPrefs.SetInt("knifeModeGCount", count);
		PlayerPrefs.Save();
	}
	
	public static void saveTerroristsIntelligent(float ti) {
		terroristsIntelligent = ti;
		PlayerPrefs.SetFloat("terroristsIntelligent", ti);
		PlayerPrefs.Save();
	}
	
	//  maps
	
	/// <summary>i0 is 0-based.</summary>
	public static void saveMapBActivate(int i0, bool b) {
		mapBActivate[i0] = b;
		SetBool("mapBActivate" + i0, b);
		PlayerPrefs.Save();
	}
	
	/// <summary>i0 is 0-based.</summary>
	public static void saveMapLevel(int i0, int lv) {
		mapLv[i0] = lv;
		PlayerPrefs.SetInt("mapLv" + i0, lv);
		PlayerPrefs.Save();
	}
	
	/// <summary>Stars won on a zombie level; map is 1-based, 0 when never won.</summary>
	public static int getMapRank(int map, int level) {
		// Read straight from PlayerPrefs on each call, with keys such as "mapRank1_3". No field
		// holds it, so Load does not touch it.
		return PlayerPrefs.GetInt("mapRank" + map + "_" + level, 0);
	}
	
	public static void saveMapRank(int map, int level, int stars) {
		PlayerPrefs.SetInt("mapRank" + map + "_" + level, stars);
		PlayerPrefs.Save();
	}
	
	//  defence and settings
	
	public static void saveDefensePower(int dp) {
		defensePower = dp;
		PlayerPrefs.SetInt("defensePower", dp);
		PlayerPrefs.Save();
	}
	
	public static void saveSensitivityValue(float v) {
		sensitivityValue = v;
		PlayerPrefs.SetFloat("sensitivityValue", v);
		PlayerPrefs.Save();
	}
	
	//  match
	
	/// <summary>
	/// Removes every enemy, alive or dead, and at a match's start resets the hit counters.
	/// </summary>
	public static void ClearAll() {
		// QOver reads the shot counters for the stars after its own ClearAll, so only the call at
		// a match's start (already in GAMEPLAY) zeroes them.
		if (gameState == GameState.GAMEPLAY) {
			shootCount = 0;
			shoothited = 0;
		}
		DestroyTagged("Gangsters");
		DestroyTagged("Zombie");
		DestroyTagged("GangstersDeath");
	}
	
	static void DestroyTagged(string tag) {
		// Object.Destroy only marks the object, and Unity removes it at the end of the frame. A
		// search made right after ClearAll therefore still finds these objects.
		GameObject[] objs = GameObject.FindGameObjectsWithTag(tag);
		if (objs == null) {
			return;
		}
		foreach (GameObject go in objs) {
			if (go != null) {
				Object.Destroy(go);
			}
		}
	}
	
	/// <summary>
	/// Removes the grenades, decoys and effects still in the scene.
	/// </summary>
	public static void ClearEffect() {
		DestroyAll(typeof(Bomb));
		DestroyAll(typeof(Egg));
		DestroyAll(typeof(DestroyEffect));
	}
	
	static void DestroyAll(System.Type type) {
		// FindObjectsOfType returns active objects only, so inactive bombs, eggs or effects stay.
		// The whole GameObject is destroyed, not only the found component.
		Object[] objs = Object.FindObjectsOfType(type);
		if (objs == null) {
			return;
		}
		foreach (Object o in objs) {
			Component c = o as Component;
			if (c != null) {
				Object.Destroy(c.gameObject);
			}
		}
	}
}
