// Stand-in for the Unity engine's physics (UnityEngine): box colliders without rotation, ray casts
// and the trigger and collision messages. Bodies are not simulated; the host places them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// An axis-aligned box of size centred on its transform's position.
	/// </summary>
	public class Collider : Behaviour {
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		internal Vector3 min => transform.position - size * 0.5f;
		internal Vector3 max => transform.position + size * 0.5f;
	}

	public struct Ray { }

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public Transform transform;
	}

	public class Collision {
		public Transform transform;
	}

	public static class Physics {
		// Each touching pair twice, once from each side.
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		/// <summary>
		/// The nearest collider that the ray enters within maxDistance; one that holds the origin is
		/// not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			var d = direction.normalized;
			var nearest = maxDistance;
			foreach (var c in Colliders()) {
				Vector3 min = c.min, max = c.max;
				float enter = 0, exit = float.MaxValue;
				var face = -1;
				for (var k = 0; k < 3; k++) {
					if (d[k] == 0) {
						if (origin[k] < min[k] || origin[k] > max[k])
							exit = -1;
						continue;
					}
					float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
					if (t1 > t2)
						(t1, t2) = (t2, t1);
					if (t1 > enter) {
						enter = t1;
						face = k;
					}
					exit = Math.Min(exit, t2);
				}
				if (face < 0 || enter > exit || enter > nearest)
					continue;
				nearest = enter;
				var normal = new Vector3();
				normal[face] = -Math.Sign(d[face]);
				hitInfo = new RaycastHit { point = origin + d * enter, normal = normal, transform = c.transform };
			}
			return hitInfo.transform != null;
		}

		static bool Overlap(Collider a, Collider b) => Enumerable.Range(0, 3).All(k => a.min[k] < b.max[k] && b.min[k] < a.max[k]);

		/// <summary>
		/// One physics step's contacts: trigger enter, stay and exit, and collision enter.
		/// </summary>
		internal static void Contacts() {
			var colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in colliders)
				foreach (var b in colliders)
					if (a.transform.root != b.transform.root && Overlap(a, b))
						now.Add((a, b));
			foreach (var (a, b) in now) {
				if (!a || !b)
					continue;
				if (a.isTrigger || b.isTrigger)
					Message(a, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", b);
				else if (!touching.Contains((a, b)))
					Message(a, "OnCollisionEnter", new Collision { transform = b.transform.root });
			}
			// A pair that ends because a side is gone, inactive or disabled sends no exit.
			foreach (var (a, b) in touching.Except(now))
				if ((a.isTrigger || b.isTrigger) && colliders.Contains(a) && colliders.Contains(b))
					Message(a, "OnTriggerExit", b);
			touching = now;
		}

		static void Message(Collider to, string method, object argument) {
			foreach (var s in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (s.enabled)
					Engine.Send(s, method, argument);
		}
	}
}
