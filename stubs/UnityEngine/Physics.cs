// Stand-in for the Unity engine API (UnityEngine physics), plain: axis-aligned bounds, trigger enters, ray and sphere queries; no simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		[field: SerializeField] public bool isTrigger { get; set; }

		// Bounds: transform position + center, size × localScale; rotation ignored.
		internal virtual void Box(out Vector3 min, out Vector3 max) => min = max = transform.position;

		internal bool Live => m_Enabled && !destroyed && gameObject.activeInHierarchy;

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Box(out var min, out var max);
			return Vector3.Max(min, Vector3.Min(max, position));
		}

		protected void Around(Vector3 center, Vector3 half, out Vector3 min, out Vector3 max)
		{
			var c = transform.position + Vector3.Scale(center, transform.localScale);
			min = Vector3.Min(c - half, c + half);
			max = Vector3.Max(c - half, c + half);
		}
	}

	public class BoxCollider : Collider
	{
		[field: SerializeField] public Vector3 center { get; set; }
		[field: SerializeField] public Vector3 size { get; set; } = Vector3.one;

		internal override void Box(out Vector3 min, out Vector3 max) => Around(center, Vector3.Scale(size, transform.localScale) / 2, out min, out max);
	}

	public class SphereCollider : Collider
	{
		[field: SerializeField] public Vector3 center { get; set; }
		[field: SerializeField] public float radius { get; set; } = 0.5f;

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			var s = transform.localScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Around(center, new Vector3(r, r, r), out min, out max);
		}
	}

	public class Rigidbody : Component
	{
		[field: SerializeField] public bool isKinematic { get; set; }
		[field: SerializeField] public bool useGravity { get; set; } = true;
		[field: SerializeField] public Vector3 velocity { get; set; }
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider ? collider.transform : null;
	}

	public struct LayerMask
	{
		internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int l) ? l : -1;
		public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public const int AllLayers = ~0;
		static HashSet<long> contacts = new HashSet<long>();

		static IEnumerable<Collider> Colliders(int layerMask) => GameObject.live
			.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
			.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();

		static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

		// The nearest bounds the ray enters within maxDistance (a ray starting inside bounds does not hit them).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			float best = float.PositiveInfinity;
			foreach (var c in Colliders(layerMask))
			{
				c.Box(out var min, out var max);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(min, i), hi = Axis(max, i);
					if (Math.Abs(d) < 1e-8f)
					{
						if (o < lo || o > hi) near = float.PositiveInfinity;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near >= 0 && near <= maxDistance && near < best)
				{
					best = near;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Touches(Collider c, Vector3 p, float radius) => (c.ClosestPointOnBounds(p) - p).sqrMagnitude <= radius * radius;

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers) =>
			Colliders(layerMask).Any(c => Touches(c, position, radius));

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
			Colliders(layerMask).Where(c => Touches(c, position, radius)).ToArray();

		// Once a frame: a pair of colliders (one a trigger, not on one object or one rigidbody) that starts to overlap
		// sends OnTriggerEnter(other) to the behaviours of both objects.
		internal static void Triggers()
		{
			var cols = Colliders(AllLayers).ToArray();
			int n = cols.Length;
			var min = new Vector3[n];
			var max = new Vector3[n];
			var body = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				cols[i].Box(out min[i], out max[i]);
				body[i] = cols[i].GetComponentsInParent<Rigidbody>(true).FirstOrDefault();
			}
			var now = new HashSet<long>();
			var enters = new List<(Collider, Collider)>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!(a.isTrigger || b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject) || (body[i] is not null && ReferenceEquals(body[i], body[j]))) continue;
					if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z) continue;
					long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
					now.Add(key);
					if (!contacts.Contains(key)) enters.Add((a, b));
				}
			contacts = now;
			foreach (var (a, b) in enters)
				if (a.Live && b.Live) { Enter(a, b); Enter(b, a); }
		}

		static void Enter(Collider self, Collider other)
		{
			foreach (var c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed) m.Call("OnTriggerEnter", typeof(Collider), other);
		}

		internal static void Clear() => contacts.Clear();
	}
}
