// Stand-in for the Unity engine (not rebuilt): only what src/ and the start call. It runs the
// scripts as the engine does, at a fixed 60 frames a second of simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The simulated clock and frame loop: Start before a script's first Update, Update on active
	/// objects, and the timers behind Invoke, coroutines and tweens.
	/// </summary>
	public static class Engine
	{
		static int frame;
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<KeyValuePair<double, Action>> timers = new List<KeyValuePair<double, Action>>();

		public static double Now { get { return frame / 60.0; } }

		/// <summary>Empties the scene and the clock, as a new scene does.</summary>
		public static void Reset()
		{
			frame = 0;
			behaviours.Clear();
			timers.Clear();
		}

		internal static void Add(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
		}

		/// <summary>Calls Action once delay seconds have passed, on a later frame.</summary>
		public static void Schedule(double delay, Action action)
		{
			timers.Add(new KeyValuePair<double, Action>(Now + delay, action));
		}

		/// <summary>Runs the frames of the given number of simulated seconds.</summary>
		public static void Run(float seconds)
		{
			for (int end = frame + (int)Math.Round(seconds * 60); frame < end; )
			{
				frame++;
				foreach (MonoBehaviour b in Running())
				{
					if (!b.started)
					{
						b.started = true;
						object result = b.Call("Start");
						if (result is IEnumerator)
						{
							Resume((IEnumerator)result);
						}
					}
				}
				foreach (MonoBehaviour b in Running())
				{
					b.Call("Update");
				}
				Predicate<KeyValuePair<double, Action>> isDue = t => t.Key <= Now + 1e-6;
				List<KeyValuePair<double, Action>> due = timers.FindAll(isDue);
				timers.RemoveAll(isDue);
				foreach (KeyValuePair<double, Action> t in due)
				{
					t.Value();
				}
			}
		}

		/// <summary>The scripts of active objects that are enabled, as they are now.</summary>
		static List<MonoBehaviour> Running()
		{
			return behaviours.Where(b => b.enabled && b.gameObject.activeSelf).ToList();
		}

		static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				Schedule(wait == null ? 0 : wait.seconds, () => Resume(routine));
			}
		}
	}

	public class GameObject
	{
		public string name;
		public Transform transform;
		bool active = true;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			// Every object here is a UI object, so its transform is a RectTransform.
			transform = AddComponent<RectTransform>();
		}

		public bool activeSelf { get { return active; } }

		/// <summary>Showing a hidden object calls OnEnable on its scripts.</summary>
		public void SetActive(bool value)
		{
			bool enabling = value && !active;
			active = value;
			if (enabling)
			{
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				{
					b.Call("OnEnable");
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.Add(component as MonoBehaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the named method, private ones included, if the script has it.</summary>
		internal object Call(string method)
		{
			MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return info == null ? null : info.Invoke(this, null);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(time, () => Call(methodName));
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent)
		{
			parent.children.Add(this);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float a;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>Saved values in a plain text file, one key=value a line.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";

		static Dictionary<string, int> Load()
		{
			Dictionary<string, int> values = new Dictionary<string, int>();
			foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
			{
				string[] pair = line.Split('=');
				if (pair.Length == 2)
				{
					values[pair[0].Trim()] = int.Parse(pair[1]);
				}
			}
			return values;
		}

		public static bool HasKey(string key)
		{
			return Load().ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			return Load().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> values = Load();
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Console.WriteLine("Load scene: " + name);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}
	}
}
