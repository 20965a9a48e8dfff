// Stand-in for the Unity engine: plain box physics - colliders, rigidbodies, wheels, raycasts, contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s), h = Vector3.Scale(size, s) / 2;
			h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
			min = c - h;
			max = c + h;
		}
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.1f, motorTorque;
		public float rpm { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1;
		public bool isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider is null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Physics
	{
		const int Default = ~4;

		internal static IEnumerable<BoxCollider> Boxes()
		{
			return Engine.Active.SelectMany(g => g.comps.OfType<BoxCollider>()).Where(c => c.enabled && !c.dead);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = Default)
		{
			var hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			foreach (BoxCollider b in Boxes())
			{
				if ((layerMask & 1 << b.gameObject.layer) == 0) continue;
				b.Box(out Vector3 min, out Vector3 max);
				float t0 = 0, t1 = distance;
				if (Slab(origin.x, d.x, min.x, max.x, ref t0, ref t1) && Slab(origin.y, d.y, min.y, max.y, ref t0, ref t1) && Slab(origin.z, d.z, min.z, max.z, ref t0, ref t1) && t0 > 0)
					hits.Add(new RaycastHit { collider = b, distance = t0, point = origin + d * t0 });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
		{
			if (d == 0) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			if (a > b) { float s = a; a = b; b = s; }
			if (a > t0) t0 = a;
			if (b < t1) t1 = b;
			return t0 <= t1;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = Default)
		{
			RaycastHit[] h = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = h.FirstOrDefault();
			return h.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = Default) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }

		static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();
		internal static void Clear() { touching.Clear(); }

		/// <summary>
		/// Bodies move only by their velocity: no gravity, drag, angular velocity or contact
		/// response is applied, so overlapping boxes stay overlapped; Unity simulates all of these.
		/// </summary>
		internal static void Step(float dt)
		{
			var live = Engine.Active.SelectMany(g => g.comps).Where(c => !c.dead).ToList();
			foreach (WheelCollider w in live.OfType<WheelCollider>())
			{
				Rigidbody r = w.attachedRigidbody;
				if (!r || !w.enabled) continue;
				Vector3 f = r.transform.forward;
				// Motor torque speeds the body along its forward axis whether or not the wheel
				// touches anything, unlike Unity's WheelCollider, which drives only through a
				// grounded contact.
				r.velocity += f * (w.motorTorque / (w.radius * r.mass) * dt);
				w.rpm = Vector3.Dot(r.velocity, f) / (2 * Mathf.PI * w.radius) * 60;
			}
			foreach (Rigidbody r in live.OfType<Rigidbody>()) if (!r.isKinematic) r.transform.position += r.velocity * dt;

			var boxes = Boxes().ToList();
			var set = new HashSet<Collider>(boxes);
			var mins = new Vector3[boxes.Count];
			var maxs = new Vector3[boxes.Count];
			var bodies = boxes.Select(b => b.attachedRigidbody).ToArray();
			for (int i = 0; i < boxes.Count; i++) boxes[i].Box(out mins[i], out maxs[i]);
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					// A pair counts when at least one box has any rigidbody, kinematic or not;
					// Unity sends collision messages only when one of the bodies is non-kinematic.
					if (!bodies[i] && !bodies[j] || bodies[i] == bodies[j] || a.gameObject == b.gameObject) continue;
					Vector3 min = new Vector3(Mathf.Max(mins[i].x, mins[j].x), Mathf.Max(mins[i].y, mins[j].y), Mathf.Max(mins[i].z, mins[j].z));
					Vector3 max = new Vector3(Mathf.Min(maxs[i].x, maxs[j].x), Mathf.Min(maxs[i].y, maxs[j].y), Mathf.Min(maxs[i].z, maxs[j].z));
					if (min.x >= max.x || min.y >= max.y || min.z >= max.z) continue;
					var key = (a, b);
					bool trigger = a.isTrigger || b.isTrigger, was = touching.ContainsKey(key);
					now[key] = trigger;
					if (trigger) { if (!was) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); } }
					else
					{
						string m = was ? "OnCollisionStay" : "OnCollisionEnter";
						var p = new[] { new ContactPoint { point = (min + max) / 2 } };
						Tell(a, m, new Collision { collider = b, contacts = p });
						Tell(b, m, new Collision { collider = a, contacts = p });
					}
				}
			// When contact ends only OnTriggerExit is sent, and only if both boxes are still
			// present; Unity also sends OnTriggerStay and OnCollisionExit.
			foreach (var e in touching)
				if (e.Value && !now.ContainsKey(e.Key) && set.Contains(e.Key.Item1) && set.Contains(e.Key.Item2))
				{
					Tell(e.Key.Item1, "OnTriggerExit", e.Key.Item2);
					Tell(e.Key.Item2, "OnTriggerExit", e.Key.Item1);
				}
			touching.Clear();
			foreach (var e in now) touching[e.Key] = e.Value;
		}

		static void Tell(Collider c, string message, object arg)
		{
			if (c.dead) return;
			foreach (MonoBehaviour m in c.gameObject.comps.OfType<MonoBehaviour>().ToList()) Engine.Send(m, message, arg);
		}
	}
}
