// Stand-in for the Unity engine's physics: rigidbodies moved by their velocity and slowed by drag
// each fixed step, and sphere colliders that send trigger and collision messages. No gravity and
// no bouncing: a collision is only reported.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		Vector3 impulse;
		Vector3 force;

		/// <summary>Applied at the next fixed step, as in Unity.</summary>
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) {
			if (mode == ForceMode.Impulse) {
				impulse += f;
			} else {
				force += f;
			}
		}

		internal void Step(float dt) {
			velocity += (impulse + force * dt) / mass;
			impulse = Vector3.zero;
			force = Vector3.zero;
			velocity *= System.Math.Max(0f, 1f - drag * dt);
			if (velocity.magnitude < Physics.sleepSpeed) {
				velocity = Vector3.zero;
			}
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		public Vector3 center;

		internal bool Touches(SphereCollider other) {
			Vector3 a = transform.position + transform.rotation * center;
			Vector3 b = other.transform.position + other.transform.rotation * other.center;
			return (a - b).magnitude <= radius + other.radius;
		}
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public static class Physics {
		/// <summary>Below this speed a body comes to rest.</summary>
		public static float sleepSpeed = 0.05f;
		internal static readonly HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

		internal static void Step(float dt) {
			List<GameObject> live = World.Live().ToList();
			foreach (Rigidbody body in live.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null)) {
				body.Step(dt);
			}
			List<SphereCollider> colliders = live.SelectMany(o => o.components.OfType<SphereCollider>()).ToList();
			HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					SphereCollider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || !a.Touches(b)) {
						continue;
					}
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					if (touching.Contains((a, b))) {
						if (trigger) {
							Tell(a, "OnTriggerStay", b, b);
							Tell(b, "OnTriggerStay", a, a);
						}
					} else if (trigger) {
						Tell(a, "OnTriggerEnter", b, b);
						Tell(b, "OnTriggerEnter", a, a);
					} else {
						Tell(a, "OnCollisionEnter", b, new Collision { collider = b });
						Tell(b, "OnCollisionEnter", a, new Collision { collider = a });
					}
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell(Collider to, string message, Collider other, object arg) {
			if (to.gone || other.gone) {
				return;
			}
			foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToList()) {
				World.Send(mb, message, arg);
			}
		}
	}
}
