// Stand-in for the Unity engine's physics (Rigidbody, BoxCollider): a plain step each frame in
// which non-kinematic bodies fall under gravity, move by their velocity and stop against any other
// active solid BoxCollider, pushed out along the shallower overlap. Rotation is not simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		const float Gravity = -9.81f;
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;

		/// <summary>Unity's default force mode: the force acts for one 0.02 s physics step.</summary>
		public void AddForce (Vector3 force)
		{
			if (!isKinematic)
				velocity = velocity + force * (0.02f / mass);
		}

		public void AddForce (float x, float y, float z)
		{
			AddForce (new Vector3 (x, y, z));
		}

		internal static void Simulate (float step)
		{
			foreach (GameObject gameObject in Driver.objects.ToList ()) {
				Rigidbody body = gameObject.GetComponent<Rigidbody> ();
				if (body == null || body.isKinematic || !gameObject.activeInHierarchy)
					continue;
				body.velocity.y += Gravity * step;
				body.transform.position = body.transform.position + body.velocity * step;
				BoxCollider own = gameObject.GetComponent<BoxCollider> ();
				if (own != null && !own.isTrigger) {
					foreach (BoxCollider other in BoxCollider.Active ()) {
						if (other.gameObject != gameObject && !other.isTrigger)
							body.PushOut (own, other);
					}
				}
			}
		}

		void PushOut (BoxCollider own, BoxCollider other)
		{
			Vector3 d = own.Center - other.Center;
			float overlapX = (own.size.x + other.size.x) / 2f - System.Math.Abs (d.x);
			float overlapY = (own.size.y + other.size.y) / 2f - System.Math.Abs (d.y);
			if (overlapX <= 0f || overlapY <= 0f)
				return;
			if (overlapX < overlapY) {
				transform.position = transform.position + new Vector3 (d.x < 0f ? -overlapX : overlapX, 0f, 0f);
				velocity.x = 0f;
			} else {
				transform.position = transform.position + new Vector3 (0f, d.y < 0f ? -overlapY : overlapY, 0f);
				// A body that lands on top also stops sliding.
				velocity = d.y > 0f ? new Vector3 (0f, 0f, 0f) : new Vector3 (velocity.x, 0f, velocity.z);
			}
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1f, 1f, 1f);
		/// <summary>A trigger takes mouse presses but stops no body.</summary>
		public bool isTrigger;

		internal Vector3 Center { get { return transform.position + center; } }

		/// <summary>Its nearest z as seen from the camera, which looks along +z.</summary>
		internal float Front { get { return Center.z - size.z / 2f; } }

		internal bool Contains (Vector3 point)
		{
			Vector3 d = point - Center;
			return System.Math.Abs (d.x) <= size.x / 2f && System.Math.Abs (d.y) <= size.y / 2f;
		}

		internal static IEnumerable<BoxCollider> Active ()
		{
			foreach (GameObject gameObject in Driver.objects.ToList ()) {
				BoxCollider collider = gameObject.GetComponent<BoxCollider> ();
				if (collider != null && gameObject.activeInHierarchy)
					yield return collider;
			}
		}
	}
}
