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
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		if (initial == null) {
			initial = typeof(GameData).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes())
				.Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<"))
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsInitOnly && !f.IsLiteral)
				.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
		}
		foreach (KeyValuePair<FieldInfo, object> p in initial) {
			p.Key.SetValue(null, p.Value);
		}
		host.Start();
	}

	/// <summary>The commands in order; what they printed.</summary>
	protected string Run(params string[] commands) {
		return string.Concat(commands.Select(c => host.Run(c)));
	}

	/// <summary>The restart of job 32: the same PlayerPrefs file, a new scene.</summary>
	protected void Restart() {
		host.Start();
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
