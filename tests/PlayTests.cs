/*
 * Drives a full match through the host's text commands (clicks, drags, keys, waits, sends and
 * show) and checks the game state, transforms and clips that result. Each test starts from the
 * constructor's Restart, and most reach play through ToMatch. Tests that need another setup call
 * Restart again and change GameData before calling ToMatch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In a match, driven through the host's commands, and the rules they rest on.</summary>
public class PlayTests : Fresh {
	public PlayTests() {
		// Set before Restart so the restarted game already sees a valid package.
		U3dCallAndroid.validPackageForTest = true;
		Restart();
	}

	/// <summary>Competitive mode, one gangster, into the match with the gun drawn.</summary>
	void ToMatch() {
		Run("click Mode2", "click Next", "click ReduceBtn", "click ReduceBtn", "click ReduceBtn", "click ReduceBtn", "click ReduceBtn",
			"click OKBtn", "click NextBtn", "click Play", "wait 0.6");
		// Fails here if the menu chain has not reached gameplay after the 0.6 second wait, so
		// later asserts are never read against a menu.
		Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
	}

	static Transform T(string name) {
		// GameObject.Find sees only active objects, so a hidden or missing name throws a
		// NullReferenceException here.
		return GameObject.Find(name).transform;
	}

	/// <summary>Whether a label of that name is active (the tutorial's "FireBtn" step shares the button's name).</summary>
	static bool LabelShown(string name) {
		return Object.FindObjectsOfType(typeof(UILabel)).Any(l => l.name == name);
	}

	/// <summary>The clips played by the commands (the "sounds:" line of a closing show).</summary>
	string[] Sounds(params string[] commands) {
		string output = Run(commands.Concat(new[] { "show" }).ToArray());
		// The last such line is used. Substring(7) drops the seven characters of "sounds:", and
		// splitting on '\r' as well strips a Windows line ending.
		string line = output.Split('\n').Last(l => l.StartsWith("sounds:"));
		return line.Substring(7).Split(new[] { ' ', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
	}

	static float Yaw(Transform t) {
		return t.eulerAngles.y;
	}

	static float Pitch(Transform t) {
		float x = t.eulerAngles.x;
		// eulerAngles.x lies between 0 and 360, so looking up by 10 degrees reads 350; folding
		// values above 180 turns that into -10.
		return x > 180f ? x - 360f : x;
	}

	// ---- the jobs ------------------------------------------------------------------------------

	[Fact]
	public void KeysMoveAlongTheViewDragTurnsItByTheSensitivityAndTheButtonsCrouchStandAndJump() {
		ToMatch();
		Transform body = T("PlayerObj"), view = T("PlayerController");
		GameData.sensitivityValue = 0.25f;
		Run("drag 900 0", "drag 0 200");
		// At sensitivity 0.25, 900 pixels give 45 degrees and 200 give 10, a twentieth of a degree
		// per pixel. Dragging up pitches the view upward, hence -10.
		Assert.Equal(45f, Yaw(view), 1);
		Assert.Equal(-10f, Pitch(view), 1);
		Run("drag 0 -200");

		Vector3 from = body.position;
		Run("key w 1");
		Vector3 moved = body.position - from;
		Assert.True(moved.magnitude > 2f, "moved " + moved);
		// With the view turned 45 degrees, forward motion splits equally between x and z, each
		// about 0.7071 (cos 45) of the distance.
		Assert.Equal(0.7071f, moved.x / moved.magnitude, 2);
		Assert.Equal(0.7071f, moved.z / moved.magnitude, 2);
		Assert.Equal(0f, moved.y, 3);
		Assert.Equal(new Vector2(0f, 0.5f), GameObject.Find("LeftJoystick").GetComponent<Joystick>().position);

		float standing = view.position.y;
		Run("click ShootBtn");
		// ShootBtn crouches by lowering the view 0.5 and swaps itself for HideBtn, which stands
		// back up.
		Assert.Equal(standing - 0.5f, view.position.y, 3);
		Assert.True(Visible("HideBtn") && !Visible("ShootBtn"));
		Run("click HideBtn");
		Assert.Equal(standing, view.position.y, 3);
		Assert.True(Visible("ShootBtn") && !Visible("HideBtn"));

		Run("click JumpBtn", "wait 0.1");
		Assert.True(body.position.y > 0.1f, "jumped to " + body.position.y);
		Run("wait 0.6");
		// 0.7 seconds after the jump, the body is back on the ground.
		Assert.Equal(0f, body.position.y, 3);
	}

	[Fact]
	public void TheTutorialMovesOnAfterWalkingEndsOnTheFireButtonAndShieldsThePlayerUntilThen() {
		ToMatch();
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Assert.True(LabelShown("LeadMove") && !LabelShown("FireBtn"));

		Run("key w 1", "wait 2.3");
		// Walking for 2.3 seconds is not yet enough, but by 2.9 the tutorial has moved on to the
		// fire step.
		Assert.True(LabelShown("LeadMove"));
		Run("wait 0.6");
		Assert.True(LabelShown("FireBtn") && !LabelShown("LeadMove"));
		Assert.True(Lead.bLead);
		player.SendMessage("ApplyDamage", 30f);
		// While the tutorial runs, damage is ignored and life stays at 100.
		Assert.Equal(100, Player.lifeValue);

		Run("click FireBtn", "wait 0.3");
		Assert.False(Lead.bLead);
		Assert.False(Visible("LeadSteps"));
		int life = Player.lifeValue;
		player.SendMessage("ApplyDamage", 30f);
		Assert.Equal(life - 30, Player.lifeValue);
	}

	[Fact]
	public void TheRadarDotFollowsThePlayerOnlyWhenTheRadarIsOwned() {
		ToMatch();
		Assert.False(Visible("PlayerPoint"));

		Restart();
		GameData.saveBRadar(true);
		ToMatch();
		Assert.True(Visible("PlayerPoint"));
		Transform dot = T("PlayerPoint"), player = GameObject.FindGameObjectWithTag("Player").transform;
		Vector3 dot0 = dot.localPosition, at0 = player.position;
		Run("drag 450 0", "key w 1", "wait 0.2");
		Vector3 walked = player.position - at0, shift = dot.localPosition - dot0;
		Assert.True(walked.x > 1f && walked.z > 1f, "walked " + walked);
		// The minimap is 200 units across for a map of 100: the dot moves twice the player's x and z.
		Assert.Equal(2f * walked.x, shift.x, 2);
		Assert.Equal(2f * walked.z, shift.y, 2);
		// The drag turned the player by 45 degrees: the dot turns the other way on screen.
		Assert.Equal(45f, player.eulerAngles.y, 1);
		Assert.Equal(315f, dot.eulerAngles.z, 1);
	}

	[Fact]
	public void GunEnemyAndGameSoundsPlayOnlyWithSoundOn() {
		Assert.Contains("crystal_loop", Sounds());
		ToMatch();
		// This show clears the report, so the next list holds only the clips its own commands
		// play.
		Run("show");
		Assert.Contains("ak47_Shoot", Sounds("press FireBtn", "release FireBtn"));
		string[] reload = Sounds("wait 0.5", "click ReloadBtn");
		Assert.Contains("ak47_clipout", reload);
		Assert.Contains("game_buttonClickClip", reload);
		Assert.DoesNotContain("ak47_clipin", Sounds("wait 1.4"));
		// The clip-in sound comes between 1.4 and 1.7 seconds after the reload click.
		Assert.Contains("ak47_clipin", Sounds("wait 0.3"));
		Assert.Contains("enemy_ak47ShootClip", Sounds("wait 3"));

		GameData.isSound = false;
		Assert.Empty(Sounds("press FireBtn", "release FireBtn", "wait 0.5", "click ReloadBtn", "key w 1", "wait 3"));
		Restart();
		GameData.curSelectedMainGun = 8;
		GameData.isSound = false;
		ToMatch();
		Run("show");
		Assert.Empty(Sounds("press FireBtn", "release FireBtn"));
	}

	[Fact]
	public void AndroidCallbacksPayAdCoinsResetPaymentsAndQuit() {
		Assert.Equal("5000", Text("Coins"));
		Run("send GameLineFire AddPointsByAds 100");
		// AddPointsByAds adds its argument to the 5000 coins and shows both the message and the
		// new total.
		Assert.Equal(5100, GameData.coinCount);
		Assert.Equal("Get 100 coins", Text("Message"));
		Assert.Equal("5100", Text("Coins"));

		Assert.Contains("[android] resetCoinsTmp", Run("send GameLineFire AddPointsByPay x"));
		Assert.False(host.Quit);
		Run("send GameLineFire ExitGame x");
		Assert.True(host.Quit);
	}

	// ---- the rules they rest on ----------------------------------------------------------------

	[Fact]
	public void TurningSoundOffSilencesAReloadChainAlreadyScheduled() {
		ToMatch();
		Assert.Contains("ak47_clipout", Sounds("press FireBtn", "release FireBtn", "wait 0.5", "click ReloadBtn"));
		GameData.isSound = false;
		// The clip-in that the reload already scheduled stays silent once sound is off.
		Assert.DoesNotContain("ak47_clipin", Sounds("wait 2"));
	}

	[Fact]
	public void TheTutorialAdvancesOnlyOnTheCurrentStepsButton() {
		ToMatch();
		Run("click FireBtn", "wait 1");
		Assert.True(Lead.bLead);
		Assert.True(LabelShown("LeadMove") && !LabelShown("FireBtn"));
		// Clicking a later step's button leaves the tutorial at its first step.
		Assert.Equal(0, GameObject.Find("GameLineFire").GetComponent<Lead>().leadIndex);
	}

	[Fact]
	public void FootstepsSoundAtMostOncePerHalfSecondWhileWalking() {
		ToMatch();
		Run("show");
		Assert.DoesNotContain(Sounds("wait 1"), s => s.StartsWith("game_footSteps"));
		string[] steps = Sounds("key w 2").Where(s => s.StartsWith("game_footSteps")).ToArray();
		// Two seconds of walking give four steps, one per half second, alternating between the two
		// clips.
		Assert.Equal(new[] { "game_footSteps1", "game_footSteps2", "game_footSteps1", "game_footSteps2" }, steps);
	}
}
