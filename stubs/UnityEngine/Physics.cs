// Stand-in for the Unity engine (UnityEngine): colliders as boxes (centre and size, scaled with
// the transform), trigger messages between overlapping ones, and the capsule sweep of the blade.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// All colliders, capsules too, are axis-aligned boxes here with rotation ignored, unlike
	/// Unity's rotated and rounded shapes.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size;

		internal Vector3 Min(float margin)
		{
			return WorldCenter - WorldHalf - new Vector3(margin, margin, margin);
		}

		internal Vector3 Max(float margin)
		{
			return WorldCenter + WorldHalf + new Vector3(margin, margin, margin);
		}

		Vector3 WorldCenter { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }

		Vector3 WorldHalf
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a0 = Min(0f), a1 = Max(0f), b0 = other.Min(0f), b1 = other.Max(0f);
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public struct RaycastHit
	{
		readonly Collider hit;

		internal RaycastHit(Collider hit) { this.hit = hit; }

		public Collider collider { get { return hit; } }
	}

	public sealed class Physics
	{
		static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject o in Host.objects)
			{
				if (!o.active) continue;
				foreach (Component c in o.components)
				{
					if (c is Collider) list.Add((Collider)c);
				}
			}
			return list;
		}

		// Each collider the capsule from point1 to point2 touches as it moves maxDistance along direction.
		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 step = direction.normalized;
			// The sweep is sampled about one radius apart against boxes grown by radius, not swept
			// exactly as in Unity.
			int steps = Math.Max(1, (int)Math.Ceiling(maxDistance / radius));
			foreach (Collider c in ActiveColliders())
			{
				for (int i = 0; i <= steps; i++)
				{
					Vector3 offset = step * (maxDistance * i / steps);
					if (SegmentTouches(point1 + offset, point2 + offset, c.Min(radius), c.Max(radius)))
					{
						hits.Add(new RaycastHit(c));
						break;
					}
				}
			}
			return hits.ToArray();
		}

		static bool SegmentTouches(Vector3 from, Vector3 to, Vector3 min, Vector3 max)
		{
			float enter = 0f, exit = 1f;
			float[] start = { from.x, from.y, from.z }, end = { to.x, to.y, to.z };
			float[] low = { min.x, min.y, min.z }, high = { max.x, max.y, max.z };
			for (int axis = 0; axis < 3; axis++)
			{
				float d = end[axis] - start[axis];
				if (Math.Abs(d) < 1e-6f)
				{
					if (start[axis] < low[axis] || start[axis] > high[axis]) return false;
					continue;
				}
				float t0 = (low[axis] - start[axis]) / d, t1 = (high[axis] - start[axis]) / d;
				enter = Math.Max(enter, Math.Min(t0, t1));
				exit = Math.Min(exit, Math.Max(t0, t1));
				if (enter > exit) return false;
			}
			return true;
		}

		// OnTriggerEnter on the first frame two colliders overlap, OnTriggerStay on the frames after,
		// to the behaviours of both objects.
		internal static void SendTriggers(HashSet<(Collider, Collider)> before, out HashSet<(Collider, Collider)> now)
		{
			List<(Collider, Collider)> pairs = new List<(Collider, Collider)>();
			List<Collider> colliders = ActiveColliders();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					// Any overlapping pair on different objects triggers, with no isTrigger or
					// Rigidbody needed as in Unity, and OnTriggerExit is never sent.
					if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j])) pairs.Add((colliders[i], colliders[j]));
				}
			}
			now = new HashSet<(Collider, Collider)>(pairs);
			foreach ((Collider, Collider) pair in pairs)
			{
				string message = before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				Notify(pair.Item1, message, pair.Item2);
				Notify(pair.Item2, message, pair.Item1);
			}
		}

		static void Notify(Collider receiver, string message, Collider other)
		{
			foreach (Component c in receiver.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour && receiver.gameObject.active && other.gameObject.active) Host.Send((MonoBehaviour)c, message, other);
			}
		}
	}
}
