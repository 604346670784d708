// The example host: does Unity's part for the game's scripts. It builds the scene, runs frames of
// 1/30 s and turns one typed command a line into what a player's touches would do (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Stands in for the engine's side of a match: Start builds the scene and runs one frame, then each
/// Run call carries out one typed command and always runs one more frame of Step seconds. Start
/// must come first, because Run steps Engine frames on whatever Scene.Build created.
/// </summary>
public class Host {
	/// <summary>
	/// Frame length in seconds. Frames turns a wait into a count of these steps, so 1 s becomes 30
	/// frames and 0.1 s becomes 3.
	/// </summary>
	public const float Step = 1f / 30f;

	/// <summary>
	/// Run sets this when Application.quitRequested is seen after a command's frame, and Start
	/// clears it. Main stops reading input once it is true.
	/// </summary>
	public bool Quit { get; private set; }

	/// <summary>Builds the scene and runs its first frame: the mode screen.</summary>
	public void Start() {
		Scene.Build();
		Quit = false;
		Engine.Frame(Step);
	}

	/// <summary>Runs one command and the frame after it; returns what it printed.</summary>
	public string Run(string line) {
		// Console output is swapped for a StringWriter, so everything the command and the frame
		// after it print, script logs included, is returned as one string. The finally block puts
		// the previous writer back even when a command throws.
		StringWriter output = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try {
			Execute(line.Trim());
			// A frame follows every command, even an empty or unknown one, so the scripts react
			// before the output is returned.
			Engine.Frame(Step);
			// This is checked after the frame, so a quit that a button's script asks for during
			// that frame is reported too.
			if (Application.quitRequested) {
				Console.WriteLine("quit");
				Quit = true;
			}
		} finally {
			Console.SetOut(old);
		}
		return output.ToString();
	}

