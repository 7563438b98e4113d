// Stand-in for the engine's player loop (not the engine): scenes, frames, GUI, application and log, driven by a host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Live scene objects in creation order; kept ones stay ahead of a newly loaded scene's.
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, KeyValuePair<string, Action>> scenes = new Dictionary<string, KeyValuePair<string, Action>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		internal static string pendingLoad;

		// Every Debug.Log message and error, in order.
		public static readonly List<string> log = new List<string>();

		public static IList<GameObject> scene { get { return objects.AsReadOnly(); } }

		// Forgets scenes, objects, input and the application's state, as a new start of the program.
		public static void reset()
		{
			objects.Clear(); toDestroy.Clear(); scenes.Clear(); log.Clear();
			pendingLoad = null;
			Application.quitting = false;
			Application.loadedLevelName = "";
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Input.clear();
			GUI.clear();
		}

		public static void registerScene(string name, Action build)
		{
			scenes[name] = new KeyValuePair<string, Action>(name, build);
		}

		// A template for Instantiate: never found, updated or destroyed by a load.
		public static GameObject prefab(string name)
		{
			GameObject go = new GameObject(name);
			objects.Remove(go);
			return go;
		}

		public static void frame()
		{
			Input.beginFrame();
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						all.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in all)
			{
				if (b.enabled && !b.started)
				{
					b.started = true;
					send(b, "Start");
				}
			}
			foreach (string step in new[] { "FixedUpdate", "Update", "LateUpdate", "OnGUI" })
			{
				if (step == "OnGUI")
					GUI.begin();
				foreach (MonoBehaviour b in all)
					if (b.enabled && b.started)
						send(b, step);
			}
			GUI.end();
			destroyPending();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				load(name);
			}
		}

		// Unloads the scene but for kept objects, builds the named one, wakes it, then carries out its destroys.
		public static void load(string name)
		{
			KeyValuePair<string, Action> found;
			if (!scenes.TryGetValue(name, out found))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects)
				go.destroyed = !go.kept;
			objects.RemoveAll(go => go.destroyed);
			int first = objects.Count;
			Application.loadedLevelName = found.Key;
			found.Value();
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				foreach (Component c in go.components.ToArray())
					send(c as MonoBehaviour, "Awake");
			destroyPending();
		}

		// Host call: calls the method on each of the object's scripts that has it; true when any had.
		public static bool send(GameObject target, string method)
		{
			bool any = false;
			foreach (Component c in target.components.ToArray())
				any |= send(c as MonoBehaviour, method);
			return any;
		}

		// Calls a script's method of that name, public or private, if it has one; true when it had.
		public static bool send(MonoBehaviour target, string method)
		{
			if (target == null)
				return false;
			Type type = target.GetType();
			string key = type.FullName + "." + method;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			if (m == null)
				return false;
			try
			{
				m.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				// As in the engine, a script's exception is logged and the frame goes on.
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + method + ")");
			}
			return true;
		}

		internal static void destroyLater(Object obj)
		{
			toDestroy.Add(obj);
		}

		static void destroyPending()
		{
			foreach (Object o in toDestroy.ToArray())
			{
				GameObject go = o as GameObject;
				if (go != null)
				{
					go.destroyed = true;
					objects.Remove(go);
				}
				else
					((Component)o).gameObject.components.Remove((Component)o);
			}
			toDestroy.Clear();
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bkround");
		// Host reads: Quit was called.
		public static bool quitting;

		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		public static void Quit() { quitting = true; }
	}

	public static class Screen
	{
		public static int width = 480, height = 800;
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.log.Add(message + "");
			Console.WriteLine(message);
		}

		internal static void LogError(string message)
		{
			Engine.log.Add(message);
			Console.WriteLine("Error: " + message);
		}
	}

	public class GUIStyle
	{
		public int fontSize;
		public Font font;
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		// Host reads: what OnGUI drew in the last frame.
		public static readonly List<string> buttons = new List<string>();
		public static readonly List<string> labels = new List<string>();
		static string clickNext, clickNow;

		// A pending click of this caption makes it return true once.
		public static bool Button(Rect position, string text)
		{
			buttons.Add(text);
			if (clickNow != text)
				return false;
			clickNow = null;
			return true;
		}

		public static void Label(Rect position, string text) { labels.Add(text); }

		// Host call: clicks the button with that caption in the next frame's OnGUI.
		public static void click(string caption) { clickNext = caption; }

		internal static void begin()
		{
			buttons.Clear();
			labels.Clear();
			clickNow = clickNext;
			clickNext = null;
		}

		internal static void end() { clickNow = null; }

		internal static void clear() { begin(); clickNow = null; }
	}
}
