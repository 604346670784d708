// Stand-in for the Unity engine's core loop (UnityEngine): the scene's objects, Transform with
// parents, Time, Instantiate (a copy of the whole hierarchy whose references into it point at the
// copy), Destroy at the end of the frame, message dispatch by method name, and the frame: Awake,
// Start, Update, LateUpdate, OnGUI, due Invokes, physics/animation/agents, then destroys.
// A script's exception is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// World position here ignores the parents' scale, unlike Unity, where a parent's scale
			// also stretches its children's offsets. Setting parent also leaves localScale
			// unchanged, where Unity adjusts it to keep the world scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) {
			position += rotation * translation;
		}

		/// <summary>Turns about an axis of the object's own, by an angle in radians.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}

		/// <summary>The child of that name (live ones only), or a path "a/b".</summary>
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}
	}

	public static class Time {
		static double now;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }

		internal static void Advance(float dt) {
			deltaTime = dt;
			now += dt;
		}
	}

	/// <summary>
	/// The host's handle on the engine: builds the scene (Load), runs frames, and clears the scene
	/// as a new level does.
	/// </summary>
	public static class Engine {
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		static bool loading;

		/// <summary>Every exception a script threw (they are logged and the frame goes on).</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		internal static void Register(GameObject go) {
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> LiveObjects() {
			return objects.Where(g => !g.destroyed && g.inScene).ToList();
		}

		internal static IEnumerable<Component> LiveComponents() {
			return LiveObjects().SelectMany(g => g.components).Where(c => !c.destroyed).ToList();
		}

		static IEnumerable<MonoBehaviour> Behaviours() {
			return LiveComponents().OfType<MonoBehaviour>().ToList();
		}

		/// <summary>Builds a scene: Awake runs once everything is built and wired, as when Unity loads a level.</summary>
		public static void Load(Action build) {
			loading = true;
			try {
				build();
			} finally {
				loading = false;
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.gameObject.active) {
					Awake(b);
				}
			}
		}

		/// <summary>Takes an object and all below it out of the scene: a prefab to instantiate.</summary>
		public static void MakePrefab(GameObject go) {
			foreach (GameObject g in go.Hierarchy()) {
				g.inScene = false;
			}
		}

		/// <summary>Destroys every object, with OnDestroy, as loading a new level does.</summary>
		public static void Clear() {
			toDestroy.Clear();
			toDestroy.AddRange(objects.Where(g => !g.destroyed && g.transform.parent == null));
			ProcessDestroys();
			objects.Clear();
			toDestroy.Clear();
			errors.Clear();
		}

		internal static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType("UnityEngine." + name) ?? a.GetType(name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) {
					return t;
				}
			}
			return null;
		}

		internal static void Added(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !loading && c.gameObject.inScene && c.gameObject.active) {
				Awake(b);
			}
		}

		internal static void Activated(GameObject go) {
			if (loading || !go.inScene) {
				return;
			}
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				Awake(b);
			}
		}

		static void Awake(MonoBehaviour b) {
			if (b.awoken || b.destroyed) {
				return;
			}
			b.awoken = true;
			Call(b, "Awake", null, false);
		}

		/// <summary>One frame of dt seconds.</summary>
		public static void Frame(float dt) {
			Time.Advance(dt);
			List<MonoBehaviour> list = Behaviours().ToList();
			foreach (MonoBehaviour b in list) {
				if (Runs(b) && !b.started) {
					Awake(b);
					b.started = true;
					Call(b, "Start", null, false);
				}
			}
			// OnGUI runs once per frame here, unlike Unity, which calls it at least twice per
			// frame (layout and repaint) plus once per input event.
			foreach (string step in new[] { "Update", "LateUpdate", "OnGUI" }) {
				foreach (MonoBehaviour b in list) {
					if (Runs(b) && b.started) {
						Call(b, step, null, false);
					}
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				RunDueInvokes(b);
			}
			foreach (Component c in LiveComponents()) {
				if (!c.destroyed && c.gameObject.active) {
					c.EngineStep(dt);
				}
			}
			ProcessDestroys();
		}

		static bool Runs(MonoBehaviour b) {
			return !b.destroyed && !b.dying && !b.gameObject.dying && b.enabled && b.gameObject.active && b.gameObject.inScene;
		}

		static void RunDueInvokes(MonoBehaviour b) {
			while (!b.destroyed) {
				int i = b.invokes.FindIndex(p => p.Key <= Time.time + 1e-4f);
				if (i < 0) {
					return;
				}
				string name = b.invokes[i].Value;
				b.invokes.RemoveAt(i);
				Call(b, name, null, false);
			}
		}

		static void ProcessDestroys() {
			while (toDestroy.Count > 0) {
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch) {
					if (o.destroyed) {
						continue;
					}
					GameObject go = o as GameObject;
					if (go != null) {
						foreach (GameObject g in go.Hierarchy().ToList()) {
							foreach (Component c in g.components.ToList()) {
								DestroyComponent(c);
							}
							g.destroyed = true;
						}
						if (go.transform.parent != null) {
							go.transform.parent.children.Remove(go.transform);
						}
					} else {
						Component c = (Component)o;
						DestroyComponent(c);
						c.gameObject.components.Remove(c);
					}
				}
			}
		}

		static void DestroyComponent(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken && !b.destroyed) {
				Call(b, "OnDestroy", null, false);
			}
			c.destroyed = true;
			if (b != null) {
				b.invokes.Clear();
			}
		}

		/// <summary>Marks the object (and all below it) as going; it is removed at the end of the frame.</summary>
		internal static void Destroy(Object obj) {
			if (obj) {
				toDestroy.Add(obj);
				GameObject go = obj as GameObject;
				foreach (GameObject g in go != null ? go.Hierarchy() : new GameObject[0]) {
					g.dying = true;
				}
				obj.dying = true;
			}
		}

		/// <summary>Calls the named method on each behaviour of each active object; a missing receiver is logged.</summary>
		internal static void Send(GameObject[] targets, string methodName, object value, bool hasValue, SendMessageOptions options) {
			bool received = false;
			foreach (GameObject go in targets) {
				if (!go.active) {
					continue;
				}
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
					if (!b.destroyed && Call(b, methodName, value, hasValue)) {
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		static MethodInfo[] Methods(Type type, string name) {
			string key = type.FullName + "::" + name;
			MethodInfo[] found;
			if (!methodCache.TryGetValue(key, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				}
				found = list.ToArray();
				methodCache[key] = found;
			}
			return found;
		}

		/// <summary>Calls a method by name (any access, 0 or 1 argument); false when there is none.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value, bool hasValue) {
			MethodInfo[] methods = Methods(b.GetType(), name);
			if (methods.Length == 0) {
				return false;
			}
			MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? methods[0];
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				object arg = value;
				if (arg == null) {
					arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				} else if (!pt.IsInstanceOfType(arg)) {
					try {
						arg = Convert.ChangeType(arg, pt);
					} catch (Exception) {
						Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": wrong argument " + value);
						return true;
					}
				}
				args = new[] { arg };
			}
			try {
				// The return value is dropped, so a Start or message that returns IEnumerator only
				// builds an iterator and none of its body runs. Unity instead starts such a method
				// as a coroutine.
				m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				errors.Add(e.InnerException);
				Debug.LogError(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.InnerException.Message
					+ "\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		/// <summary>A copy of the object and everything below it, with references into it re-pointed.</summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			bool wasLoading = loading;
			loading = true;
			GameObject root = null;
			try {
				foreach (GameObject g in source.Hierarchy()) {
					GameObject copy = new GameObject(g == source ? g.name + "(Clone)" : g.name);
					copy.tag = g.tag;
					copy.layer = g.layer;
					copy.activeSelf = g.activeSelf;
					map[g] = copy;
					map[g.transform] = copy.transform;
					if (g != source) {
						copy.transform.parent = ((GameObject)map[g.transform.parent.gameObject]).transform;
					} else {
						root = copy;
					}
					copy.transform.localPosition = g.transform.localPosition;
					copy.transform.localRotation = g.transform.localRotation;
					copy.transform.localScale = g.transform.localScale;
					foreach (Component c in g.components) {
						if (c is Transform || c.destroyed) {
							continue;
						}
						Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
						cc.gameObject = copy;
						copy.components.Add(cc);
						map[c] = cc;
						pairs.Add(new KeyValuePair<Component, Component>(c, cc));
					}
				}
				foreach (KeyValuePair<Component, Component> p in pairs) {
					CopyFields(p.Key, p.Value, map);
					p.Value.CopyStateFrom(p.Key);
				}
				if (position.HasValue) {
					root.transform.position = position.Value;
					root.transform.rotation = rotation.Value;
				}
			} finally {
				loading = wasLoading;
			}
			if (!loading) {
				foreach (GameObject g in root.Hierarchy()) {
					// Behaviours on inactive objects of the copy are awoken here as well, unlike
					// Unity, which waits until their object is activated.
					Activated(g);
				}
			}
			return map[original];
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly;
					if (serialized && Serializable(f.FieldType)) {
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		static bool Serializable(Type t) {
			if (t.IsArray) {
				return Serializable(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				return Serializable(t.GetGenericArguments()[0]);
			}
			// Only these types are copied, unlike Unity, which also serializes [Serializable]
			// classes and structs and types such as Vector4 or AnimationCurve. Fields of those
			// types keep their constructor values in the copy.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color)
				|| t == typeof(Rect) || t == typeof(LayerMask);
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array a = value as Array;
			if (a != null) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					copy.SetValue(Remap(a.GetValue(i), map), i);
				}
				return copy;
			}
			IList l = value as IList;
			if (l != null) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in l) {
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}
	}
}
