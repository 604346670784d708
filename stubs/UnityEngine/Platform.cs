// Stand-in for Unity's platform services (UnityEngine): Debug (to standard error), Screen and
// Input (set by the host), Application, PlayerPrefs (kept in a file between runs; the file is
// $PLAYERPREFS_PATH, or playerprefs.txt in the working folder), Camera, RenderSettings, Material,
// GUITexture, AudioSource/AudioClip (a played clip is recorded for the host to show) and
// ParticleSystem.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine("Error: " + message);
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	/// <summary>Keys, mouse and touches as the host sets them for the coming frame.</summary>
	public static class Input {
		static readonly HashSet<string> keys = new HashSet<string>();
		static bool mouseButton;
		static bool mouseDown;
		static bool mouseUp;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKey(string name) {
			return keys.Contains(name);
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && mouseButton;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseUp;
		}

		/// <summary>Host side: hold or release a key.</summary>
		public static void SetKey(string name, bool held) {
			if (held) {
				keys.Add(name);
			} else {
				keys.Remove(name);
			}
		}

		/// <summary>Host side: the mouse button for the coming frame.</summary>
		public static void SetMouseButton(bool held) {
			mouseDown = held && !mouseButton;
			mouseUp = !held && mouseButton;
			mouseButton = held;
		}

		/// <summary>Host side: clears keys, mouse and touches.</summary>
		public static void Reset() {
			keys.Clear();
			mouseButton = mouseDown = mouseUp = false;
			touches = new Touch[0];
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;

		/// <summary>Set by Quit; the host ends when it sees it.</summary>
		public static bool quitRequested;

		public static void Quit() {
			quitRequested = true;
		}
	}

	/// <summary>Saved values in a text file, one "key=type:value" a line.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath {
			get {
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p;
			}
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null || loadedFrom != FilePath) {
					Reload();
				}
				return values;
			}
		}

		/// <summary>Reads the file again (a restart).</summary>
		public static void Reload() {
			loadedFrom = FilePath;
			values = new Dictionary<string, string>();
			if (File.Exists(loadedFrom)) {
				foreach (string line in File.ReadAllLines(loadedFrom)) {
					int eq = line.IndexOf('=');
					if (eq > 0) {
						values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
				}
			}
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue) {
			string v;
			return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue) {
			string v;
			return Values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key, string defaultValue) {
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value) {
			Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value) {
			Values[key] = value.Replace("\n", " ");
		}

		public static void Save() {
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Material : Object {
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class AudioClip : Object {
		public float length = 1f;
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour {
		/// <summary>Every clip played, in order; the host shows and clears it.</summary>
		public static readonly List<string> played = new List<string>();

		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public AudioRolloffMode rolloffMode;

		public void Play() {
			played.Add(clip != null ? clip.name : "(no clip)");
		}
	}

	/// <summary>Effects are not drawn: Play only marks the system as playing.</summary>
	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}
	}

	public class Camera : Behaviour {
		public float fov = 60f;

		/// <summary>The newest live active camera tagged "MainCamera".</summary>
		public static Camera mainCamera {
			get {
				return Engine.LiveComponents().OfType<Camera>().LastOrDefault(c => c.enabled && c.gameObject.active && c.gameObject.tag == "MainCamera");
			}
		}

		/// <summary>A ray from the camera through a screen pixel (origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			float tan = Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad);
			float aspect = Screen.width / (float)Screen.height;
			float x = (position.x / Screen.width * 2f - 1f) * tan * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * tan;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)));
		}
	}
}
