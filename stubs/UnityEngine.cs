// Stand-in for the UnityEngine 4.x engine, not the engine: only the members that the scripts, the
// start and the tests call. There is no renderer, scene file or player loop of its own: a host (the
// start in example/ or a test) builds the scene's objects, turns on the ones a scene starts with by
// SetActive(true), and calls PlayerLoop.Step for each frame. A new GameObject stays inactive and
// unawoken until then, so its fields can be wired first, as a scene's are. A Quaternion keeps its
// Euler angles, and a Transform its world position alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public bool keptAcrossLevels { get; private set; }

		public static void DontDestroyOnLoad(Object target)
		{
			// Only sets a flag, since there are no level loads here. Unity keeps the object alive
			// through the next level load.
			target.keptAcrossLevels = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active;
		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (active)
			{
				Wake(component as MonoBehaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		/// <summary>
		/// The first activation runs Awake, each one OnEnable; deactivating runs OnDisable and stops
		/// the object's coroutines.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value == active)
			{
				return;
			}
			active = value;
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (value)
				{
					Wake(behaviour);
				}
				else if (behaviour != null && behaviour.enabled)
				{
					behaviour.Message("OnDisable");
				}
			}
			if (!value)
			{
				PlayerLoop.routines.RemoveAll(r => r.owner.gameObject == this);
			}
		}

		void Wake(MonoBehaviour behaviour)
		{
			if (behaviour == null)
			{
				return;
			}
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				behaviour.Message("Awake");
			}
			if (behaviour.enabled && active)
			{
				behaviour.Message("OnEnable");
			}
		}

		public static GameObject Find(string name)
		{
			return scene.Find(g => g.active && g.name == name);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }
		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
		}

		public Transform FindChild(string name)
		{
			// Matches only direct children by exact name. Unity's lookup also follows a path such
			// as "a/b" down the hierarchy.
			return children.Find(c => c.name == name);
		}
	}

	public class MonoBehaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value != isEnabled)
				{
					isEnabled = value;
					if (awoken && gameObject.activeSelf)
					{
						Message(value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>
		/// Runs the routine at once up to its first yield; PlayerLoop.Step resumes it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.Resume(new PlayerLoop.Routine { owner = this, body = routine });
		}

		public void StartCoroutine(string methodName)
		{
			PlayerLoop.Resume(new PlayerLoop.Routine { owner = this, body = (IEnumerator)Message(methodName), name = methodName });
		}

		public void StopCoroutine(string methodName)
		{
			PlayerLoop.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}

		public void Invoke(string methodName, float time)
		{
			StartCoroutine(Delay(methodName, time));
		}

		IEnumerator Delay(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Message(methodName);
		}

		internal MethodInfo Method(string methodName)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == methodName)
					{
						return method;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Calls an RPC method; one that returns an IEnumerator runs as a coroutine.
		/// </summary>
		internal void Call(MethodInfo method, object[] args)
		{
			IEnumerator routine = method.Invoke(this, args) as IEnumerator;
			if (routine != null)
			{
				StartCoroutine(routine);
			}
		}

		/// <summary>
		/// Sends an engine message, which reaches private methods too.
		/// </summary>
		internal object Message(string methodName, params object[] args)
		{
			MethodInfo method = Method(methodName);
			return method == null ? null : method.Invoke(this, args);
		}
	}

	/// <summary>
	/// The player loop's part, done by the host: each Step is one frame.
	/// </summary>
	public static class PlayerLoop
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public int frame;
			public double resumeAt;
			public WWW www;
		}

		internal static List<Routine> routines = new List<Routine>();
		static int frame;
		static double clock;

		/// <summary>
		/// One frame: Start where it has not run, Update, the coroutines that are due, then OnGUI.
		/// </summary>
		public static void Step(float deltaTime)
		{
			frame++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = (float)clock;
			foreach (MonoBehaviour behaviour in Live())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Message("Start");
				}
			}
			Broadcast("Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (routines.Contains(routine) && routine.frame < frame && clock >= routine.resumeAt - 0.0001 && (routine.www == null || routine.www.isDone))
				{
					Resume(routine);
				}
			}
			Broadcast("OnGUI");
			Input.keysDown.Clear();
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in Live())
			{
				if (behaviour.gameObject.activeSelf && behaviour.enabled)
				{
					behaviour.Message(message);
				}
			}
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject gameObject in GameObject.scene.ToArray())
			{
				foreach (Component component in gameObject.components)
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && gameObject.activeSelf && behaviour.enabled && behaviour.awoken)
					{
						live.Add(behaviour);
					}
				}
			}
			return live;
		}

		internal static void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (routine.body == null || !routine.body.MoveNext())
			{
				return;
			}
			object wait = routine.body.Current;
			routine.frame = frame;
			routine.www = wait as WWW;
			routine.resumeAt = wait is WaitForSeconds ? clock + ((WaitForSeconds)wait).seconds : 0;
			routines.Add(routine);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { eulerAngles = Vector3.Lerp(a.eulerAngles, b.eulerAngles, t) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color black { get { return new Color { a = 1 }; } }
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max)
		{
			return Math.Min(Math.Max(value, min), max);
		}

		public static float Clamp01(float value)
		{
			return Math.Min(Math.Max(value, 0f), 1f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	/// <summary>
	/// Kept in memory for the program's run.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteKey(string key) { prefs.Remove(key); }

		public static int GetInt(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			if (Application.logCallback != null)
			{
				// Only the registered callback sees a message, and with none registered the
				// message is dropped. Unity also writes every message to the player log.
				Application.logCallback(string.Empty + message);
			}
		}
	}

	public static class Application
	{
		internal static Action<string> logCallback;
		public static string loadedLevelName;
		public static int loadedLevel = -1;

		/// <summary>
		/// No scene files are here: the level asked for is kept for the host to load.
		/// </summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
		}

		public static void RegisterLogCallback(Action<string> handler)
		{
			logCallback = handler;
		}
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	/// <summary>
	/// The game's art is missing: each load gives blank placeholder sprites named after the path.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}

		public static T[] LoadAll<T>(string path) where T : Object, new()
		{
			// The count is fixed at fifteen whatever the path holds. Unity returns as many assets
			// as the folder has.
			T[] assets = new T[15];
			for (int i = 0; i < assets.Length; i++)
			{
				assets[i] = new T();
				assets[i].name = path + "_" + i;
			}
			return assets;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		/// <summary>
		/// Nothing plays, so isPlaying stays true until Pause or Stop. In Unity it turns false on
		/// its own once a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Only records the clip. Unity plays it over the current clip without changing isPlaying.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
	}

	/// <summary>
	/// A real HTTP GET, through the proxy that http_proxy names when it is set.
	/// </summary>
	public class WWW
	{
		Task<byte[]> download;

		public WWW(string url)
		{
			download = Get(url);
		}

		public bool isDone { get { return download.IsCompleted; } }
		public int bytesDownloaded { get { return download.Status == TaskStatus.RanToCompletion ? download.Result.Length : 0; } }

		static async Task<byte[]> Get(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
			if (handler.UseProxy)
			{
				handler.Proxy = new WebProxy(proxy);
			}
			using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
			{
				using (HttpResponseMessage response = await client.GetAsync(url))
				{
					return await response.Content.ReadAsByteArrayAsync();
				}
			}
		}
	}

	public enum KeyCode { Tab = 9 }

	public static class Input
	{
		/// <summary>
		/// The keys the host presses for the next frame.
		/// </summary>
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
