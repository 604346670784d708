// The example host's scene: what Unity would load from the game's level, built in code, with the
// fields wired as the inspector would. The art is blank: sprites are placeholders of one size,
// sounds are named clips, models are box colliders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the level in code on every Build. The statics atlas and bombPrefab are filled while
/// BuildObjects runs and read by the helpers it calls later, so the atlas must exist before any
/// sprite and bombPrefab before any Weapon.
/// </summary>
public static class Scene {
	/// <summary>
	/// Objects created under a parent take the parent's layer (see Obj). Player shots mask out
	/// PlayerLayer, and Weapon sets the mask to every layer but 8.
	/// </summary>
	public const int PlayerLayer = 8;
	public const int EnemyLayer = 9;

	static UIAtlas atlas;
	static GameObject bombPrefab;

	/// <summary>
	/// The index is the weapon slot, 0 to 22, and it must match the 23 prefabs made in
	/// BuildObjects. Weapon drops the first two characters, so "v_ak47" gives "Player_ak47" and the
	/// clip prefix "ak47".
	/// </summary>
	static readonly string[] gunObjects = {
		"v_ak47", "v_m4a1", "v_m16a2", "v_an94", "v_m1911a1", "v_awp", "v_awp2", "v_trg42", "v_m249", "v_m60",
		"v_knife", "v_knife2", "v_hk417", "v_mg3", "v_hk23", "v_qbarrel", "v_saiga12k", "v_sfgun", "v_spas12ex2_2", "v_as50",
		"v_grenade1", "v_grenade2", "v_grenade3" };

	/// <summary>
	/// Runs parallel to gunObjects. Both knife slots share one controller, and the last three slots
	/// get no sound controller at all.
	/// </summary>
	static readonly Type[] gunSounds = {
		typeof(AK47SoundController), typeof(M4SoundController), typeof(M16a2SoundController), typeof(An94SoundController),
		typeof(M1911A1SoundController), typeof(Awp1BLTSoundController), typeof(Awp2SoundController), typeof(Trg42SoundController),
		typeof(M249SoundController), typeof(M60gSoundController), typeof(KnifeSoundController), typeof(KnifeSoundController),
		typeof(HK417SoundController), typeof(Mg3SoundController), typeof(Hk23SoundController), typeof(QbarrelSoundController),
		typeof(Saiga12KSoundController), typeof(SfgunSoundController), typeof(Spas12ex2SoundController), typeof(As50gSoundController),
		null, null, null };

	/// <summary>
	/// False only until the first Build. After that every Build counts as a restart.
	/// </summary>
	static bool built;

	/// <summary>
	/// A new level: the old objects and listeners go and the scene is built. After the first build
	/// it is a restart, so saved progress is read again (GameData loads itself when first used).
	/// </summary>
	public static void Build() {
		// All state left from a previous level is reset before building. With the random seed
		// fixed at 1, every build draws the same sequence.
		Engine.Clear();
		Messenger.Cleanup();
		Input.Reset();
		AudioSource.played.Clear();
		Application.quitRequested = false;
		UnityEngine.Random.seed = 1;
		if (built) {
			PlayerPrefs.Reload();
			GameData.Load();
		}
		built = true;
		// BuildObjects is handed to Engine.Load rather than called directly.
		Engine.Load(BuildObjects);
	}

	static void BuildObjects() {
		atlas = Obj("Atlas", null).AddComponent<UIAtlas>();
		// Every sprite name gets an entry with the same 100x50 rect. SpriteNames removes
		// duplicates, so each name is entered once.
		foreach (string s in SpriteNames()) {
			UIAtlas.Sprite sprite = new UIAtlas.Sprite();
			sprite.name = s;
			sprite.inner = new Rect(0, 0, 100, 50);
			atlas.spriteList.Add(sprite);
		}

		// The match.
		bombPrefab = BombPrefab();
		GameObject line = Obj("GameLineFire", null);
		GameSniper sniper = line.AddComponent<GameSniper>();
		sniper.playerControllerRotation = Quaternion.identity;
		// One player prefab per gun slot; the index selects from gunObjects and gunSounds.
		sniper.weapons = Enumerable.Range(0, 23).Select(i => Prefab(Weapon(i))).ToArray();
		sniper.maps = Enumerable.Range(1, 5).Select(i => Prefab(Map(i))).ToArray();
		sniper.hitWallEffect = Prefab(Effect("HitWall"));
		sniper.bloodOutEffectGreen = Prefab(Effect("BloodGreen"));
		sniper.bloodOutEffectRed = Prefab(Effect("BloodRed"));
		sniper.playerbloodOutEffect = Prefab(Effect("PlayerBlood"));
		sniper.skybox1 = Named(new Material(), "skybox1");
		sniper.skybox2 = Named(new Material(), "skybox2");
		Lead lead = line.AddComponent<Lead>();
		// Clip names are built from these prefixes, e.g. "enemy_" plus the field name.
		Clips(line.AddComponent<GameSoundController>(), "enemy");
		Clips(line.AddComponent<GameSoundController2>(), "game");

		GameObject playerObj = Obj("PlayerObj", null);
		playerObj.layer = PlayerLayer;
		playerObj.AddComponent<CharacterController>();
		// A live player for the selected main gun is also created under PlayerObj.
		// curSelectedMainGun must be a valid gunObjects index, 0 to 22.
		Weapon(GameData.curSelectedMainGun).transform.parent = playerObj.transform;
		Obj("Arms", null).AddComponent<GUITexture>().pixelInset = new Rect(400, 0, 256, 256);
		// Arms is found again by name so that it can be tagged "GUI" after creation.
		GameObject.Find("Arms").tag = "GUI";
		GameObject sight = Obj("Sight", null);
		sight.tag = "GUI";
		sight.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 800, 480);
		Obj("LeftJoystick", null).AddComponent<Joystick>();

