// Stand-in for the Unity engine: colliders, rays, rigid bodies and the navigation agent. No physics
// is simulated: bodies keep the velocity they are given and never move, contacts come from the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public struct RaycastHit {
		public float distance;
		public Vector3 point;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	/// <summary>An axis-aligned box at the position plus center, of the given size.</summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class CapsuleCollider : Collider {
	}

	public static class LayerMask {
		internal static readonly List<string> names = new List<string>();

		/// <summary>User layers start at 8; a name the host did not add gives -1.</summary>
		public static int NameToLayer(string layerName) {
			int i = names.IndexOf(layerName);
			return i < 0 ? -1 : i + 8;
		}
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			return Raycast(origin, direction, out hitInfo, maxDistance, -1);
		}

		/// <summary>Nearest enabled box of an active object in the mask, leaving out boxes that hold the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			var d = direction.normalized;
			float best = maxDistance;
			bool hit = false;
			foreach (var go in Engine.objects.Where(o => o.activeSelf && (layerMask & (1 << o.layer)) != 0)) {
				foreach (var box in go.components.OfType<BoxCollider>().Where(b => b.enabled)) {
					var c = go.transform.position + box.center;
					float near = 0, far = float.MaxValue;
					bool inside = true;
					for (int axis = 0; axis < 3; axis++) {
						float o = Axis(origin, axis), dir = Axis(d, axis), half = Axis(box.size, axis) / 2;
						float min = Axis(c, axis) - half, max = Axis(c, axis) + half;
						inside &= o > min && o < max;
						if (Math.Abs(dir) < 1e-7f) {
							if (o < min || o > max) far = -1;
							continue;
						}
						float t1 = (min - o) / dir, t2 = (max - o) / dir;
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
					if (inside || near > far || near > best) continue;
					best = near;
					hit = true;
					hitInfo.distance = near;
					hitInfo.point = origin + d * near;
				}
			}
			return hit;
		}

		static float Axis(Vector3 v, int axis) {
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}
	}

	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool freezeRotation;

		/// <summary>Force acts over one physics step of 0.02 s; VelocityChange adds to the velocity at once.</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity = velocity + (mode == ForceMode.Force ? force * (0.02f / mass) : force);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			AddForce(transform.rotation * force, mode);
		}
	}

	/// <summary>Walks straight to its destination, speed x 0.02 a physics step, until within stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour {
		public Vector3 destination;
		public float speed;
		public float angularSpeed;
		public Vector3 velocity;
		public float stoppingDistance;

		public float remainingDistance { get { return (destination - transform.position).magnitude; } }

		internal void Step() {
			float left = remainingDistance;
			if (speed > 0 && left > stoppingDistance)
				transform.position = transform.position + (destination - transform.position).normalized * Math.Min(speed * 0.02f, left);
		}
	}
}
