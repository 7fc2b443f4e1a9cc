// Stand-in for the Unity engine (UnityEngine): 2D physics over axis-aligned boxes. Non-kinematic bodies fall under
// gravity (no collision response); Linecast finds the nearest box; a trigger that starts to overlap sends OnTriggerEnter2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		/// <summary>Takes its size from the sprite beside it, as Unity does when the collider is added.</summary>
		internal override void OnAttached()
		{
			var sr = GetComponent<SpriteRenderer>();
			if (sr != null && sr.sprite != null) size = sr.sprite.bounds.size;
		}

		internal void Box(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			Vector2 center = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
			Vector2 half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
			min = center - half;
			max = center + half;
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		public RigidbodyType2D bodyType
		{
			get { return isKinematic ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
			// Setting Static leaves the body non-kinematic, so it reads back as Dynamic and falls
			// under gravity in Step, unlike Unity, where a static body stays put.
			set { isKinematic = value == RigidbodyType2D.Kinematic; }
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		internal static readonly HashSet<Tuple<BoxCollider2D, BoxCollider2D>> touching = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();

		/// <summary>The nearest box, triggers too, on an active object whose layer is in the mask, that the segment crosses.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			var hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (var box in Engine.All<BoxCollider2D>()) {
				float t;
				if ((layerMask & (1 << box.gameObject.layer)) != 0 && Crosses(box, start, end, out t) && t < best) {
					best = t;
					hit.collider = box;
				}
			}
			return hit;
		}

		static bool Crosses(BoxCollider2D box, Vector2 start, Vector2 end, out float enter)
		{
			Vector2 min, max;
			box.Box(out min, out max);
			float[] o = { start.x, start.y }, d = { end.x - start.x, end.y - start.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
			float t0 = 0, t1 = 1;
			enter = 0;
			for (int i = 0; i < 2; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				t0 = Math.Max(t0, Math.Min(a, b));
				t1 = Math.Min(t1, Math.Max(a, b));
				if (t0 > t1) return false;
			}
			enter = t0;
			return true;
		}

		internal static void Step(float dt)
		{
			foreach (var body in Engine.All<Rigidbody2D>().Where(b => !b.isKinematic).ToList()) {
				body.velocity.y -= 9.81f * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
			}
			var boxes = Engine.All<BoxCollider2D>().ToList();
			var now = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
					Vector2 amin, amax, bmin, bmax;
					a.Box(out amin, out amax);
					b.Box(out bmin, out bmax);
					if (amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y) now.Add(Tuple.Create(a, b));
				}
			}
			// Only entering pairs send a message. A pair that stops overlapping is just dropped
			// from touching, with no OnTriggerExit2D or OnTriggerStay2D as Unity sends.
			var entered = now.Where(p => !touching.Contains(p)).ToList();
			touching.Clear();
			touching.UnionWith(now);
			foreach (var pair in entered) {
				pair.Item1.gameObject.SendMessage("OnTriggerEnter2D", pair.Item2);
				pair.Item2.gameObject.SendMessage("OnTriggerEnter2D", pair.Item1);
			}
		}
	}
}
