// Stand-in of the Unity engine (UnityEngine): simple box physics. Colliders are boxes, bodies fall under gravity,
// and trigger messages go to both sides of a contact in which one collider is a trigger.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal abstract Vector3 halfSize { get; }

		Vector3 scaledHalfSize => new Vector3(Mathf.Abs(halfSize.x * transform.lossyScale.x), Mathf.Abs(halfSize.y * transform.lossyScale.y), 0);

		internal bool Overlaps(Vector3 point, float halfX, float halfY)
		{
			Vector3 h = scaledHalfSize, c = transform.position;
			return Mathf.Abs(c.x - point.x) < h.x + halfX && Mathf.Abs(c.y - point.y) < h.y + halfY;
		}

		internal bool Overlaps(Collider2D other) => Overlaps(other.transform.position, other.scaledHalfSize.x, other.scaledHalfSize.y);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector3 size = new Vector3(1, 1, 0);

		internal override Vector3 halfSize => size * 0.5f;
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		internal Vector3 velocity;
	}

	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() => Host.Live().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

		/// <summary>
		/// OverlapCircle here tests a square of half-width radius around the point, not a true
		/// circle as Unity does.
		/// </summary>
		public static Collider2D OverlapCircle(Vector3 point, float radius, LayerMask layerMask) =>
			Colliders().FirstOrDefault(c => (layerMask.value & 1 << c.gameObject.layer) != 0 && c.Overlaps(point, radius, radius));

		/// <summary>
		/// Gravity is a fixed 9.81 downward, solid colliders never push bodies apart, and no
		/// OnTriggerExit2D is ever sent, unlike Unity.
		/// </summary>
		internal static void Step(float deltaTime)
		{
			foreach (Rigidbody2D body in Host.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b && !b.isKinematic).ToArray())
			{
				body.velocity.y -= 9.81f * deltaTime;
				body.transform.position += body.velocity * deltaTime;
			}
			List<Collider2D> colliders = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b))
					{
						now.Add((a, b));
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Send(a, message, b);
				Send(b, message, a);
			}
			touching = now;
		}

		static void Send(Collider2D to, string message, Collider2D other)
		{
			foreach (MonoBehaviour b in to.gameObject.GetComponents<MonoBehaviour>())
			{
				if (to.enabled && to.gameObject.live && to.gameObject.activeInHierarchy && b.enabled)
				{
					Host.Call(b, message, other);
				}
			}
		}
	}
}
