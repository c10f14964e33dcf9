// Stand-in for the Unity engine, not Unity itself: plain box physics. Axis-aligned boxes (the
// object's scale applies, its rotation does not), bodies that move by velocity and gravity and
// rest on solid boxes, trigger messages, and raycasts by layer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Behaviour
	{
		public bool isTrigger;

		internal abstract bool Flat { get; }
		internal abstract Vector3 Center { get; }
		internal abstract Vector3 Size { get; }

		internal Vector3 Min { get { return Center - Extent; } }
		internal Vector3 Max { get { return Center + Extent; } }

		Vector3 Extent
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Vector3(Size.x * Math.Abs(s.x), Size.y * Math.Abs(s.y), Flat ? 2e6f : Size.z * Math.Abs(s.z)) * 0.5f;
			}
		}

		internal Vector3 Offset (Vector3 local)
		{
			Vector3 s = transform.localScale;
			return transform.position + new Vector3(local.x * Math.Abs(s.x), local.y * Math.Abs(s.y), local.z * Math.Abs(s.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Flat { get { return false; } }
		internal override Vector3 Center { get { return Offset(center); } }
		internal override Vector3 Size { get { return size; } }
	}

	// Unity keeps 2D colliders apart from 3D ones; here the Flat flag does.
	public class Collider2D : Collider
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1f, 1f);

		internal override bool Flat { get { return true; } }
		internal override Vector3 Center { get { return Offset(offset); } }
		internal override Vector3 Size { get { return size; } }
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class Rigidbody : Behaviour
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		internal Vector3 force;

		public Vector3 position { get { return transform.position; } }

		/// <summary>
		/// Sets the position at once, whereas Unity applies MovePosition during the next physics
		/// step.
		/// </summary>
		public void MovePosition (Vector3 position)
		{
			transform.position = position;
		}

		public void AddForce (Vector3 force)
		{
			this.force += force;
		}
	}

	public class Rigidbody2D : Behaviour
	{
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		internal Vector2 force;

		public void AddForce (Vector2 force)
		{
			this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			foreach (Collider c in Colliders(false).Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
				if (Hit(ray.origin, ray.direction, c, maxDistance, out float distance) && (hitInfo.collider == null || distance < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = distance, point = ray.origin + ray.direction * distance };
			return hitInfo.collider != null;
		}

		internal static List<Collider> Colliders (bool flat)
		{
			return EngineHost.Behaviours().OfType<Collider>().Where(c => c.Flat == flat).ToList();
		}

		// Where a ray first meets a box; one that starts inside meets it at once.
		internal static bool Hit (Vector3 origin, Vector3 direction, Collider box, float maxDistance, out float distance)
		{
			// Unity's Physics.Raycast does not detect a collider whose box contains the ray's
			// origin; this stub reports that collider as hit at distance 0.
			float near = 0f, far = maxDistance;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] min = { box.Min.x, box.Min.y, box.Min.z }, max = { box.Max.x, box.Max.y, box.Max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i])
						near = float.MaxValue;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}

		static bool Overlap (Collider a, Collider b)
		{
			Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		// One fixed step: bodies move, come to rest on solid boxes, then trigger messages go out.
		internal static void Simulate (float dt)
		{
			foreach (Rigidbody body in EngineHost.Behaviours().OfType<Rigidbody>())
			{
				body.velocity += (body.useGravity ? gravity : Vector3.zero) * dt + body.force * (dt / body.mass);
				body.force = Vector3.zero;
				body.transform.position += body.velocity * dt;
				body.velocity = Rest(body.gameObject, body.velocity, false);
			}
			foreach (Rigidbody2D body in EngineHost.Behaviours().OfType<Rigidbody2D>())
			{
				// Uses Physics.gravity for 2D bodies, whereas Unity gives them Physics2D.gravity,
				// which this stub lacks.
				body.velocity = (Vector3)body.velocity + gravity * (body.gravityScale * dt) + (Vector3)body.force * (dt / body.mass);
				body.force = Vector2.zero;
				body.transform.position += (Vector3)body.velocity * dt;
				body.velocity = Rest(body.gameObject, body.velocity, true);
			}
			foreach (bool flat in new[] { false, true })
			{
				List<Collider> all = Colliders(flat);
				var now = new HashSet<(Collider, Collider)>();
				// Here any overlapping pair that includes a trigger gets messages. Unity sends
				// trigger messages only when at least one of the two objects has a Rigidbody, and
				// it also sends OnTriggerStay each step, which this stub never does.
				for (int i = 0; i < all.Count; i++)
					for (int j = i + 1; j < all.Count; j++)
						if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
							now.Add((all[i], all[j]));
				foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
					Tell(pair, flat ? "OnTriggerEnter2D" : "OnTriggerEnter");
				foreach (var pair in contacts.Where(p => p.Item1.Flat == flat && !now.Contains(p)).ToList())
				{
					contacts.Remove(pair);
					if (pair.Item1 && pair.Item2)
						Tell(pair, flat ? "OnTriggerExit2D" : "OnTriggerExit");
				}
				contacts.UnionWith(now);
			}
		}

		static void Tell ((Collider a, Collider b) pair, string message)
		{
			foreach (Behaviour b in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
				EngineHost.Send(b, message, pair.b);
			foreach (Behaviour b in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
				EngineHost.Send(b, message, pair.a);
		}

		// Pushes a body's solid box out of solid boxes along the shallowest axis and stops it there.
		static Vector3 Rest (GameObject body, Vector3 velocity, bool flat)
		{
			foreach (Collider own in body.components.OfType<Collider>().Where(c => !c.isTrigger && c.Flat == flat && c.enabled))
				foreach (Collider other in Colliders(flat).Where(c => !c.isTrigger && c.gameObject != body && Overlap(own, c)))
				{
					float[] push = { other.Max.x - own.Min.x, other.Max.y - own.Min.y, other.Max.z - own.Min.z };
					float[] pull = { own.Max.x - other.Min.x, own.Max.y - other.Min.y, own.Max.z - other.Min.z };
					int axis = 0;
					float best = float.MaxValue, move = 0f;
					for (int i = 0; i < 3; i++)
						foreach (float m in new[] { push[i], -pull[i] })
							if (Math.Abs(m) < best)
							{
								best = Math.Abs(m);
								axis = i;
								move = m;
							}
					Vector3 shift = axis == 0 ? new Vector3(move, 0f, 0f) : axis == 1 ? new Vector3(0f, move, 0f) : new Vector3(0f, 0f, move);
					body.transform.position += shift;
					if (axis == 0 && velocity.x * move < 0f) velocity.x = 0f;
					if (axis == 1 && velocity.y * move < 0f) velocity.y = 0f;
					if (axis == 2 && velocity.z * move < 0f) velocity.z = 0f;
				}
			return velocity;
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = default(RaycastHit2D);
			float nearest = float.MaxValue;
			foreach (Collider2D c in Physics.Colliders(true).OfType<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
				if (Physics.Hit(origin, ((Vector3)direction).normalized, c, distance, out float d) && d < nearest)
				{
					nearest = d;
					hit.collider = c;
				}
			return hit;
		}
	}
}
