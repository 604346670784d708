using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the game would: the process's static state as it was before
/// the first test, its own PlayerPrefs file, and a freshly built scene on the mode screen.
/// </summary>
public abstract class Fresh : IDisposable {
	static List<KeyValuePair<FieldInfo, object>> initial;
	protected readonly Host host = new Host();
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Fresh() {
		if (initial == null) {
			// Reading the statics runs the classes' static constructors (GameData loads itself):
			// against a file of its own, so that the tests' files are all new.
			Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs + ".first");
			initial = typeof(GameData).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes())
				.Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<"))
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsInitOnly && !f.IsLiteral)
				.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
			File.Delete(prefs + ".first");
		}
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		foreach (KeyValuePair<FieldInfo, object> p in initial) {
			p.Key.SetValue(null, p.Value);
		}
		GameData.Load();
		host.Start();
	}

	/// <summary>The commands in order; what they printed.</summary>
	protected string Run(params string[] commands) {
		return string.Concat(commands.Select(c => host.Run(c)));
	}

	/// <summary>A restart of the game: the same PlayerPrefs file, a new scene.</summary>
	protected void Restart() {
		host.Start();
	}

	/// <summary>
	/// Drags the view so that the gun's ray (hip fire aims 8.2 degrees above the view's centre,
	/// a scope at it; a thrown grenade flies along the centre) passes through the point height
	/// above the target.
	/// </summary>
	protected string AimAt(Transform target, float height, bool centre = false) {
		Transform view = GameSniper.playerController;
		Vector3 d = target.position + Vector3.up * height - Camera.mainCamera.transform.position;
		float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
		float elevation = Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
		float offset = Player.bSight || centre ? 0f : (float)Math.Atan(0.25 * Math.Tan(Math.PI / 6)) * Mathf.Rad2Deg;
		Vector3 e = view.eulerAngles;
		float pitch = e.x > 180f ? e.x - 360f : e.x;
		float turn = ((yaw - e.y) % 360f + 540f) % 360f - 180f;
		float k = 0.2f * GameData.sensitivityValue;
		return Run(FormattableString.Invariant($"drag {turn / k} {(pitch - (offset - elevation)) / k}"));
	}

	protected static T Widget<T>(string name) where T : Component {
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().First(w => w.name == name);
	}

	protected static string Text(string label) {
		return Widget<UILabel>(label).text;
	}

	protected static bool Visible(string name) {
		return GameObject.Find(name) != null;
	}

	public void Dispose() {
		File.Delete(prefs);
	}
}
