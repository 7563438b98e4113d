// Stand-in for the engine's object model (not the engine): objects, components and behaviours, run by Engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		public virtual string name { get { return ownName; } set { ownName = value; } }

		public static Object Instantiate(Object original)
		{
			Transform t = source(original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		// Copies the object and each component's field values, puts the copy in the scene and wakes it.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = source(original);
			GameObject copy = new GameObject(src.name + "(Clone)");
			foreach (Component c in src.components)
			{
				Component made = c is Transform ? copy.transform : copy.addComponent(c.GetType());
				copyFields(c, made);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in copy.components.ToArray())
				Engine.send(c as MonoBehaviour, "Awake");
			if (original is GameObject)
				return copy;
			return copy.components[src.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object obj) { Engine.destroyLater(obj); }

		public static void DontDestroyOnLoad(Object target) { source(target).kept = true; }

		static GameObject source(Object o)
		{
			return o as GameObject ?? ((Component)o).gameObject;
		}

		static readonly Dictionary<Type, List<FieldInfo>> copied = new Dictionary<Type, List<FieldInfo>>();

		// Every field from the component's own type down to Component, but for MonoBehaviour's bookkeeping.
		static void copyFields(Component from, Component to)
		{
			List<FieldInfo> fields;
			if (!copied.TryGetValue(from.GetType(), out fields))
			{
				fields = new List<FieldInfo>();
				for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
					if (t != typeof(MonoBehaviour))
						fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				copied[from.GetType()] = fields;
			}
			foreach (FieldInfo f in fields)
			{
				object v = f.GetValue(from);
				// The engine's own arrays (line points, particles) belong to each copy; the game's references stay.
				if (v is Array && f.DeclaringType.Assembly == typeof(Object).Assembly)
					v = ((Array)v).Clone();
				f.SetValue(to, v);
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		public Transform transform { get; private set; }

		// Joins the loaded scene; Engine.prefab takes it out again for a template.
		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)addComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		// Host call: adds a component as a scene file would; its Awake runs when the scene is woken.
		public T AddComponent<T>() where T : Component
		{
			return (T)addComponent(typeof(T));
		}

		internal Component addComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				T found = c as T;
				if (found != null)
					return found;
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject o in Engine.objects)
				if (o.name == name)
					return o;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : class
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
	}

	public sealed class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public void Rotate(Vector3 eulerAngles)
		{
			rotation = Quaternion.multiply(rotation, Quaternion.euler(eulerAngles));
		}
	}
}
