// Stand-in for Unity's physics: box colliders (the box's world bounds, axis-aligned), trigger messages at each
// fixed step, raycasts against the boxes, and a Rigidbody that moves by its velocity (no gravity, no contacts).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Each fixed step moves non-kinematic bodies, rebuilds every enabled collider's box, and
	/// compares the overlapping trigger pairs with the previous step's set to send enter, stay or
	/// exit; only triggers get messages. Raycasts have no layer-mask or trigger-query overloads,
	/// unlike Unity's.
	/// </summary>
	public class Collider : Behaviour {
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Bounds b = bounds;
			float tmin = 0f, tmax = maxDistance;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (b.Contains(ray.origin)) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(tmin), distance = tmin, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds {
			get {
				var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider { get; set; }
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		// A unit mass: a force adds over the physics step, an impulse at once.
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) {
			velocity += force * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
		}
		/// <summary>
		/// The position changes at once here, whereas Unity applies MovePosition during the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static void Reset() { touching.Clear(); }

		static Collider[] Active() {
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Collider c in Active())
				if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
			return any;
		}

		/// One fixed step: bodies move by their velocity, then trigger messages go out for overlaps.
		internal static void Step(float dt) {
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
				if (!rb.isKinematic && rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * dt;
			Collider[] all = Active();
			Bounds[] box = all.Select(c => c.bounds).ToArray();
			Rigidbody[] body = all.Select(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					if (!(all[i].isTrigger || all[j].isTrigger) || (body[i] == null && body[j] == null) || (body[i] != null && body[i] == body[j])) continue;
					if (box[i].Intersects(box[j])) now.Add((all[i], all[j]));
				}
			foreach (var p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.ToArray()) if (!now.Contains(p) && p.Item1 && p.Item2) Send(p, "OnTriggerExit");
			touching = now;
		}
		static void Send((Collider a, Collider b) p, string message) {
			Deliver(p.a, p.b, message);
			Deliver(p.b, p.a, message);
		}
		static void Deliver(Collider self, Collider other, string message) {
			if (!self || !other) return;
			var targets = new List<GameObject> { self.gameObject };
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
			foreach (GameObject go in targets)
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
					if (mb && mb.Has(message)) mb.Call(message, other);
		}
	}
}