	void Execute(string line) {
		// Empty entries are dropped, so "click  Next" gives two words. A blank line does nothing
		// here, but Run still steps one frame.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		// arg is null when only the command word was typed.
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0]) {
			case "click":
				Touch(arg, "OnClick", null);
				break;
			case "press":
				// press sends OnPress(true) alone. release sends OnPress(false) and then OnClick,
				// as a lifted finger would, but only when the button was found.
				Touch(arg, "OnPress", true);
				break;
			case "release":
				if (Touch(arg, "OnPress", false)) {
					Touch(arg, "OnClick", null);
				}
				break;
			case "type":
				UILabel label = Widget<UILabel>(arg);
				if (label != null) {
					// The words after the name are rejoined with single spaces, so "type Name a
					// b" sets "a b". With no words the label is cleared.
					label.text = words.Length > 2 ? string.Join(" ", words.Skip(2)) : string.Empty;
				}
				break;
			case "slide":
				UISlider slider = Widget<UISlider>(arg);
				if (slider != null) {
					// A missing or unreadable value sets the slider to 0 (see Number).
					slider.Set(Number(words, 2));
				}
				break;
			case "key":
				// The key stays held for the given seconds of frames and is released before Run's
				// own frame. With no duration, or a zero one, no frame sees it held.
				Input.SetKey(arg, true);
				Frames(Number(words, 2));
				Input.SetKey(arg, false);
				break;
			case "drag":
				Drag(Number(words, 1), Number(words, 2));
				break;
			case "wait":
				Frames(Number(words, 1));
				break;
			case "send":
				// `?? string.Empty` keeps a null name out of Find. The message's single argument
				// is the rest of the line, so "send Obj Foo a b" sends Foo with "a b", and "send
				// Obj Foo" sends Foo with an empty string.
				GameObject target = GameObject.Find(arg ?? string.Empty);
				if (target == null || words.Length < 3) {
					Console.WriteLine("no object " + arg);
				} else {
					target.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : string.Empty);
				}
				break;
			case "show":
				Show();
				break;
			case "where":
				Where();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>
	/// Parsing uses the invariant culture, so "0.5" is read and "0,5" is not. A missing word or one
	/// that is not a number gives 0.
	/// </summary>
	static float Number(string[] words, int index) {
		float f;
		if (words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) {
			return f;
		}
		return 0f;
	}

	static void Frames(float seconds) {
		// The count is rounded, not truncated, and it is recomputed on every pass. A negative
		// duration runs no frames.
		for (int i = 0; i < (int)Math.Round(seconds / Step); i++) {
			Engine.Frame(Step);
		}
	}

	static IEnumerable<T> Visible<T>() where T : Component {
		// Every lookup the commands make goes through FindObjectsOfType, so only what it returns
		// can be clicked, typed into or shown.
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();
	}

	static T Widget<T>(string name) where T : Component {
		// When several components share a name, the first one returned wins.
		T w = Visible<T>().FirstOrDefault(c => c.name == name);
		if (w == null) {
			Console.WriteLine("no active " + typeof(T).Name + " " + name);
		}
		return w;
	}

	/// <summary>What NGUI sends to the active object a finger touches; false when there is none.</summary>
	static bool Touch(string name, string message, object value) {
		// Only objects that carry BtnClick or FireBtnClick count as buttons. Names such as
		// "CloseBtn" or "item0" occur under several panels, and the first match found is the one
		// touched.
		GameObject button = Visible<MonoBehaviour>().Select(c => c.gameObject)
			.FirstOrDefault(g => g.name == name && (g.GetComponent<BtnClick>() != null || g.GetComponent<FireBtnClick>() != null));
		if (button == null) {
			Console.WriteLine("no active button " + name);
			return false;
		}
		// A null value sends the message with no argument. DontRequireReceiver means an object
		// with no handler raises no error.
		if (value == null) {
			button.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		} else {
			button.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
		return true;
	}

	/// <summary>A finger put down mid-screen, moved by (dx, dy) pixels, then lifted.</summary>
	static void Drag(float dx, float dy) {
		// A drag takes three frames with one finger: Began at the screen centre, Moved by (dx,
		// dy), then Ended. On an 800x480 screen, "drag 40 0" starts at (400, 240) and moves to
		// (440, 240) with a delta of (40, 0).
		UnityEngine.Touch t = new UnityEngine.Touch();
		t.position = new Vector2(UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.5f);
		t.phase = TouchPhase.Began;
		Input.touches = new[] { t };
		Engine.Frame(Step);
		t.deltaPosition = new Vector2(dx, dy);
		t.position += t.deltaPosition;
		t.deltaTime = Step;
		t.phase = TouchPhase.Moved;
		Input.touches = new[] { t };
		Engine.Frame(Step);
		// Ended keeps the moved position but has a zero delta, so the lift adds no further motion.
		t.deltaPosition = Vector2.zero;
		t.phase = TouchPhase.Ended;
		Input.touches = new[] { t };
		Engine.Frame(Step);
		// The touch list is emptied afterwards, so later frames see no finger.
		Input.touches = new UnityEngine.Touch[0];
	}

	static void Show() {
		Console.WriteLine("state: " + GameData.gameState);
		foreach (Component c in Visible<MonoBehaviour>()) {
			UIWidget widget = c as UIWidget;
			// Widgets with zero alpha are skipped, as if they were not on screen.
			if (widget != null && widget.color.a <= 0f) {
				continue;
			}
			UILabel label = c as UILabel;
			UISprite sprite = c as UISprite;
			UISlider slider = c as UISlider;
			if (label != null) {
				if (label.text.Length > 0) {
					Console.WriteLine("label " + c.name + ": " + label.text);
				}
			} else if (sprite != null && sprite.spriteName != "button") {
				Console.WriteLine("sprite " + c.name + ": " + sprite.spriteName + (sprite.color != Color.white ? " (" + sprite.color + ")" : ""));
			} else if (slider != null) {
				Console.WriteLine("slider " + c.name + ": " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
			}
		}
		foreach (UIRoot root in Visible<UIRoot>()) {
			Console.WriteLine("uiroot " + root.name + ": height " + root.manualHeight);
		}
		foreach (GUITexture gui in Visible<GUITexture>()) {
			Console.WriteLine("gui " + gui.name + ": " + gui.pixelInset);
		}
		// These names are the ones that click, press and release accept.
		List<string> buttons = Visible<MonoBehaviour>().Where(c => c is BtnClick || c is FireBtnClick).Select(c => c.name).ToList();
		Console.WriteLine("buttons: " + string.Join(" ", buttons));
		Console.WriteLine("sounds: " + string.Join(" ", AudioSource.played));
		// The list is cleared after printing, so each show lists only the sounds played since the
		// last show.
		AudioSource.played.Clear();
	}

	static void Where() {
		Transform view = GameSniper.playerController;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// Both the view transform and an object tagged "Player" are needed.
		if (view == null || player == null) {
			Console.WriteLine("no player");
			return;
		}
		Vector3 p = player.transform.position;
		Vector3 e = view.eulerAngles;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "player {0} heading {1:0} pitch {2:0} life {3}",
			p, e.y, e.x > 180 ? e.x - 360 : e.x, Player.lifeValue));
		foreach (string tag in new[] { "Gangsters", "Zombie" }) {
			foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag)) {
				Vector3 d = g.transform.position - p;
				// Atan2(x, z) gives the angle from +z toward +x, and the heading is subtracted
				// from it. C#'s % keeps the sign of the dividend, so 540 is added before the
				// second %, which yields -180..180. For d = (1, 0, 1) and heading 90: 45 - 90 =
				// -45, then (-45 + 540) % 360 - 180 = -45.
				float bearing = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg - e.y;
				bearing = (bearing % 360 + 540) % 360 - 180;
				// The distance ignores height; only x and z are measured.
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} distance {2:0.0} bearing {3:0}",
					tag, g.name, new Vector3(d.x, 0, d.z).magnitude, bearing));
			}
		}
	}
}

public static class Program {
	/// <summary>An optional argument WIDTHxHEIGHT sets the screen size (800x480 by default).</summary>
	public static void Main(string[] args) {
		// "1024x600" sets the width to 1024 and the height to 600. An argument without exactly one
		// "x" keeps the default size, and a non-number part makes int.Parse throw.
		string[] size = args.Length > 0 ? args[0].Split('x') : new string[0];
		if (size.Length == 2) {
			UnityEngine.Screen.width = int.Parse(size[0], CultureInfo.InvariantCulture);
			UnityEngine.Screen.height = int.Parse(size[1], CultureInfo.InvariantCulture);
		}
		Host host = new Host();
		host.Start();
		// The first screen is printed before any input is read.
		Console.Write(host.Run("show"));
		string line;
		// The loop ends on a quit or at the end of input.
		while (!host.Quit && (line = Console.ReadLine()) != null) {
			Console.Write(host.Run(line));
		}
	}
}
