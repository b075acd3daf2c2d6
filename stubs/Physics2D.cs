// Stand-in for the engine's 2D physics: bodies integrated each physics step, axis-aligned boxes
// and circles, trigger and collision messages when a pair begins to overlap, and a body that is
// not kinematic stopped where it was before the step when it runs into a solid collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float rotation;
		public float angularVelocity;
		public float gravityScale = 1f;
		public bool isKinematic;
		public float mass = 1f;
		/// <summary>
		/// Ignored here: mass stays as set, while the engine works it out from the colliders' area
		/// and density when this is true.
		/// </summary>
		public bool useAutoMass;
		[NonSerialized] internal Vector2 m_force;
		public void AddForce(Vector2 force) { m_force = m_force + force; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal Vector2 center { get { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); } }
		/// <summary>
		/// Only a body on the collider's own object counts, whereas the engine also attaches a
		/// collider to a Rigidbody2D on a parent.
		/// </summary>
		internal Rigidbody2D body { get { return GetComponent<Rigidbody2D>(); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal Vector2 half { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<Tuple<Collider2D, Collider2D>> s_contacts = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Step(float dt)
		{
			List<GameObject> live = Player.s_objects.Where(o => !o.m_destroyed && o.activeInHierarchy).ToList();
			Dictionary<Rigidbody2D, Vector3> before = new Dictionary<Rigidbody2D, Vector3>();
			foreach (Rigidbody2D b in live.SelectMany(o => o.m_components).OfType<Rigidbody2D>().ToList())
			{
				if (!b.isKinematic) b.velocity = b.velocity + (gravity * b.gravityScale + b.m_force / b.mass) * dt;
				b.m_force = Vector2.zero;
				Vector3 p = b.transform.position;
				before[b] = p;
				b.transform.position = new Vector3(p.x + b.velocity.x * dt, p.y + b.velocity.y * dt, p.z);
				b.rotation += b.angularVelocity * dt;
				b.transform.rotation = Quaternion.Euler(new Vector3(0, 0, b.rotation));
			}

			List<Collider2D> colliders = live.SelectMany(o => o.m_components).OfType<Collider2D>().Where(c => c.enabled).ToList();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Tuple<Collider2D, Collider2D>> begun = new List<Tuple<Collider2D, Collider2D>>();
			HashSet<Rigidbody2D> stopped = new HashSet<Rigidbody2D>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], c = colliders[j];
					Rigidbody2D ba = a.body, bc = c.body;
					if ((ba == null && bc == null) || a.gameObject == c.gameObject || !Overlap(a, c)) continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, c);
					now.Add(pair);
					if (!s_contacts.Contains(pair)) begun.Add(pair);
					// A body stops when the step takes it into the other collider, or deeper into it.
					if (a.isTrigger || c.isTrigger || Separation(a, c) >= Separation(a, c, Moved(ba, before), Moved(bc, before))) continue;
					foreach (Rigidbody2D b in new[] { ba, bc })
						if (b != null && !b.isKinematic && before.ContainsKey(b)) stopped.Add(b);
				}
			s_contacts = now;
			foreach (Rigidbody2D b in stopped)
			{
				b.transform.position = before[b];
				b.velocity = Vector2.zero;
			}
			// Only the enter messages exist here: the engine also sends the Stay and Exit messages
			// for triggers and collisions.
			foreach (Tuple<Collider2D, Collider2D> p in begun)
			{
				if (p.Item1.m_destroyed || p.Item2.m_destroyed) continue;
				if (p.Item1.isTrigger || p.Item2.isTrigger)
				{
					Player.SendToObject(p.Item1.gameObject, "OnTriggerEnter2D", p.Item2);
					Player.SendToObject(p.Item2.gameObject, "OnTriggerEnter2D", p.Item1);
				}
				else
				{
					// One contact lies halfway between the two centres. Its normal runs along the
					// line joining them and points from the other collider toward the receiver,
					// whereas the engine reports where the shapes actually touch.
					Vector2 d = p.Item2.center - p.Item1.center;
					Vector2 point = p.Item1.center + d * 0.5f;
					Player.SendToObject(p.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = p.Item2.gameObject, contacts = new[] { new ContactPoint2D { point = point, normal = (Vector2.zero - d).normalized } } });
					Player.SendToObject(p.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = p.Item1.gameObject, contacts = new[] { new ContactPoint2D { point = point, normal = d.normalized } } });
				}
			}
		}

		static Vector2 Moved(Rigidbody2D b, Dictionary<Rigidbody2D, Vector3> before)
		{
			return b == null || !before.ContainsKey(b) ? Vector2.zero : (Vector2)(b.transform.position - before[b]);
		}

		static bool Overlap(Collider2D a, Collider2D b) { return Separation(a, b) < 0; }

		/// <summary>The gap between the two, negative when they overlap, each shifted back by the given step.</summary>
		static float Separation(Collider2D a, Collider2D b, Vector2 backA = default(Vector2), Vector2 backB = default(Vector2))
		{
			Vector2 ca = a.center - backA, cb = b.center - backB;
			if (a is CircleCollider2D && b is CircleCollider2D)
			{
				float r = ((CircleCollider2D)a).worldRadius + ((CircleCollider2D)b).worldRadius;
				return (ca - cb).magnitude - r;
			}
			if (a is BoxCollider2D && b is BoxCollider2D)
			{
				Vector2 d = ca - cb, h = ((BoxCollider2D)a).half + ((BoxCollider2D)b).half;
				return Math.Max(Math.Abs(d.x) - h.x, Math.Abs(d.y) - h.y);
			}
			bool circleFirst = a is CircleCollider2D;
			Vector2 cc = circleFirst ? ca : cb, bc = circleFirst ? cb : ca, hb = ((BoxCollider2D)(circleFirst ? b : a)).half;
			float nx = Math.Max(bc.x - hb.x, Math.Min(cc.x, bc.x + hb.x)), ny = Math.Max(bc.y - hb.y, Math.Min(cc.y, bc.y + hb.y));
			float inside = Math.Max(Math.Abs(cc.x - bc.x) - hb.x, Math.Abs(cc.y - bc.y) - hb.y);
			return (inside < 0 ? inside : (new Vector2(nx, ny) - cc).magnitude) - ((CircleCollider2D)(circleFirst ? a : b)).worldRadius;
		}
	}
}
