/*
 * Stand-in for the Unity engine, which no package registry serves: only the members that the game's
 * scripts call, doing their work in plain C#. Engine is the frame loop that the host program and the
 * tests drive: scene loads, Awake/OnEnable/Start/FixedUpdate/OnDestroy, coroutines, tweens, destroys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Engine.Frame builds any pending scene and sends Awake and OnEnable to new active behaviours,
	/// repeating until none are left, then sends Start. It then advances time by a fixed 0.02
	/// seconds, sends FixedUpdate once, moves tweens, resumes coroutines and runs due destroys. It
	/// never sends Update, unlike Unity, which calls Update every frame.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// The object is cast to GameObject, so passing a component throws here, whereas Unity
		/// destroys just that component. The object goes at the first frame whose time is at or
		/// past Time.time + t.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add(((GameObject)obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// This only sets the flag and sends no OnEnable or OnDisable, which Unity does send.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.objects.Find(go => go.activeInHierarchy && go.Matches(path, path.Length - 1));
		}

		bool Matches(string[] path, int i)
		{
			return name == path[i] && (i == 0 || (transform.parent != null && transform.parent.gameObject.Matches(path, i - 1)));
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null && child.gameObject.activeInHierarchy)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;
		public Vector3 localPosition;
		/// <summary>
		/// A plain field that keeps any value set, such as -90, whereas Unity reports these angles
		/// in the range 0 to 360.
		/// </summary>
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }

		// Calls a message such as Start by name, as the engine does, whether it is private or not.
		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
				StartCoroutine(routine);
		}
	}

	public static class Engine
	{
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(GameObject go, float at)> destroys = new List<(GameObject, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

		static MonoBehaviour[] Behaviours()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		public static void Frame()
		{
			SceneManager.LoadPending();
			MonoBehaviour[] fresh;
			while ((fresh = Behaviours().Where(b => !b.awoken).ToArray()).Length > 0)
				foreach (MonoBehaviour behaviour in fresh)
				{
					behaviour.awoken = true;
					behaviour.Send("Awake");
					behaviour.Send("OnEnable");
				}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			Time.Advance(step);
			foreach (MonoBehaviour behaviour in Behaviours())
				behaviour.Send("FixedUpdate");
			LeanTween.Update();
			foreach (var coroutine in coroutines.ToArray())
			{
				if (coroutine.owner && coroutine.routine.Current is YieldInstruction wait && wait.keepWaiting)
					continue;
				if (!coroutine.owner || !coroutine.routine.MoveNext())
					coroutines.Remove(coroutine);
			}
			foreach (var due in destroys.Where(d => d.at <= Time.time).ToArray())
			{
				destroys.Remove(due);
				DestroyNow(due.go);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Ceiling(seconds / step - 0.001f); i++)
				Frame();
		}

		// Clears every object, coroutine and tween, for a new start in the same process.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			destroys.Clear();
			coroutines.Clear();
			LeanTween.tweens.Clear();
			Time.timeScale = 1f;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine));
		}

		internal static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>())
				if (behaviour.awoken)
					behaviour.Send("OnDestroy");
			foreach (Component component in go.components)
				component.destroyed = true;
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}
	}

	public class YieldInstruction
	{
		internal virtual bool keepWaiting { get { return false; } }
	}

	public class WaitForSeconds : YieldInstruction
	{
		readonly float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
		internal override bool keepWaiting { get { return Time.time < until; } }
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
		internal override bool keepWaiting { get { return Time.unscaledTime < until; } }
	}

	public class WaitWhile : YieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		internal override bool keepWaiting { get { return predicate(); } }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
			unscaledTime += step;
		}
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
	}

	public record struct Color32(byte r, byte g, byte b, byte a);

	public record struct Color(float r, float g, float b, float a)
	{
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		public static bool Approximately(float a, float b) { return Math.Abs(a - b) <= 1e-6f * Math.Max(1f, Math.Max(Math.Abs(a), Math.Abs(b))); }
		public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int minInclusive, int maxExclusive) { return random.Next(minInclusive, maxExclusive); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	// Kept in a text file, a line a key, written at each change; PLAYERPREFS_FILE or FilePath moves it.
	public static class PlayerPrefs
	{
		static string filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> prefs;

		public static string FilePath { get { return filePath; } set { filePath = value; prefs = null; } }

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(filePath) ? File.ReadAllLines(filePath).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}

		// Each value is kept with its kind (i:, f: or s:), so a key read as another kind gives the default.
		static bool Get(string key, string kind, out string value)
		{
			bool found = Prefs.TryGetValue(key, out value) && value.StartsWith(kind);
			value = found ? value.Substring(kind.Length) : null;
			return found;
		}

		static void Set(string key, string kind, string value)
		{
			Prefs[key] = kind + value;
			// Every set rewrites the whole file at once, whereas Unity keeps changes in memory
			// until Save or quit.
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, "i:", out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, "f:", out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s:", out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, "i:", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f:", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:", value); }

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save() { File.WriteAllLines(filePath, Prefs.Select(p => p.Key + "\t" + p.Value)); }
	}

	public static class Application
	{
		public static string dataPath { get { return Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory); } }
		public static string loadedLevelName { get; internal set; } = "";
		public static event Action quitting;
		/// <summary>
		/// This only raises quitting, and the process goes on; in Unity, Quit ends the player.
		/// </summary>
		public static void Quit() { quitting?.Invoke(); }
	}

	// Loads the data files that the build copies to Resources beside the program, named without extension.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			// Only a TextAsset can come back: any other T gives null here, whereas Unity also
			// loads sprites, clips and other assets.
			return file == null ? null : new TextAsset(File.ReadAllText(file)) as T;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	// Plays nothing aloud: it keeps the state that a playing, paused or stopped source reports.
	public class AudioSource : Component
	{
		bool paused;
		float level = 1f;
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float spatialBlend, time;
		public bool isPlaying { get; private set; }
		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

		public void Play()
		{
			isPlaying = true;
			paused = false;
		}

		public void Pause()
		{
			paused |= isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			if (paused)
				Play();
		}

		public void Stop()
		{
			isPlaying = paused = false;
			time = 0f;
		}

		// A one-shot leaves the source's own state as it is.
		public void PlayOneShot(AudioClip clip) {}
	}

	public class SerializeField : Attribute {}

	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Scene files are the editor's: the start program registers how each scene is built.
		public static Action<string> builder;
		static string pending;

		public static void LoadScene(string sceneName) { pending = sceneName; }
		public static void LoadSceneAsync(string sceneName) { pending = sceneName; }

		// On the frame after a load is asked for, every object not kept with DontDestroyOnLoad goes.
		internal static void LoadPending()
		{
			if (pending == null)
				return;
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.kept && go.transform.parent == null)
					Engine.DestroyNow(go);
			Application.loadedLevelName = pending;
			pending = null;
			builder(Application.loadedLevelName);
		}
	}
}