		GameObject crystal = Obj("Crystal", null);
		crystal.transform.position = new Vector3(4, 0, 6);
		// The box is centred 0.5 above the crystal's origin, so the 1-unit cube sits on the floor.
		Box(crystal, new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1));
		crystal.AddComponent<EffectSound>().shuijing = Clip("crystal_loop");

		// The order matters: index 0 is the plain gangster, 1 the sniper and 2 the knife, as
		// assigned to gm below.
		GameObject[] gangsters = { Prefab(Gangster<GangsterQ>("Gangster")), Prefab(Gangster<GangsterSniperQ>("SniperGangster")),
			Prefab(Gangster<GangsterKnifeQ>("KnifeGangster")) };
		// Body scales only "Boss", by 1.5.
		GameObject[] zombies = new[] { "Doctor", "Fat", "Girl", "Skeleton", "Terror", "Boss" }.Select(n => Prefab(Zombie(n))).ToArray();
		GangsterQModeManager gm = Obj("GangsterQModeManager", null).AddComponent<GangsterQModeManager>();
		gm.gangster = gangsters[0];
		gm.sniperGangster = gangsters[1];
		gm.knifeGangster = gangsters[2];
		ZombieQModeManager zm = Obj("ZombieQModeManager", null).AddComponent<ZombieQModeManager>();
		zm.zombies = zombies;
		zm.crystal = crystal;
		EliteQModeManager em = Obj("EliteQModeManager", null).AddComponent<EliteQModeManager>();
		em.gangster = gangsters[0];
		em.zombies = zombies;
		Obj("FingerEvent", null).AddComponent<FingerEvent>();

		// The screens.
		GameObject root = Obj("UIRoot", null);
		root.AddComponent<SZUIRootScale>();
		Obj("AdjustGui", null).AddComponent<AdjustGui>();
		GameObject header = Header();
		GameObject modePanel = ModeScreen();
		GameObject aiPanel = AiScreen();
		GameObject mapPanel = MapScreen();
		GameObject levelPanel = LevelScreen();
		GameObject equipPanel = EquipScreen();
		GameObject upgradePanel = UpgradeScreen();
		// The weapons screen gets the upgrade panel passed in, so it can refer to that panel.
		GameObject wesPanel = WesScreen(upgradePanel);
		GameObject defensePanel = DefenseScreen();
		GameObject settingPanel = SettingScreen();
		GameObject shopPanel = Panel<QShop>("QShop", "ShopPanel", "qShop");
		Button("coinsBtn0", shopPanel);
		Button("coinsBtn1", shopPanel);
		GameObject luckPanel = Panel<QLuck>("QLuck", "LuckPanel", "qLuck");
		Label("LuckTitle", luckPanel, "Lucky draw");
		GameObject pausePanel = PauseScreen();
		GameObject overPanel = OverScreen();
		GameObject playPanel = PlayScreen(crystal);
		LeadSteps(lead);
		GameObject[] overlays = Overlays();

		QShowHide showHide = Obj("QShowHide", null).AddComponent<QShowHide>();
		// Only the header and mode screen are listed as first screens. Every panel in hideGuis
		// stays active here; only the panels hidden at the end of BuildObjects start off.
		showHide.firstGuis = new[] { header, modePanel };
		showHide.hideGuis = new[] { equipPanel, luckPanel, mapPanel, aiPanel, settingPanel, wesPanel, levelPanel, shopPanel };
		GameObject message = Obj("ShowMessage", null);
		ShowMessage sm = message.AddComponent<ShowMessage>();
		sm.guiText = Label("Message", message, "");
		GameObject target = Obj("TargetCamera", null);
		target.AddComponent<TargetCamera>().bloodSlider = Slider("CrystalBlood", target, 0, null, null);

		QOver over = Controller<QOver>(overPanel);
		// The result sprites and the second tutorial steps sit outside their panels, so they are
		// gathered from the fields that were just set and hidden along with the panels.
		GameObject[] results = over.result.Select(r => r.gameObject).ToArray();
		GameObject[] lead2 = lead.leads2ModeObj.Select(t => t.gameObject).ToArray();
		// Hiding is the last step, after every field has been wired to these objects. The upgrade,
		// defense, pause, over and play panels, the overlay widgets, the result sprites and the
		// second tutorial steps all start inactive.
		foreach (GameObject hidden in new[] { upgradePanel, defensePanel, pausePanel, overPanel, playPanel }.Concat(overlays).Concat(results).Concat(lead2)) {
			hidden.SetActiveRecursively(false);
		}
	}

	// ---- helpers -------------------------------------------------------------------------------

	static GameObject Obj(string name, GameObject parent) {
		// A child sits at its parent's origin with no rotation and takes the parent's layer. A
		// root object keeps its defaults.
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.parent = parent.transform;
			g.transform.localPosition = Vector3.zero;
			g.transform.localRotation = Quaternion.identity;
			g.layer = parent.layer;
		}
		return g;
	}

	static T Named<T>(T o, string name) where T : UnityEngine.Object {
		o.name = name;
		return o;
	}

	/// <summary>
	/// The same object is returned, so a call can wrap a build step inline.
	/// </summary>
	static GameObject Prefab(GameObject g) {
		Engine.MakePrefab(g);
		return g;
	}

	static AudioClip Clip(string name) {
		return Named(new AudioClip(), name);
	}

	/// <summary>Gives every AudioClip field of a sound controller a clip named prefix_field.</summary>
	static void Clips(Component controller, string prefix) {
		// Only public instance fields are visited. An AudioClip field gets "prefix_field", e.g.
		// "ak47_shoot"; an AudioClip[] field gets two clips, "prefix_field1" and "prefix_field2";
		// other fields are left alone.
		foreach (FieldInfo f in controller.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (f.FieldType == typeof(AudioClip)) {
				f.SetValue(controller, Clip(prefix + "_" + f.Name));
			} else if (f.FieldType == typeof(AudioClip[])) {
				f.SetValue(controller, new[] { Clip(prefix + "_" + f.Name + "1"), Clip(prefix + "_" + f.Name + "2") });
			}
		}
	}

	static BoxCollider Box(GameObject g, Vector3 center, Vector3 size) {
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.center = center;
		b.size = size;
		return b;
	}

	static Animation Anim(GameObject g, params string[] names) {
		Animation a = g.AddComponent<Animation>();
		foreach (string n in names) {
			// Clip length comes from the name. Anything containing "reload" (e.g. "run_reload_m4")
			// lasts 1.5 s, names starting with "death" 1 s, "draw" 0.5 s, exactly "shoot1" 0.3 s,
			// and everything else, "shoot2" included, 0.6 s.
			float length = n.Contains("reload") ? 1.5f : n.StartsWith("death") ? 1f : n == "draw" ? 0.5f : n == "shoot1" ? 0.3f : 0.6f;
			a.AddClip(Named(new AnimationClip(), n), n);
			a[n].clip.length = length;
		}
		return a;
	}

	static IEnumerable<string> SpriteNames() {
		// The weapon and prop sprite names from GameData come first. Distinct drops repeats across
		// the three lists.
		return GameData.wpSpriteNames.Concat(GameData.propSpriteNames).Concat(new[] {
			"CMode", "ZMode", "EMode", "modeknife", "modesniper", "KnifeMode", "SniperMode", "lock", "button",
			"map1", "map2", "map3", "map4", "map5", "star1", "star2", "star3", "unlocklevel", "curlevel",
			"success", "success-di", "failed", "failed di", "Grenade1", "Grenade2", "Grenade3", "Armor1", "Armor2", "Armor3",
			"Gloves1", "Gloves2", "Gloves3", "Medical1", "Decoy1", "radar", "dot" }).Distinct();
	}

	/// <summary>
	/// Creates a named child and adds T to it, unlike Host's Widget, which looks one up.
	/// </summary>
	static T Widget<T>(string name, GameObject parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, string text) {
		UILabel l = Widget<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName) {
		return SpriteOf(Widget<UISprite>(name, parent), spriteName);
	}

	/// <summary>
	/// Reads the static atlas, so it works only after BuildObjects has created that atlas.
	/// </summary>
	static T SpriteOf<T>(T s, string spriteName) where T : UISprite {
		s.atlas = atlas;
		s.spriteName = spriteName;
		return s;
	}

	/// <summary>An NGUI button: a sprite with BtnClick, named as the scripts compare it.</summary>
	static GameObject Button(string name, GameObject parent) {
		GameObject b = Obj(name, parent);
		SpriteOf(b.AddComponent<UISprite>(), "button");
		b.AddComponent<BtnClick>();
		return b;
	}

	/// <summary>
	/// Returns the sprite rather than the object, so screens can store it in sprite fields.
	/// </summary>
	static T ButtonSprite<T>(string name, GameObject parent, string spriteName) where T : UISprite {
		GameObject b = Obj(name, parent);
		T s = SpriteOf(b.AddComponent<T>(), spriteName);
		b.AddComponent<BtnClick>();
		return s;
	}

	/// <summary>
	/// The receiver and function name are passed through as given; the screens pass null for
	/// sliders with no callback.
	/// </summary>
	static UISlider Slider(string name, GameObject parent, float value, GameObject receiver, string function) {
		UISlider s = Widget<UISlider>(name, parent);
		s.sliderValue = value;
		s.eventReceiver = receiver;
		s.functionName = function;
		return s;
	}

	static GameObject[] Many(string prefix, GameObject parent, int count) {
		// Names run from prefix1 to prefixN, so "UpgradeStar" with 5 gives "UpgradeStar1" through
		// "UpgradeStar5". Every one shows "star1".
		return Enumerable.Range(1, count).Select(i => Sprite(prefix + i, parent, "star1").gameObject).ToArray();
	}

	/// <summary>The controller on an always-active object, its panel a child set into field panelField.</summary>
	static GameObject Panel<T>(string name, string panelName, string panelField) where T : MonoBehaviour {
		// The controller stays on the root holder, and the panel is its child. panelField must
		// name a public instance field of T, found by reflection.
		GameObject holder = Obj(name, null);
		T controller = holder.AddComponent<T>();
		GameObject panel = Obj(panelName, holder);
		typeof(T).GetField(panelField).SetValue(controller, panel);
		return panel;
	}

	static T Controller<T>(GameObject panel) where T : Component {
		// Works only for panels made by Panel, whose parent holds the controller.
		return panel.transform.parent.gameObject.GetComponent<T>();
	}

	// ---- the 3D side ---------------------------------------------------------------------------

	/// <summary>A player prefab for weapon slot i: Player, the gun's sound controller, the view and the gun.</summary>
	static GameObject Weapon(int i) {
		GameObject p = Obj("Player_" + gunObjects[i].Substring(2), null);
		p.tag = "Player";
		p.layer = PlayerLayer;
		Player player = p.AddComponent<Player>();
		// Slots whose gunSounds entry is null get no sound controller.
		if (gunSounds[i] != null) {
			Clips(p.AddComponent(gunSounds[i]), gunObjects[i].Substring(2));
		}
		GameObject view = Obj("PlayerController", p);
		// The view sits 1.6 units above the player's origin.
		view.transform.localPosition = new Vector3(0, 1.6f, 0);
		GameObject cam = Obj("Camera", view);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Obj("CameraMain", view);
		Obj("CameraSight", view);
		GameObject gun = Obj(gunObjects[i], view);
		gun.transform.localPosition = new Vector3(0.3f, -0.3f, 0.5f);
		Anim(gun, "idle", "draw", "reload", "shoot1", "shootfast", "pullpin", "throw", "deploy");
		gun.AddComponent<SniperAnim>().gun = gun;
		GameObject shootPos = Obj("shootPos", gun);
		shootPos.transform.localPosition = new Vector3(0, 0, 0.5f);
		player.playerController = view;
		player.gunObject = gun;
		player.shootPos = shootPos.transform;
		player.fireEffect = Obj("FireEffect", shootPos).AddComponent<ParticleSystem>();
		// Every layer but PlayerLayer: ~(1 << 8) clears only bit 8.
		player.layerMask = ~(1 << PlayerLayer);
		player.bomb = bombPrefab;
		player.armGuiTextureObjs = new GameObject[0];
		return p;
	}

	/// <summary>A map: floor, walls round it, and the points the scripts find by tag.</summary>
	static GameObject Map(int n) {
		GameObject map = Obj("Map" + n, null);
		map.tag = "MAP";
		// Row n - 1 of mapWH gives map n's width and depth.
		float w = GameData.mapWH[n - 1, 0], d = GameData.mapWH[n - 1, 1];
		Box(Obj("Floor", map), new Vector3(0, -0.5f, 0), new Vector3(w, 1, d));
		// The walls stand 5 units inside the floor's edge. For a width of 100, the east wall sits
		// at x = 45.
		Box(Obj("WallNorth", map), new Vector3(0, 5, d / 2 - 5), new Vector3(w, 10, 1));
		Box(Obj("WallSouth", map), new Vector3(0, 5, -d / 2 + 5), new Vector3(w, 10, 1));
		Box(Obj("WallEast", map), new Vector3(w / 2 - 5, 5, 0), new Vector3(1, 10, d));
		Box(Obj("WallWest", map), new Vector3(-w / 2 + 5, 5, 0), new Vector3(1, 10, d));
		// The tag carries the map number, e.g. "PlayerPos1", and so do the point tags below.
		Point(map, "PlayerPos" + n, 0, 0);
		foreach (Vector2 v in new[] { new Vector2(-6, 14), new Vector2(6, 14), new Vector2(0, 20), new Vector2(-10, 24), new Vector2(10, 24) }) {
			Point(map, "GangstersPoint" + n, v.x, v.y);
		}
		foreach (Vector2 v in new[] { new Vector2(-12, 30), new Vector2(12, 30), new Vector2(0, 34) }) {
			Point(map, "GangstersHidePoint" + n, v.x, v.y);
		}
		return map;
	}

	/// <summary>A point tagged for the scripts, facing the player's spawn point.</summary>
	static void Point(GameObject map, string tag, float x, float z) {
		GameObject p = Obj(tag, map);
		p.tag = tag;
		p.transform.localPosition = new Vector3(x, 0, z);
		// Rotation points from the spot toward the map origin. A spot at (0, 12) faces along -z.
		p.transform.localRotation = Quaternion.LookRotation(new Vector3(-x, 0, -z), Vector3.up);
	}

	static GameObject Effect(string name) {
		GameObject e = Obj(name, null);
		e.AddComponent<ParticleSystem>();
		e.AddComponent<DestroyEffect>().duration = 1f;
		return e;
	}

	static GameObject BombPrefab() {
		GameObject b = Obj("Bomb", null);
		b.AddComponent<Rigidbody>();
		// The explosion is a separate prefab held by the bomb.
		b.AddComponent<Bomb>().bombBz = Prefab(Effect("Explosion"));
		return Prefab(b);
	}

	/// <summary>An enemy body: head and body colliders tagged for the player's shots.</summary>
	static void Body(GameObject e, float scale) {
		// Body reads the role back as RoleImp, so callers add the role component before calling
		// it. With scale 1.5, the head sits at 2.55 and the body box is 1.05x2.25x1.05, centred at
		// 1.125. A layerMask of 1 selects layer 0 only.
		e.layer = EnemyLayer;
		GameObject head = Obj("Head", e);
		head.tag = "GangsterHead";
		head.transform.localPosition = new Vector3(0, 1.7f * scale, 0);
		Box(head, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f) * scale);
		GameObject body = Obj("Body", e);
		body.tag = "GangsterBody";
		Box(body, new Vector3(0, 0.75f * scale, 0), new Vector3(0.7f, 1.5f, 0.7f) * scale);
		e.AddComponent<NavMeshAgent>();
		RoleImp role = e.GetComponent<RoleImp>();
		role.headObj = head.transform;
		role.layerMask = 1;
	}

	static GameObject Gangster<T>(string name) where T : GangsterQ {
		GameObject g = Obj(name, null);
		T role = g.AddComponent<T>();
		Body(g, 1f);
		role.fireEffectParticleSystem = Obj("Fire", g).AddComponent<ParticleSystem>();
		// The same set of actions is repeated for each suffix group (none, _m4, _j, _d), followed
		// by four death clips.
		Anim(g, "idle", "crouch_idle", "run", "walk", "run_reload", "crouch_reload", "stand_reload", "shoot", "walk_shoot", "run_shoot", "crouch_shoot",
			"idle_m4", "crouch_idle_m4", "run_m4", "walk_m4", "run_reload_m4", "crouch_reload_m4", "stand_reload_m4", "shoot_m4", "walk_shoot_m4",
			"run_shoot_m4", "crouch_shoot_m4", "idle_j", "crouch_idle_j", "run_j", "walk_j", "run_reload_j", "crouch_reload_j", "stand_reload_j",
			"shoot_j", "crouch_shoot_j", "idle_d", "run_d", "walk_d", "shoot_d", "shoot2_d", "walk_shoot_d", "run_shoot_d",
			"death1", "death2", "death3", "death4");
		g.AddComponent<GangsterQAnim>();
		g.AddComponent<QGangsterSoundController>();
		return g;
	}

	static GameObject Zombie(string name) {
		GameObject z = Obj(name, null);
		z.AddComponent<ZombieQ>();
		Body(z, name == "Boss" ? 1.5f : 1f);
		Anim(z, "idle", "idle2", "run", "walk", "shoot1", "shoot2", "shoot3", "shoot4", "death", "death1", "death2");
		z.AddComponent<ZombieQAnim>();
		return z;
	}

	// ---- the screens ---------------------------------------------------------------------------

	static GameObject Header() {
		GameObject panel = Panel<QCommon>("QCommon", "Header", "qCommon");
		QCommon c = Controller<QCommon>(panel);
		c.coins = Label("Coins", panel, "");
		c.modeLabel = Label("ModeLabel", panel, "");
		c.modeSprite = Sprite("ModeIcon", panel, "CMode");
		foreach (string b in new[] { "Back", "Setting", "More", "Exit", "Weapon", "Shop", "CoinsAdd", "Home", "ChangeMode", "Luck", "Map", "Equip" }) {
			Button(b, panel);
		}
		return panel;
	}

	static GameObject ModeScreen() {
		GameObject panel = Panel<QMode>("QMode", "ModePanel", "qMode");
		QMode c = Controller<QMode>(panel);
		c.modeSprite = Sprite("SelectedMode", panel, "CMode");
		for (int i = 1; i <= 5; i++) {
			Button("Mode" + i, panel);
		}
		// modeBgs follow GameMode's order: zombie, competitive, elite, sniper, knife.
		c.modeBgs = new[] { "ZombieBg", "CompetitiveBg", "EliteBg", "SniperBg", "KnifeBg" }.Select(n => Sprite(n, panel, "button")).ToArray();
		c.sniperLock = Sprite("SniperLock", panel, "lock").gameObject;
		c.knifeLock = Sprite("KnifeLock", panel, "lock").gameObject;
		Button("Next", panel);
		return panel;
	}

	static GameObject AiScreen() {
		GameObject panel = Panel<QAiCountSetting>("QAiCountSetting", "AiPanel", "qAiCountSetting");
		QAiCountSetting c = Controller<QAiCountSetting>(panel);
		// The count label starts at "6".
		c.countLabel = Label("Count", panel, "6");
		List<GameObject> bgs = new List<GameObject>();
		// Each difficulty has one button plus On and Off sprites, stored in pairs: btnBgs[0] is
		// HardLevel1On, btnBgs[1] is HardLevel1Off, and so on.
		for (int i = 1; i <= 4; i++) {
			Button("HardLevel" + i, panel);
			bgs.Add(Sprite("HardLevel" + i + "On", panel, "button").gameObject);
			bgs.Add(Sprite("HardLevel" + i + "Off", panel, "button").gameObject);
		}
		c.btnBgs = bgs.ToArray();
		Button("AddBtn", panel);
		Button("ReduceBtn", panel);
		Button("OKBtn", panel);
		return panel;
	}

	static GameObject MapScreen() {
		GameObject panel = Panel<QMap>("QMap", "MapPanel", "qMap");
		QMap c = Controller<QMap>(panel);
		c.maps = new UISprite[5];
		c.mapNames = new UILabel[5];
		for (int i = 0; i < 5; i++) {
			// Each map sprite doubles as a button and has its name label as a child.
			c.maps[i] = ButtonSprite<UISprite>("Map" + (i + 1), panel, "map" + (i + 1));
			c.mapNames[i] = Label("MapName" + (i + 1), c.maps[i].gameObject, "");
		}
		c.lockIcon = Sprite("MapLock", panel, "lock").transform;
		GameObject unlock = Button("UnlockBtn", panel);
		c.unlockBtn = unlock.transform;
		c.mapPrice = Label("MapPrice", unlock, "");
		Button("NextBtn", panel);
		return panel;
	}

	static GameObject LevelScreen() {
		GameObject panel = Panel<QZombieLevel>("QZombieLevel", "LevelPanel", "qZombieLevel");
		QZombieLevel c = Controller<QZombieLevel>(panel);
		c.map = Sprite("LevelMap", panel, "map1");
		c.mapName = Label("LevelMapName", panel, "");
		c.levelBoxs = new UISprite[8];
		c.levels = new UILabel[8];
		for (int i = 0; i < 8; i++) {
			// Eight level boxes, each a button sprite with a number label inside.
			c.levelBoxs[i] = ButtonSprite<UISprite>("Level" + (i + 1), panel, "unlocklevel");
			c.levels[i] = Label("LevelNum" + (i + 1), c.levelBoxs[i].gameObject, "");
		}
		c.task = Label("Task", panel, "");
		Button("PreBtn", panel);
		Button("NextBtn", panel);
		Button("NextPageBtn", panel);
		return panel;
	}

	static GameObject EquipScreen() {
		GameObject panel = Panel<QEquipped>("QEquipped", "EquipPanel", "qEquiped");
		QEquipped c = Controller<QEquipped>(panel);
		c.ts = panel.AddComponent<TweenScale>();
		string[] slots = { "Left1", "Left2", "Left3", "Left4", "Right1", "Right2", "Right3", "Right4" };
		GameObject[] buttons = slots.Select(s => Button(s, panel)).ToArray();
		c.armorSprite = Sprite("ArmorSprite", buttons[0], "Armor1");
		c.medicalSprite = Sprite("MedicalSprite", buttons[1], "Medical1");
		c.glovesSprite = Sprite("GlovesSprite", buttons[2], "Gloves1");
		c.decoySprite = Sprite("DecoySprite", buttons[3], "Decoy1");
		c.mainGunSprite = Sprite("MainGunSprite", buttons[4], "ak47_normal");
		c.grenadeSprite = Sprite("GrenadeSprite", buttons[5], "Grenade1");
		c.radarSprite = Sprite("RadarSprite", buttons[6], "radar");
		c.subGunSprite = Sprite("SubGunSprite", buttons[7], "ak47_normal");
		// The order is Left1, Left2, Left4, Left3, Right2, Right3, each with an "Add" sprite child
		// such as "Left1Add".
		c.addObjs = new[] { buttons[0], buttons[1], buttons[3], buttons[2], buttons[5], buttons[6] }
			.Select(b => Sprite(b.name + "Add", b, "button").gameObject).ToArray();
		c.defensePower = Label("DefensePower", panel, "");
		Button("Play", panel);
		Button("CVBtn", panel);
		return panel;
	}

	static GameObject UpgradeScreen() {
		GameObject panel = Panel<QUpgrade>("QUpgrade", "UpgradePanel", "gUpgrade");
		QUpgrade c = Controller<QUpgrade>(panel);
		c.stars = Many("UpgradeStar", panel, 5);
		c.attackforce = Label("UpgradeAttack", panel, "");
		c.needCoins = Label("UpgradeCoins", panel, "");
		c.afSlider = Slider("UpgradeSlider", panel, 0, null, null);
		Button("Upgrade", panel);
		Button("CloseBtn", panel);
		return panel;
	}

	static GameObject WesScreen(GameObject upgradePanel) {
		GameObject panel = Panel<QWES>("QWES", "WesPanel", "qWes");
		QWES c = Controller<QWES>(panel);
		c.gUpgradeObj = upgradePanel;
		foreach (string b in new[] { "WPBtn", "PropBtn", "SuiteBtn", "NextBtn" }) {
			Button(b, panel);
		}
		c.buyBtn = Button("BuyBtn", panel);
		c.equipBtn = Button("EBtn", panel);
		c.upgradeBtn = Button("UpgradeBtn", panel);

		GameObject tab1 = c.tab1 = Obj("WeaponTab", panel);
		c.gunSprite1 = ButtonSprite<UISprite>("gun1", tab1, "ak47_normal");
		c.leftname1 = Label("GunName1", c.gunSprite1.gameObject, "");
		c.leftEquip1 = Sprite("GunEquipped1", c.gunSprite1.gameObject, "button").gameObject;
		c.leftStars1 = Many("Gun1Star", c.gunSprite1.gameObject, 5);
		c.gunSprite2 = ButtonSprite<UISprite>("gun2", tab1, "ak47_normal");
		c.leftname2 = Label("GunName2", c.gunSprite2.gameObject, "");
		c.leftEquip2 = Sprite("GunEquipped2", c.gunSprite2.gameObject, "button").gameObject;
		c.leftStars2 = Many("Gun2Star", c.gunSprite2.gameObject, 5);
		c.mainSprite = Sprite("MainGun", tab1, "ak47_normal");
		c.mainStars = Many("MainStar", tab1, 5);
		c.equip = Sprite("GunEquipped", tab1, "button").gameObject;
		c.gunprice = Obj("GunPrice", tab1);
		c.gunPriceLabel = Label("GunPriceLabel", c.gunprice, "");
		c.mainname = Label("GunName", tab1, "");
		c.reloadTime = Label("Reload", tab1, "");
		c.frate = Label("FireRate", tab1, "");
		c.clipCapacity = Label("ClipCapacity", tab1, "");
		c.attackPower = Label("AttackPower", tab1, "");
		c.attackSlider = Slider("AttackSlider", tab1, 0, null, null);
		c.clips = Label("Clips", tab1, "");
		Button("BulletBtn", tab1);
		c.popupList = Obj("WeaponList", tab1);
		// Seven buttons, item0 to item6. The same names repeat under PropList, so a click by name
		// reaches whichever active one is found first.
		for (int i = 0; i <= 6; i++) {
			Button("item" + i, c.popupList);
		}

		GameObject tab2 = c.tab2 = Obj("PropTab", panel);
		c.propSprite1 = ButtonSprite<UISprite>("Prop1", tab2, "Gloves1");
		c.leftPropName1 = Label("PropName1", c.propSprite1.gameObject, "");
		c.propSprite2 = ButtonSprite<UISprite>("Prop2", tab2, "Gloves2");
		c.leftPropName2 = Label("PropName2", c.propSprite2.gameObject, "");
		c.mainPropSprite = Sprite("MainProp", tab2, "Gloves1");
		c.equipProp = Sprite("PropEquipped", tab2, "button").gameObject;
		c.propPrice = Obj("PropPrice", tab2);
		c.propPriceLabel = Label("PropPriceLabel", c.propPrice, "");
		c.propCount = Label("PropCount", tab2, "");
		c.propName = Label("PropName", tab2, "");
		c.propDesc = Label("PropDesc", tab2, "");
		c.popupPropList = Obj("PropList", tab2);
		for (int i = 0; i <= 6; i++) {
			Button("item" + i, c.popupPropList);
		}

		GameObject tab3 = c.tab3 = Obj("SuiteTab", panel);
		Button("suite1", tab3);
		Button("suite2", tab3);
		c.propSuiteSprites = Enumerable.Range(1, 5).Select(i => Sprite("SuiteItem" + i, tab3, "button")).ToArray();
		c.propSuiteCount = Enumerable.Range(1, 5).Select(i => Label("SuiteCount" + i, tab3, "")).ToArray();
		return panel;
	}

	static GameObject DefenseScreen() {
		GameObject panel = Panel<QUpgradeDefense>("QUpgradeDefense", "DefensePanel", "gUpgradeDefense");
		QUpgradeDefense c = Controller<QUpgradeDefense>(panel);
		c.defenseLabel = Label("Defense", panel, "");
		c.inputLabel = Label("CoinsInput", panel, "");
		Button("Upgrade", panel);
		Button("CloseBtn", panel);
		return panel;
	}

	static GameObject SettingScreen() {
		GameObject panel = Panel<QSetting>("QSetting", "SettingPanel", "qSetting");
		QSetting c = Controller<QSetting>(panel);
		c.musicOn = Button("MusicOnBtn", panel);
		c.musicOff = Button("MusicOffBtn", panel);
		// Slider changes are sent as "OnSensitivity" to the QSetting holder itself.
		c.sensitivity = Slider("Sensitivity", panel, 0.5f, c.gameObject, "OnSensitivity");
		Button("CloseBtn", panel);
		return panel;
	}

	static GameObject PauseScreen() {
		GameObject panel = Panel<QPause>("QPause", "PausePanel", "qPause");
		QPause c = Controller<QPause>(panel);
		c.musicOn = Button("MusicOnBtn", panel);
		c.musicOff = Button("MusicOffBtn", panel);
		c.sensitivity = Slider("PauseSensitivity", panel, 0.5f, c.gameObject, "OnSensitivityQPause");
		Button("BackBtn", panel);
		Button("ExitBtn", panel);
		return panel;
	}

	static GameObject OverScreen() {
		GameObject panel = Panel<QOver>("QOver", "OverPanel", "qOver");
		QOver c = Controller<QOver>(panel);
		GameObject holder = c.gameObject;
		// These sprites hang on the holder, not on the panel, which is why they are hidden
		// separately at the end of BuildObjects.
		c.resultSS = SpriteOf(Widget<UISlicedSprite>("Result", holder), "success");
		c.resultBg = SpriteOf(Widget<UISlicedSprite>("ResultBg", holder), "success-di");
		c.result = new[] { c.resultSS.gameObject.AddComponent<TweenScale>(), c.resultBg.gameObject.AddComponent<TweenScale>() };
		c.finishObj = Label("Finish", panel, "Mission complete").gameObject;
		c.failObj = Label("Fail", panel, "Mission failed").gameObject;
		c.kills = Label("Kills", panel, "");
		c.headShots = Label("HeadShots", panel, "");
		c.time = Label("Time", panel, "");
		c.reward = Label("Reward", panel, "");
		c.levelObj = Obj("LevelObj", panel);
		c.level = Label("Level", c.levelObj, "");
		c.stars = Many("OverStar", c.levelObj, 3);
		Button("CBtn", panel);
		return panel;
	}

	static GameObject PlayScreen(GameObject crystal) {
		GameObject panel = Panel<QPlay>("QPlay", "PlayPanel", "playObj");
		QPlay c = Controller<QPlay>(panel);
		c.cameraFovS = Slider("CameraFov", panel, 0.5f, c.gameObject, "DoCameraFovS");
		c.backObj = Button("BackBtn", panel);
		c.switchObj = Button("SwitchBtn", panel);
		c.hideObj = Button("HideBtn", panel);
		c.nohideObj = Button("ShootBtn", panel);
		foreach (string b in new[] { "ReloadBtn", "JumpBtn", "SlightBtn" }) {
			Button(b, panel);
		}
		// The fire button carries FireBtnClick instead of BtnClick. Host's touch and show accept
		// both.
		GameObject fire = Obj("FireBtn", panel);
		SpriteOf(fire.AddComponent<UISprite>(), "button");
		fire.AddComponent<FireBtnClick>();
		c.gunClip = Label("GunClip", panel, "");
		c.coinsCount = Label("CoinsCount", panel, "");
		c.bloodValue = Slider("Blood", panel, 1, null, null);
		c.killCount = Label("KillCount", panel, "");
		c.rounds = Label("Rounds", panel, "");
		c.medicalSS = ButtonSprite<UISlicedSprite>("MedicalBtn", panel, "Medical1");
		c.medicalCount = Label("MedicalCount", c.medicalSS.gameObject, "");
		c.clipSS = ButtonSprite<UISlicedSprite>("ClipBtn", panel, "button");
		c.gSS = ButtonSprite<UISlicedSprite>("GenageBtn", panel, "Grenade1");
		c.genageSprite = SpriteOf(Widget<UISlicedSprite>("GrenadeIcon", c.gSS.gameObject), "Grenade1");
		c.gCount = Label("GCount", c.gSS.gameObject, "");
		c.gCool = Sprite("GCool", c.gSS.gameObject, "button");
		c.eggObj = Obj("EggObj", panel);
		c.eggSS = ButtonSprite<UISlicedSprite>("EggBtn", c.eggObj, "Decoy1");
		c.eggCount = Label("EggCount", c.eggObj, "");
		c.eggCool = Sprite("EggCool", c.eggObj, "button");
		c.egg = Prefab(Decoy());
		GameObject miniMap = Obj("MiniMap", panel);
		c.enemypoint = Sprite("EnemyPoint", miniMap, "dot").gameObject;
		// The two minimap dots start at opposite corners, (-100, 100) and (100, -100).
		c.enemypoint.transform.localPosition = new Vector3(-100, 100, 0);
		c.playerpoint = Sprite("PlayerPoint", miniMap, "dot").gameObject;
		c.playerpoint.transform.localPosition = new Vector3(100, -100, 0);
		c.maps = Enumerable.Range(1, 5).Select(i => Sprite("BigMap" + i, panel, "map" + i).gameObject).ToArray();
		c.sjSlider = Slider("CrystalBar", panel, 1, null, null);
		c.leftSlider = Slider("ZombiesLeft", panel, 1, null, null);
		c.snperIcon = Sprite("SniperIcon", panel, "button").gameObject;
		c.lead = Label("LeadHint", panel, "Move, aim and fire").gameObject;
		return panel;
	}

	static GameObject Decoy() {
		GameObject egg = Obj("Egg", null);
		egg.AddComponent<Rigidbody>();
		// The egg's timer slider is a child of the egg prefab itself.
		egg.AddComponent<Egg>().eggTimeSlider = Slider("EggTime", egg, 1, null, null);
		return egg;
	}

	/// <summary>The first-match tutorial: moving, then the fire button (named as FireBtnClick compares it).</summary>
	static void LeadSteps(Lead lead) {
		GameObject steps = lead.lObj = Obj("LeadSteps", null);
		lead.leadsObj = new[] { Label("LeadMove", steps, "Hold w or the joystick to move").transform,
			Label("FireBtn", steps, "Tap the fire button").transform };
		// Four blank labels are shared between lead0 to lead3 and leads2ModeObj. All four start
		// hidden.
		Transform[] second = Enumerable.Range(0, 4).Select(i => Label("Lead2Step" + i, steps, "").transform).ToArray();
		lead.lead0 = second[0];
		lead.lead1 = second[1];
		lead.lead2 = second[2];
		lead.lead3 = second[3];
		lead.leads2ModeObj = second;
	}

	static GameObject[] Overlays() {
		GameObject holder = Obj("QDT", null);
		QDT c = holder.AddComponent<QDT>();
		c.enemyBlood = Slider("EnemyBlood", holder, 1, null, null);
		c.enemyBloodS = Slider("EnemyBloodS", holder, 1, null, null);
		c.enemyMsg = Label("EnemyMsg", holder, "");
		c.enemyMsgS = Label("EnemyMsgS", holder, "");
		c.wave = Label("Wave", holder, "");
		// The headshot text fades in from alpha 0 over 0.5 s.
		c.headShot = Label("HeadShot", holder, "HEADSHOT").gameObject.AddComponent<TweenAlpha>();
		c.headShot.from = 0f;
		c.headShot.duration = 0.5f;
		TweenAlpha round = Label("Round", holder, "ROUND").gameObject.AddComponent<TweenAlpha>();
		round.from = 0f;
		c.rounds = new[] { round };
		c.roundCount = Label("RoundCount", round.gameObject, "");
		// Every overlay widget is returned, so BuildObjects can hide them all at the end.
		return new[] { c.enemyBlood.gameObject, c.enemyBloodS.gameObject, c.enemyMsg.gameObject, c.enemyMsgS.gameObject,
			c.wave.gameObject, c.headShot.gameObject, round.gameObject };
	}
}
