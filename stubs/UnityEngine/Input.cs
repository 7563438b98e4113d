// Stand-in for the engine's input (not the engine): the host sets axes, buttons, keys and fingers.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only Escape and M exist here, unlike Unity's full key list, so the key command rejects any
	/// other key name.
	/// </summary>
	public enum KeyCode { Escape, M }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		class Finger
		{
			public int id;
			public Vector2 position, last;
			public bool fresh = true, lifted;
		}

		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<Finger> fingers = new List<Finger>();
		static Touch[] current = new Touch[0];

		public static float GetAxis(string name)
		{
			float v;
			// An axis never set reads 0 here, where Unity throws for an axis not set up in its
			// input settings.
			return axes.TryGetValue(name, out v) ? v : 0;
		}

		public static bool GetButton(string name) { return buttons.Contains(name); }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		// Host calls: held until changed, or (keys) down for the next frame only.
		public static void setAxis(string name, float value) { axes[name] = value; }
		public static void setButton(string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
		public static void pressKey(KeyCode key) { keysNext.Add(key); }

		// Puts finger id down at a screen position, or moves it there.
		public static void putFinger(int id, Vector2 position)
		{
			Finger f = fingers.Find(x => x.id == id && !x.lifted);
			if (f == null)
				fingers.Add(f = new Finger { id = id, last = position });
			f.position = position;
		}

		public static void liftFinger(int id)
		{
			Finger f = fingers.Find(x => x.id == id && !x.lifted);
			if (f != null)
				f.lifted = true;
		}

		internal static void clear()
		{
			axes.Clear(); buttons.Clear(); keysNext.Clear(); keysDown.Clear(); fingers.Clear();
			current = new Touch[0];
		}

		// Began the first frame, then Moved or Stationary, Ended the frame after the lift.
		internal static void beginFrame()
		{
			keysDown.Clear();
			keysDown.UnionWith(keysNext);
			keysNext.Clear();
			List<Touch> now = new List<Touch>();
			List<Finger> gone = new List<Finger>();
			foreach (Finger f in fingers)
			{
				Touch t = new Touch { fingerId = f.id, position = f.position, deltaPosition = f.position - f.last, deltaTime = Time.deltaTime, tapCount = 1 };
				if (f.fresh)
					t.phase = TouchPhase.Began;
				else if (f.lifted)
					t.phase = TouchPhase.Ended;
				else
					t.phase = t.deltaPosition == new Vector2(0, 0) ? TouchPhase.Stationary : TouchPhase.Moved;
				if (f.lifted && !f.fresh)
					gone.Add(f);
				f.fresh = false;
				f.last = f.position;
				now.Add(t);
			}
			fingers.RemoveAll(gone.Contains);
			current = now.ToArray();
		}
	}
}
