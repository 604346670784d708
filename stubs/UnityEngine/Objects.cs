// Stand-in for Unity's object model (UnityEngine): Object with Unity's rule that a destroyed
// object equals null and is false, GameObject (name, tag, layer, active, components, Find by name
// and tag over live active objects), Component, Behaviour, MonoBehaviour (Invoke) and the messages
// SendMessage, SendMessageUpwards and BroadcastMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0;

		/// <summary>
		/// Takes a single type, where Unity's attribute also has constructors for two and three
		/// required types.
		/// </summary>
		public RequireComponent(Type requiredComponent) {
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public class Object {
		internal bool destroyed;
		internal bool dying;
		string objectName = string.Empty;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) {
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return o == null ? IsNull(this) : (o is Object && this == (Object)o);
		}

		public override int GetHashCode() {
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object original) {
			return Engine.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate(original, position, rotation);
		}

		/// <summary>Removed at the end of the frame, with OnDestroy.</summary>
		public static void Destroy(Object obj) {
			Engine.Destroy(obj);
		}

		public static void DestroyObject(Object obj) {
			Engine.Destroy(obj);
		}

		public static Object[] FindObjectsOfType(Type type) {
			return Engine.LiveComponents().Where(c => type.IsInstanceOfType(c) && c.gameObject.active).Cast<Object>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// A plain field that takes any string, where Unity throws when a tag is set that is not
		/// defined in its tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true;
		internal bool inScene = true;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			Engine.Register(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }

		public bool active {
			get { return activeSelf && !destroyed; }
			set {
				if (activeSelf == value) {
					return;
				}
				activeSelf = value;
				if (value) {
					Engine.Activated(this);
				}
			}
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>This object and every object below it.</summary>
		internal IEnumerable<GameObject> Hierarchy() {
			yield return this;
			foreach (Transform child in transform.children.ToArray()) {
				foreach (GameObject g in child.gameObject.Hierarchy()) {
					yield return g;
				}
			}
		}

		public void SetActiveRecursively(bool state) {
			foreach (GameObject g in Hierarchy().ToArray()) {
				g.active = state;
			}
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (!c.destroyed && c is T) {
					return c as T;
				}
			}
			return null;
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>By class name, as Unity 3 allows: a UnityEngine class or one of the game's.</summary>
		public Component AddComponent(string className) {
			Type type = Engine.FindType(className);
			if (type == null) {
				Debug.LogError("AddComponent: no class named " + className);
				return null;
			}
			return AddComponent(type);
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(rc.m_Type0) == null) {
					AddComponent(rc.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public void SendMessage(string methodName) {
			Engine.Send(new[] { this }, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			Engine.Send(new[] { this }, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			Engine.Send(new[] { this }, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			Engine.Send(new[] { this }, methodName, value, true, options);
		}

		public void SendMessageUpwards(string methodName) {
			Engine.Send(Upwards(), methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value) {
			Engine.Send(Upwards(), methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options) {
			Engine.Send(Upwards(), methodName, null, false, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) {
			Engine.Send(Upwards(), methodName, value, true, options);
		}

		public void BroadcastMessage(string methodName) {
			Engine.Send(Hierarchy().ToArray(), methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object value) {
			Engine.Send(Hierarchy().ToArray(), methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) {
			Engine.Send(Hierarchy().ToArray(), methodName, null, false, options);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) {
			Engine.Send(Hierarchy().ToArray(), methodName, value, true, options);
		}

		GameObject[] Upwards() {
			List<GameObject> list = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) {
				list.Add(t.gameObject);
			}
			return list.ToArray();
		}

		/// <summary>The first live active object of that name, or of that path ("A/B").</summary>
		public static GameObject Find(string name) {
			if (name.Contains('/')) {
				string[] parts = name.Split('/');
				foreach (GameObject root in Engine.LiveObjects().Where(g => g.active && g.name == parts[0])) {
					Transform t = root.transform;
					for (int i = 1; i < parts.Length && t != null; i++) {
						t = t.Find(parts[i]);
					}
					if (t != null && t.gameObject.active) {
						return t.gameObject;
					}
				}
				return null;
			}
			return Engine.LiveObjects().FirstOrDefault(g => g.active && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that is not defined just finds nothing here and in FindGameObjectsWithTag,
			// unlike Unity, which throws.
			return Engine.LiveObjects().FirstOrDefault(g => g.active && g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.LiveObjects().Where(g => g.active && g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName) { gameObject.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { gameObject.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { gameObject.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { gameObject.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { gameObject.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, value, options); }

		/// <summary>Copies engine state a plain field copy does not reach (used by Instantiate).</summary>
		internal virtual void CopyStateFrom(Component original) {
		}

		/// <summary>Advanced once a frame by the engine (animations, physics, agents).</summary>
		internal virtual void EngineStep(float dt) {
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field, so switching it calls no OnEnable or OnDisable, as Unity's enabled
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal readonly List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();

		/// <summary>Calls the named method of this behaviour after the delay, in a later frame.</summary>
		public void Invoke(string methodName, float time) {
			invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
		}

		/// <summary>Drops the pending calls of the named method.</summary>
		public void CancelInvoke(string methodName) {
			invokes.RemoveAll(p => p.Value == methodName);
		}
	}
}
