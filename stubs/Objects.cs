// Stand-in of the Unity engine (UnityEngine): objects, components and transforms, only the members that the game calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class ExecuteInEditMode : System.Attribute
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		/// <summary>
		/// Only GameObjects are destroyed here; a component passed in becomes null and nothing
		/// happens, whereas Unity removes that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj as GameObject, t);
		public static Object Instantiate(Object original) => Host.Clone((GameObject)original);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;

		public int layer;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.all.Add(this);
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool live => !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.live);
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		/// <summary>
		/// Activation calls no OnEnable or OnDisable, which Unity sends when an object is activated
		/// or deactivated.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			Host.Wake(this);
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		// The host delivers touches this way.
		public void SendMessage(string methodName)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
			{
				if (b.enabled)
				{
					Host.Call(b, methodName);
				}
			}
		}

		public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			if (includeInactive || gameObject.activeInHierarchy)
			{
				found.AddRange(gameObject.GetComponents<T>());
				foreach (Transform child in transform.children)
				{
					found.AddRange(child.GetComponentsInChildren<T>(includeInactive));
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// MemberwiseClone copies private fields too, whereas Unity's Instantiate copies only
		/// serialized fields.
		/// </summary>
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => System.Console.Error.WriteLine(message);

		public void StartCoroutine(IEnumerator routine) => Host.StartTimer(new Host.Timer { target = this, routine = routine });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.StartTimer(new Host.Timer { target = this, method = methodName, at = Host.time + time, repeat = repeatRate });
		public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.target == this && t.method == methodName);
	}

	// Positions compose with the parent's position and scale; rotation is kept as it is set.
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get; set; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		internal Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

		static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 s = parent.lossyScale, d = value - parent.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
			}
		}
	}
}
