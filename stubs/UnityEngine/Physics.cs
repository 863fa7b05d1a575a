// Stand-in of the Unity engine (not Unity's code): colliders, picking and the physics values.
// There is no simulation: bodies and wheels only hold what is set on them.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle, brakeTorque, motorTorque, rpm, radius = 0.5f;
	}

	public struct WheelHit
	{
	}

	public class CharacterController : Collider
	{
		public void Move (Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public RigidbodyInterpolation interpolation;
		public Vector3 centerOfMass;
		public bool isKinematic;
		public float mass = 1;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider on an active object whose box (its position, BoxCollider's size, else 1) the ray passes.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			foreach (GameObject o in Host.objects) {
				if (!o.active) continue;
				foreach (Collider c in o.GetComponents<Collider> ()) {
					float distance;
					if (c.enabled && Passes (ray, o.transform.position, c is BoxCollider ? ((BoxCollider)c).size : Vector3.one, out distance)
						&& (hit.collider == null || distance < hit.distance)) {
						hit.collider = c;
						hit.distance = distance;
					}
				}
			}
			return hit.collider != null;
		}

		static bool Passes (Ray ray, Vector3 center, Vector3 size, out float distance)
		{
			float near = 0, far = float.MaxValue;
			distance = 0;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { center.x, center.y, center.z }, s = { size.x, size.y, size.z };
			for (int i = 0; i < 3; i++) {
				float min = c [i] - s [i] / 2, max = c [i] + s [i] / 2;
				if (d [i] == 0) {
					if (o [i] < min || o [i] > max) return false;
					continue;
				}
				float t1 = (min - o [i]) / d [i], t2 = (max - o [i]) / d [i];
				near = System.Math.Max (near, System.Math.Min (t1, t2));
				far = System.Math.Min (far, System.Math.Max (t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	/// <summary>Maps the screen to the world one to one; rays go along +z from the camera's depth.</summary>
	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray (new Vector3 (position.x, position.y, transform.position.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			return position;
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}
}
