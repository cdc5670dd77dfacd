// Stand-in for UnityEngine (Unity engine): 2D physics without a simulation. Rigidbody2D keeps velocity
// and forces as values and moves nothing by itself; colliders know their bounds; Physics2D queries test
// those bounds; trigger and collision enter/stay/exit messages go to colliders that overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public class PhysicsMaterial2D : Object
	{
		public float bounciness;
		public float friction = 0.4f;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;
		public float gravityScale = 1;
		public float angularDrag = 0.05f;
		/// <summary>
		/// Inertia stays at the value set here, 1 by default, whereas Unity works it out from the
		/// mass and the attached colliders.
		/// </summary>
		public float inertia = 1;
		public bool isKinematic;
		public bool fixedAngle;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 force)
		{
			AddForce(force, ForceMode2D.Force);
		}

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (isKinematic)
				return;
			float m = mass > 0 ? mass : 1;
			// Force mode changes velocity at once, by force × fixedDeltaTime / mass, where Unity
			// applies the force at its next physics step; a mass of zero or below is treated as 1.
			velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / m);
		}

		public void AddForceAtPosition(Vector2 force, Vector2 position)
		{
			AddForce(force);
			Vector2 arm = position - this.position;
			AddTorque(arm.x * force.y - arm.y * force.x);
		}

		public void AddTorque(float torque)
		{
			if (!isKinematic && !fixedAngle)
				angularVelocity += torque * Time.fixedDeltaTime / (inertia > 0 ? inertia : 1) * Mathf.Rad2Deg;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.GetComponent(typeof(Rigidbody2D)) as Rigidbody2D;
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		internal Vector2 center
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 p = transform.position;
				return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
			}
		}

		internal virtual Vector2 halfSize
		{
			get { return Vector2.zero; }
		}

		public Bounds bounds
		{
			get
			{
				Vector2 h = halfSize;
				return new Bounds(new Vector3(center.x, center.y, transform.position.z), new Vector3(h.x * 2, h.y * 2, 0));
			}
		}

		public virtual bool OverlapPoint(Vector2 point)
		{
			Vector2 c = center, h = halfSize;
			return Mathf.Abs(point.x - c.x) <= h.x && Mathf.Abs(point.y - c.y) <= h.y;
		}

		// Distance from the point to the collider's surface (0 inside) and the closest point.
		internal virtual Vector2 ClosestPoint(Vector2 point)
		{
			Vector2 c = center, h = halfSize;
			return new Vector2(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y));
		}

		internal bool Overlaps(Collider2D other)
		{
			CircleCollider2D circle = other as CircleCollider2D;
			if (circle != null)
				return circle.OverlapsCircle(circle.center, circle.scaledRadius, this);
			circle = this as CircleCollider2D;
			if (circle != null)
				return circle.OverlapsCircle(circle.center, circle.scaledRadius, other);
			Vector2 a = center, ha = halfSize, b = other.center, hb = other.halfSize;
			return Mathf.Abs(a.x - b.x) <= ha.x + hb.x && Mathf.Abs(a.y - b.y) <= ha.y + hb.y;
		}

		// Entry distance of the segment from a to b into the collider, or -1 when it misses.
		internal virtual float SegmentEntry(Vector2 a, Vector2 b)
		{
			Vector2 c = center, h = halfSize, d = b - a;
			float tMin = 0, tMax = 1;
			for (int axis = 0; axis < 2; axis++)
			{
				float start = axis == 0 ? a.x : a.y, dir = axis == 0 ? d.x : d.y;
				float lo = (axis == 0 ? c.x - h.x : c.y - h.y), hi = (axis == 0 ? c.x + h.x : c.y + h.y);
				if (Mathf.Abs(dir) < 1e-7f)
				{
					if (start < lo || start > hi)
						return -1;
					continue;
				}
				float t1 = (lo - start) / dir, t2 = (hi - start) / dir;
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				tMin = Mathf.Max(tMin, t1);
				tMax = Mathf.Min(tMax, t2);
				if (tMin > tMax)
					return -1;
			}
			return tMin;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		/// <summary>
		/// The box stays axis-aligned: the transform's rotation is ignored here and in every
		/// Collider2D test, unlike Unity, which turns the box with its object.
		/// </summary>
		internal override Vector2 halfSize
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float scaledRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}

		internal override Vector2 halfSize
		{
			get { return new Vector2(scaledRadius, scaledRadius); }
		}

		public override bool OverlapPoint(Vector2 point)
		{
			return Vector2.Distance(point, center) <= scaledRadius;
		}

		internal override Vector2 ClosestPoint(Vector2 point)
		{
			Vector2 c = center, d = point - c;
			float r = scaledRadius, length = d.magnitude;
			return length <= r ? point : c + d * (r / length);
		}

		internal bool OverlapsCircle(Vector2 c, float r, Collider2D other)
		{
			return Vector2.Distance(other.ClosestPoint(c), c) <= r;
		}

		internal override float SegmentEntry(Vector2 a, Vector2 b)
		{
			Vector2 c = center, d = b - a, f = a - c;
			float r = scaledRadius;
			if (f.magnitude <= r)
				return 0;
			float qa = d.x * d.x + d.y * d.y, qb = 2 * (f.x * d.x + f.y * d.y), qc = f.x * f.x + f.y * f.y - r * r;
			float disc = qb * qb - 4 * qa * qc;
			if (qa == 0 || disc < 0)
				return -1;
			float t = (-qb - Mathf.Sqrt(disc)) / (2 * qa);
			return t >= 0 && t <= 1 ? t : -1;
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
		public Collider2D collider;
		public Collider2D otherCollider;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Collider2D otherCollider;
		public Rigidbody2D rigidbody;
		public Vector2 relativeVelocity;
		public ContactPoint2D[] contacts;

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
		public float distance;
		public float fraction;

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}

		public Rigidbody2D rigidbody
		{
			get { return collider == null ? null : collider.attachedRigidbody; }
		}

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		// Every collider attached to an object, in the order they were made.
		static List<Collider2D> registered = new List<Collider2D>();

		internal static void Register(Collider2D collider)
		{
			registered.Add(collider);
		}

		static List<Collider2D> Colliders(int layerMask)
		{
			registered.RemoveAll(c => c.destroyed);
			List<Collider2D> live = new List<Collider2D>();
			foreach (Collider2D c in registered)
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.enabled && c.gameObject.activeInHierarchy)
					live.Add(c);
			return live;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			return Colliders(layerMask).FirstOrDefault(c => c.OverlapPoint(point));
		}

		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask = DefaultRaycastLayers)
		{
			int n = 0;
			foreach (Collider2D c in Colliders(layerMask))
				if (n < results.Length && c.OverlapPoint(point))
					results[n++] = c;
			return n;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			return Colliders(layerMask).Where(c => Vector2.Distance(c.ClosestPoint(point), point) <= radius).ToArray();
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers)
		{
			Vector2 min = new Vector2(Mathf.Min(pointA.x, pointB.x), Mathf.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(Mathf.Max(pointA.x, pointB.x), Mathf.Max(pointA.y, pointB.y));
			Vector2 middle = (min + max) * 0.5f;
			return Colliders(layerMask).Where(c =>
			{
				Vector2 p = c.ClosestPoint(middle);
				return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
			}).ToArray();
		}

		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			float length = Vector2.Distance(start, end);
			foreach (Collider2D c in Colliders(layerMask))
			{
				float t = c.SegmentEntry(start, end);
				if (t < 0)
					continue;
				Vector2 point = start + (end - start) * t;
				// The normal is always the reverse of the line's direction, whereas Unity gives
				// the surface normal at the hit point.
				hits.Add(new RaycastHit2D { collider = c, point = point, fraction = t, distance = t * length, normal = (start - end).normalized });
			}
			return hits.OrderBy(h => h.fraction).ToArray();
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] hits = LinecastAll(start, end, layerMask);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}

		// Called by the frame loop after each FixedUpdate: enter/stay/exit messages for overlapping
		// colliders where at least one has a Rigidbody2D.
		internal static void Step()
		{
			List<Collider2D> all = Colliders(~0);
			List<KeyValuePair<Collider2D, Rigidbody2D>> moving = new List<KeyValuePair<Collider2D, Rigidbody2D>>();
			Dictionary<Collider2D, Rigidbody2D> bodies = new Dictionary<Collider2D, Rigidbody2D>();
			foreach (Collider2D c in all)
			{
				Rigidbody2D rb = c.attachedRigidbody;
				bodies[c] = rb;
				if (rb != null)
					moving.Add(new KeyValuePair<Collider2D, Rigidbody2D>(c, rb));
			}
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			foreach (KeyValuePair<Collider2D, Rigidbody2D> m in moving)
				foreach (Collider2D other in all)
				{
					Rigidbody2D otherBody = bodies[other];
					// each pair once: a moving collider with a still one, or two moving ones in list order
					if (other == m.Key || otherBody == m.Value || otherBody != null && other.instanceId < m.Key.instanceId || !m.Key.Overlaps(other))
						continue;
					now.Add(otherBody == null || m.Key.instanceId < other.instanceId
						? new KeyValuePair<Collider2D, Collider2D>(m.Key, other) : new KeyValuePair<Collider2D, Collider2D>(other, m.Key));
				}
			foreach (KeyValuePair<Collider2D, Collider2D> pair in now)
				Notify(pair.Key, pair.Value, touching.Contains(pair) ? "Stay" : "Enter");
			foreach (KeyValuePair<Collider2D, Collider2D> pair in touching)
				if (!now.Contains(pair) && pair.Key && pair.Value)
					Notify(pair.Key, pair.Value, "Exit");
			touching = now;
		}

		static void Notify(Collider2D a, Collider2D b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Deliver(a, "OnTrigger" + phase + "2D", b);
				Deliver(b, "OnTrigger" + phase + "2D", a);
				return;
			}
			// Collision messages go to any non-trigger pair that Step finds, kinematic bodies
			// included; Unity sends none between a kinematic body and a static collider.
			Deliver(a, "OnCollision" + phase + "2D", Collision(a, b));
			Deliver(b, "OnCollision" + phase + "2D", Collision(b, a));
		}

		static Collision2D Collision(Collider2D self, Collider2D other)
		{
			// One contact only, at the point of other nearest self's center, whereas Unity reports
			// the contact points its solver found.
			Vector2 point = other.ClosestPoint(self.center);
			Rigidbody2D mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
			Vector2 relative = (theirs == null ? Vector2.zero : theirs.velocity) - (mine == null ? Vector2.zero : mine.velocity);
			return new Collision2D {
				collider = other, otherCollider = self, rigidbody = theirs, relativeVelocity = relative,
				contacts = new ContactPoint2D[] { new ContactPoint2D { point = point, normal = (self.center - point).normalized, collider = other, otherCollider = self } }
			};
		}

		static void Deliver(Collider2D receiver, string message, object argument)
		{
			if (!receiver || !receiver.gameObject.activeInHierarchy)
				return;
			List<GameObject> targets = new List<GameObject> { receiver.gameObject };
			Rigidbody2D rb = receiver.attachedRigidbody;
			if (rb != null && rb.gameObject != receiver.gameObject)
				targets.Add(rb.gameObject);
			foreach (GameObject go in targets)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed)
						Messages.Send(c, message, argument);
		}

		internal static void Reset()
		{
			touching.Clear();
			registered.Clear();
		}
	}
}
