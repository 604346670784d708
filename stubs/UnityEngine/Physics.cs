// Stand-in for Unity's physics, navigation and animation (UnityEngine), kept plain: box colliders
// aligned with the world axes; Physics.Raycast/Linecast give the nearest hit on the layer mask (a
// collider holding the start point is not hit); Rigidbody with gravity moves and raises
// OnCollisionEnter when it touches a collider; CharacterController.Move stands on the ground
// below it; NavMeshAgent walks straight to its destination; Animation plays clips with lengths.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision {
		public Collider collider;

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component {
		public bool enabled = true;

		internal virtual Vector3 Min { get { return transform.position; } }
		internal virtual Vector3 Max { get { return transform.position; } }

		/// <summary>Distance along the ray to the box, or -1; a box holding the origin is not hit.</summary>
		internal float Intersect(Vector3 origin, Vector3 dir) {
			Vector3 min = Min, max = Max;
			if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z) {
				return -1f;
			}
			float tmin = 0f, tmax = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z };
			float[] d = { dir.x, dir.y, dir.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-8f) {
					if (o[i] < lo[i] || o[i] > hi[i]) {
						return -1f;
					}
				} else {
					float t1 = (lo[i] - o[i]) / d[i];
					float t2 = (hi[i] - o[i]) / d[i];
					if (t1 > t2) {
						float s = t1;
						t1 = t2;
						t2 = s;
					}
					tmin = Math.Max(tmin, t1);
					tmax = Math.Min(tmax, t2);
					if (tmin > tmax) {
						return -1f;
					}
				}
			}
			return tmin;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box keeps its size whatever the transform's scale, where Unity scales a box collider
		/// by the object's scale.
		/// </summary>
		internal override Vector3 Min { get { return transform.position + center - size * 0.5f; } }
		internal override Vector3 Max { get { return transform.position + center + size * 0.5f; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static bool Cast(Vector3 origin, Vector3 dir, float maxDistance, int layerMask, Func<Collider, bool> skip, out RaycastHit hit) {
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Engine.LiveComponents().OfType<Collider>()) {
				if (!c.enabled || !c.gameObject.active || (layerMask & (1 << c.gameObject.layer)) == 0 || (skip != null && skip(c))) {
					continue;
				}
				float t = c.Intersect(origin, dir);
				if (t >= 0 && t <= maxDistance && t < best) {
					best = t;
					hit.collider = c;
					hit.distance = t;
					hit.point = origin + dir * t;
				}
			}
			return hit.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			return Cast(ray.origin, ray.direction, distance, layerMask, null, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
			Vector3 d = end - start;
			return Cast(start, d.normalized, d.magnitude, layerMask, null, out hitInfo);
		}

		internal static bool IsWithin(Collider c, Transform root) {
			for (Transform t = c.transform; t != null; t = t.parent) {
				if (t == root) {
					return true;
				}
			}
			return false;
		}
	}

	public class Rigidbody : Component {
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		readonly HashSet<Collider> touching = new HashSet<Collider>();

		/// <summary>A force over one physics step of 0.02 s.</summary>
		public void AddForce(Vector3 force) {
			velocity += force / mass * 0.02f;
		}

		internal override void EngineStep(float dt) {
			if (isKinematic) {
				return;
			}
			if (useGravity) {
				velocity += Physics.gravity * dt;
			}
			Vector3 move = velocity * dt;
			if (move.sqrMagnitude < 1e-12f) {
				return;
			}
			RaycastHit hit;
			Transform self = transform;
			// The body is cast as a point from its position, with no shape of its own, where Unity
			// sweeps the body's colliders.
			if (Physics.Cast(self.position, move.normalized, move.magnitude, -1, c => Physics.IsWithin(c, self), out hit)) {
				self.position = hit.point;
				// The body stops dead at the hit point with no bounce or slide, unlike Unity's
				// contact response.
				velocity = Vector3.zero;
				if (touching.Add(hit.collider)) {
					Collision collision = new Collision();
					collision.collider = hit.collider;
					// Only the moving body hears OnCollisionEnter here; Unity also sends it to the
					// object that was hit.
					gameObject.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
				}
			} else {
				self.position += move;
				touching.Clear();
			}
		}
	}

	public class CharacterController : Collider {
		public float height = 2f;
		public float radius = 0.5f;

		internal override Vector3 Min { get { return transform.position - new Vector3(radius, 0, radius); } }
		internal override Vector3 Max { get { return transform.position + new Vector3(radius, height, radius); } }

		/// <summary>The controller's feet are at its position; it rests on the collider below it.</summary>
		public bool isGrounded { get { return transform.position.y <= Ground() + 0.001f; } }

		float Ground() {
			RaycastHit hit;
			Transform self = transform;
			Vector3 from = self.position + Vector3.up * 0.5f;
			if (Physics.Cast(from, Vector3.down, 1000f, -1, c => Physics.IsWithin(c, self) || c is CharacterController, out hit)) {
				return hit.point.y;
			}
			return 0f;
		}

		/// <summary>
		/// Only height is checked: sideways motion passes through walls, and with nothing below the
		/// ground is taken as 0; Unity's Move collides in every direction, slides along surfaces
		/// and returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion) {
			Vector3 p = transform.position + motion;
			float ground = Ground();
			if (p.y < ground) {
				p.y = ground;
			}
			transform.position = p;
		}
	}

	/// <summary>Walks straight toward its destination at its speed, turning to face its way.</summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float angularSpeed = 120f;
		Vector3 target;
		bool moving;

		public Vector3 destination {
			get { return target; }
			set { SetDestination(value); }
		}

		public bool SetDestination(Vector3 position) {
			target = position;
			moving = true;
			// Always true, where Unity's returns false when the path request fails.
			return true;
		}

		public void Stop() {
			moving = false;
		}

		internal override void EngineStep(float dt) {
			if (!moving || !enabled) {
				return;
			}
			Vector3 to = target - transform.position;
			to.y = 0;
			float d = to.magnitude;
			if (d < 0.01f) {
				return;
			}
			float step = Math.Min(d, speed * dt);
			transform.position += to / d * step;
			if (angularSpeed > 0) {
				// Faces its way at once whatever angularSpeed holds, where Unity turns at most
				// that many degrees per second.
				transform.rotation = Quaternion.LookRotation(to, Vector3.up);
			}
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object {
		public float length = 1f;
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float speed = 1f;
		public float time;
		public bool enabled;

		public float length { get { return clip.length; } }
	}

	/// <summary>Clips by name; a Once clip stops playing when its length has passed.</summary>
	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		WrapMode mode;

		public WrapMode wrapMode {
			get { return mode; }
			set {
				mode = value;
				foreach (AnimationState s in states.Values) {
					s.wrapMode = value;
				}
			}
		}

		public AnimationState this[string name] {
			get {
				AnimationState s;
				return states.TryGetValue(name, out s) ? s : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName) {
			AnimationState s = new AnimationState();
			s.name = newName;
			s.clip = clip;
			s.wrapMode = mode;
			states[newName] = s;
		}

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }

		public bool IsPlaying(string name) {
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play(string name) {
			AnimationState s = this[name];
			if (s == null) {
				Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in states.Values) {
				other.enabled = false;
			}
			s.enabled = true;
			s.time = 0;
			return true;
		}

		public void CrossFade(string name) {
			AnimationState s = this[name];
			if (s != null && s.enabled) {
				return;
			}
			// Switches at once with no blend, where Unity fades the clip in over a time, 0.3 s by
			// default.
			Play(name);
		}

		public void Stop() {
			foreach (AnimationState s in states.Values) {
				s.enabled = false;
				s.time = 0;
			}
		}

		internal override void CopyStateFrom(Component original) {
			Animation a = (Animation)original;
			mode = a.mode;
			foreach (AnimationState s in a.states.Values) {
				AddClip(s.clip, s.name);
				states[s.name].wrapMode = s.wrapMode;
			}
		}

		internal override void EngineStep(float dt) {
			foreach (AnimationState s in states.Values) {
				if (!s.enabled) {
					continue;
				}
				s.time += dt * Math.Abs(s.speed);
				WrapMode w = s.wrapMode;
				if ((w == WrapMode.Once || w == WrapMode.Default) && s.time >= s.clip.length) {
					s.enabled = false;
					s.time = 0;
				}
			}
		}
	}
}
