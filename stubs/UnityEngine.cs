// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): the members the scripts call, kept in memory,
// and Engine, the host-facing frame loop that runs their lifecycle as Unity does. Unity is not rebuilt here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public class Object
	{
		public string name;
		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.ActiveComponents().OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal HashSet<string> done = new HashSet<string>();
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}
		public static void print(object message)
		{
			Console.WriteLine(message);
		}
		// Unity calls lifecycle and message methods by name, private ones too.
		internal void Call(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly List<Component> components = new List<Component>();
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.activeSelf && o.name == name);
		}
		/// <summary>
		/// Unity runs Awake and OnEnable of newly activated scripts during this call; in this stub
		/// they wait for the next Engine.Frame.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new()
		{
			// Unity runs Awake as soon as a component is added to an active object; this stub
			// leaves Awake and Start to the next frame.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Searches only this object's own components; Unity also searches the object's children.
		/// </summary>
		public T GetComponentInChildren<T>() { return GetComponent<T>(); }
		public void SendMessage(string methodName, object value)
		{
			// A method no script has is silently skipped here, whereas Unity's SendMessage by
			// default logs an error when nothing receives it.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(methodName, value);
		}
	}

	public class Collider : Component { }
	public class Rigidbody : Component { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class Resources
	{
		// The game's art is not here: a blank Sprite named after its path.
		public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get { return Array.IndexOf(Engine.scenes, loadedLevelName); } }
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.scenes[index]); }
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.quit = true;
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static KeyCode key;
		public static bool GetKeyDown(KeyCode code) { return code == key; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	// The host's side of the engine: the scene list, the scene builder and one call a frame.
	public static class Engine
	{
		public static string[] scenes = new string[0];
		public static Action<string> build;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static float time;
		internal static string pending;
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

		public static IEnumerable<Component> ActiveComponents()
		{
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components);
		}
		static List<MonoBehaviour> Behaviours()
		{
			return ActiveComponents().OfType<MonoBehaviour>().ToList();
		}
		// Runs one frame with the key pressed in it; a level loaded meanwhile replaces the scene at its end.
		// Returns whether behaviours wait for their Start, as after a load or an object activated late in the frame.
		public static bool Frame(float seconds, KeyCode key = KeyCode.None)
		{
			Input.key = key;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours()) if (b.done.Add("Awake")) b.Call("Awake");
			foreach (MonoBehaviour b in Behaviours()) if (b.done.Contains("Awake") && b.done.Add("Start")) b.Call("Start");
			foreach (MonoBehaviour b in Behaviours()) if (b.done.Contains("Start")) b.Call("Update");
			foreach (var due in invokes.FindAll(i => i.due <= time))
			{
				invokes.Remove(due);
				due.target.Call(due.method);
			}
			Input.key = KeyCode.None;
			if (pending != null)
			{
				objects.Clear();
				invokes.Clear();
				Application.loadedLevelName = pending;
				pending = null;
				build(Application.loadedLevelName);
			}
			return Behaviours().Exists(b => !b.done.Contains("Start"));
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
