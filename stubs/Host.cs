// Stand-in of the Unity engine (UnityEngine): the frame loop, scene loading, resources, time and PlayerPrefs,
// with the few calls by which the host (the example, the tests) builds scenes and runs frames.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Timer
		{
			public MonoBehaviour target;
			public string method;
			public IEnumerator routine;
			public float at, repeat;
		}

		public const float frameLength = 0.02f;
		internal static float time;
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static string levelToLoad;
		static List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
		static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
		static bool building;

		public static void AddScene(string name, System.Action build) => scenes[name] = build;
		public static void AddResource(string path, Object obj) => resources[path] = obj;

		// A prefab stays out of the running scene; Instantiate brings copies of it in.
		public static GameObject Prefab(GameObject prefab)
		{
			prefab.prefab = true;
			return prefab;
		}

		public static void RunFrame()
		{
			time += Time.deltaTime;
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour b in Running().Where(b => !b.started))
				{
					b.started = again = true;
					Call(b, "Start");
				}
			}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			Each("Update");
			Each("LateUpdate");
			foreach (Timer t in timers.ToArray())
			{
				// A coroutine whose object is inactive stays queued and resumes on reactivation,
				// whereas Unity stops a MonoBehaviour's coroutines when its GameObject is
				// deactivated.
				if (!t.target || time + 0.001f < t.at || !timers.Contains(t) || !t.target.gameObject.activeInHierarchy)
				{
					continue;
				}
				if (t.routine != null)
				{
					timers.Remove(t);
					StartTimer(t);
				}
				else
				{
					Call(t.target, t.method);
					t.at += t.repeat;
				}
			}
			foreach (var d in destroys.Where(d => d.at <= time + 0.001f).ToArray())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (levelToLoad != null)
			{
				Load();
			}
		}

		static void Load()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject g in all.ToArray())
			{
				DestroyNow(g);
			}
			timers.Clear();
			destroys.Clear();
			building = true;
			if (scenes.TryGetValue(name, out System.Action build))
			{
				build();
			}
			building = false;
			Application.loadedLevelName = name;
			foreach (GameObject g in all.Where(g => g.transform.parent == null).ToArray())
			{
				Wake(g);
			}
		}

		// The objects of the running scene that are active.
		internal static IEnumerable<GameObject> Live() => all.Where(g => g.live && g.activeInHierarchy);

		internal static IEnumerable<MonoBehaviour> Running() => Live().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToArray();

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Running())
			{
				if (b.started && b.enabled && b.gameObject.live && b.gameObject.activeInHierarchy)
				{
					Call(b, method);
				}
			}
		}

		internal static void Call(Component c, string method, params object[] args)
		{
			if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m))
			{
				m = methods[(c.GetType(), method)] = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		// Awake runs once a component is in the running scene and active; during a scene build, after it.
		internal static void Wake(GameObject g)
		{
			if (building || !g.live || !g.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in g.components.ToArray().Where(c => !c.awoken))
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			foreach (Transform child in g.transform.children.ToArray())
			{
				Wake(child.gameObject);
			}
		}

		internal static void StartTimer(Timer t)
		{
			if (t.routine == null)
			{
				timers.Add(t);
			}
			else if (t.routine.MoveNext())
			{
				// Any yield other than WaitForSeconds resumes at the current time, so a coroutine
				// started during Update continues in the same frame, whereas Unity resumes a yield
				// of null on the next frame.
				t.at = time + (t.routine.Current is WaitForSeconds w ? w.seconds : 0);
				timers.Add(t);
			}
		}

		internal static void Destroy(GameObject g, float t)
		{
			if (g != null)
			{
				destroys.Add((g, time + t));
			}
		}

		static void DestroyNow(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			g.transform.parent?.children.Remove(g.transform);
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			all.Remove(g);
		}

		// Copies the object with its children and components; references into the original point at the copies.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, copies);
			foreach (Component c in copies.Values.OfType<Component>())
			{
				for (System.Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value is Object o && copies.ContainsKey(o))
						{
							f.SetValue(c, copies[o]);
						}
						else if (value is Object[] array)
						{
							Object[] mapped = (Object[])array.Clone();
							for (int i = 0; i < mapped.Length; i++)
							{
								mapped[i] = mapped[i] is Object e && copies.ContainsKey(e) ? copies[e] : mapped[i];
							}
							f.SetValue(c, mapped);
						}
					}
				}
			}
			Wake(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			// The copy keeps the original's name, whereas Unity's Instantiate appends (Clone).
			GameObject g = new GameObject(original.name) { layer = original.layer, activeSelf = original.activeSelf };
			copies[original] = g;
			copies[original.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localScale = original.transform.localScale;
			g.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component k = c.Copy();
				k.gameObject = g;
				k.awoken = k.started = false;
				g.components.Add(k);
				copies[c] = k;
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, g.transform, copies);
			}
			return g;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed 0.02 seconds times timeScale here, whereas Unity's deltaTime
		/// is the measured time of the last frame.
		/// </summary>
		public static float deltaTime => Host.frameLength * timeScale;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The scene changes at the end of the frame; an unregistered name leaves an empty scene.
		public static void LoadLevel(string name) => Host.levelToLoad = name;
	}

	public static class Resources
	{
		/// <summary>
		/// Objects come only from AddResource, not from asset folders as in Unity.
		/// </summary>
		public static T Load<T>(string path) where T : Object => Host.resources.TryGetValue(path, out Object o) ? o as T : null;
	}

	// Kept in a small file in the working folder, read at first use and written by Save.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Prefs[key] = value;
		/// <summary>
		/// Nothing reaches the file until Save; Unity also writes PlayerPrefs on quit, which this
		/// stub never does.
		/// </summary>
		public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
		public static void DeleteAll() => Prefs.Clear();
	}
}
