// Stand-in for the Unity engine's physics: rigidbodies, sphere colliders, touches and rays,
// written from what the game's scripts call. There is no world gravity: the scripts pull.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public Vector3 velocity;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public void WakeUp() { }

		// A force over one physics step, taken into the velocity at once.
		public void AddForce(Vector3 force)
		{
			velocity += force / mass * Time.deltaTime;
		}
	}

	public enum RigidbodyConstraints
	{
		None,
		FreezePositionZ
	}

	// Every collider is a sphere of radius times the largest axis of its object's scale.
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		internal virtual float Radius { get { return 0.5f; } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.localScale;
				return Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Radius { get { return radius; } }
	}

	public class MeshCollider : Collider { }

	public class Collision
	{
		// The other object of the touch.
		public GameObject gameObject { get; internal set; }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			direction.Normalize();
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		internal float distance;
	}

	public static class Physics
	{
		// Within this gap two colliders still touch.
		private const float Contact = 0.02f;
		internal static readonly List<Tuple<Collider, Collider>> contacts = new List<Tuple<Collider, Collider>>();
		// The rays of one frame share one list of colliders.
		private static List<Collider> rayColliders;
		private static float rayTime = -1;

		internal static void Reset()
		{
			contacts.Clear();
			rayTime = -1;
		}

		private static List<Collider> Colliders()
		{
			return Engine.Live().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
		}

		// Moves each body by its velocity, less its drag; one with a collider is pushed out of the
		// colliders it enters and loses its speed into them. Touches begun or ended are told to both.
		internal static void Step(float dt)
		{
			List<Collider> colliders = Colliders();
			List<Tuple<Collider, Collider>> touching = new List<Tuple<Collider, Collider>>();
			foreach(Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				float z = body.transform.position.z;
				body.velocity = body.velocity * Math.Max(0, 1 - body.drag * dt);
				body.transform.position += body.velocity * dt;
				Collider own = body.GetComponent<Collider>();
				if(own != null && own.enabled)
					PushOut(body, own, colliders, touching);
				if(body.constraints == RigidbodyConstraints.FreezePositionZ)
				{
					body.transform.position = new Vector3(body.transform.position.x, body.transform.position.y, z);
					body.velocity.z = 0;
				}
			}
			foreach(Tuple<Collider, Collider> pair in touching.Where(p => !contacts.Contains(p)).ToList())
				Tell(pair, "OnCollisionEnter");
			foreach(Tuple<Collider, Collider> pair in contacts.Where(p => !touching.Contains(p)).ToList())
				Tell(pair, "OnCollisionExit");
			contacts.Clear();
			contacts.AddRange(touching);
		}

		private static void PushOut(Rigidbody body, Collider own, List<Collider> colliders, List<Tuple<Collider, Collider>> touching)
		{
			foreach(Collider other in colliders.Where(c => c.gameObject != body.gameObject))
			{
				Vector3 apart = body.transform.position - other.transform.position;
				float reach = own.WorldRadius + other.WorldRadius;
				if(apart.magnitude > reach + Contact)
					continue;
				touching.Add(Tuple.Create(own, other));
				if(apart.magnitude >= reach)
					continue;
				apart.Normalize();
				body.transform.position = other.transform.position + apart * reach;
				float into = Vector3.Dot(body.velocity, apart);
				if(into < 0)
					body.velocity -= apart * into;
			}
		}

		private static void Tell(Tuple<Collider, Collider> pair, string message)
		{
			Engine.Send(pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList(), message, new Collision { gameObject = pair.Item2.gameObject });
			Engine.Send(pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToList(), message, new Collision { gameObject = pair.Item1.gameObject });
		}

		// The nearest collider along the ray, leaving out any that holds the ray's start.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = Hits(ray, 0).Where(h => h.distance <= maxDistance).OrderBy(h => h.distance).FirstOrDefault();
			return hit.collider != null;
		}

		// Every collider that a sphere of the given radius meets along the ray.
		public static RaycastHit[] SphereCastAll(Ray ray, float radius)
		{
			return Hits(ray, radius).ToArray();
		}

		private static IEnumerable<RaycastHit> Hits(Ray ray, float grow)
		{
			if(rayTime != Time.time)
			{
				rayColliders = Colliders();
				rayTime = Time.time;
			}
			foreach(Collider c in rayColliders)
			{
				Vector3 toStart = ray.origin - c.transform.position;
				float r = c.WorldRadius;
				if(toStart.magnitude <= r)
					continue;
				float along = -Vector3.Dot(toStart, ray.direction);
				float aside = (toStart + ray.direction * along).magnitude;
				if(along < 0 || aside > r + grow)
					continue;
				// Where the ray misses the collider itself, the hit is its point nearest the ray.
				float distance = aside <= r ? along - (float)Math.Sqrt(r * r - aside * aside) : along;
				Vector3 point = ray.origin + ray.direction * distance;
				if(aside > r)
				{
					Vector3 outward = point - c.transform.position;
					outward.Normalize();
					point = c.transform.position + outward * r;
				}
				yield return new RaycastHit { point = point, collider = c, distance = distance };
			}
		}
	}
}
