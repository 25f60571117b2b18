// Stand-in for the Unity engine (UnityEngine): only the members the scripts and the example call.
// Nothing is drawn. The host drives it with Engine.Frame(): Awake runs once when an object becomes
// active, Start before its first Update, then Update and the coroutines of active behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Copies the object, its components field by field and its children; the copy is a root.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here, whereas Unity also accepts a component and
			// then returns the copied component.
			GameObject copy = GameObject.Copy((GameObject)original);
			copy.name = original.name + "(Clone)";
			copy.Wake();
			return copy;
		}

		/// <summary>
		/// Removal happens at once and only for GameObjects, whereas Unity defers destruction to
		/// the end of the frame and can destroy a single component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			((GameObject)obj).Remove();
		}
	}

	public class GameObject : Object
	{
		static List<GameObject> all = new List<GameObject>();
		bool activeSelf = true;
		bool destroyed;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			all.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool active { get { return activeSelf; } set { activeSelf = value; Wake(); } }

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.SetActiveRecursively(state);
			}
			active = state;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Wake();
			return component;
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on every component that has one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no component defines is ignored here, whereas Unity's default
			// RequireReceiver option logs an error.
			foreach (Component component in components.ToArray())
			{
				component.Call(methodName, value);
			}
		}

		/// <summary>
		/// The first active object of that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			return all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		internal void Wake()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					behaviour.Call("Awake");
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Wake();
			}
		}

		internal static GameObject Copy(GameObject original)
		{
			GameObject copy = new GameObject(original.name);
			copy.activeSelf = original.activeSelf;
			copy.transform.localPosition = original.transform.localPosition;
			foreach (Component component in original.components.Skip(1))
			{
				copy.Attach(component.Clone());
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject).transform.parent = copy.transform;
			}
			return copy;
		}

		internal void Remove()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Remove();
			}
			SendMessage("OnDestroy");
			destroyed = true;
			transform.parent = null;
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal object Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return null;
			}
			object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
			return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		List<(string name, IEnumerator routine)> coroutines = new List<(string, IEnumerator)>();

		/// <summary>
		/// Runs the coroutine's first step at once, as Unity does, then one step a frame.
		/// </summary>
		public void StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)Call(methodName);
			if (routine.MoveNext())
			{
				coroutines.Add((methodName, routine));
			}
		}

		public void StopCoroutine(string methodName)
		{
			coroutines.RemoveAll(c => c.name == methodName);
		}

		internal void StepCoroutines()
		{
			foreach (var coroutine in coroutines.ToArray())
			{
				// Every yielded value waits exactly one frame here, whereas Unity waits out yield
				// instructions such as WaitForSeconds.
				if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
				{
					coroutines.Remove(coroutine);
				}
			}
		}

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.awoken = copy.started = false;
			copy.coroutines = new List<(string, IEnumerator)>();
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition;
		public List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				gameObject.Wake();
			}
		}

		public Transform FindChild(string name)
		{
			// Only direct children match, by name; Unity's lookup also takes a path such as a/b.
			return children.Find(t => t.name == name);
		}
	}

	/// <summary>
	/// The engine's loop, which the host calls once a frame.
	/// </summary>
	public static class Engine
	{
		public static void Frame()
		{
			List<MonoBehaviour> behaviours = GameObject.Behaviours();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				if (Running(behaviour))
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && Running(behaviour))
				{
					behaviour.Call("Update");
					// Coroutines step only while the behaviour is enabled and its object is
					// active; in Unity, disabling a behaviour leaves them running and deactivating
					// its object stops them.
					behaviour.StepCoroutines();
				}
			}
		}

		static bool Running(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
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

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white = new Color(1, 1, 1, 1);
		public static Color grey = new Color(0.5f, 0.5f, 0.5f, 1);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed here, whereas Unity measures each frame.
		/// </summary>
		public static float deltaTime = 1 / 30f;
	}

	public static class Screen
	{
		public static int height = 640;
	}

	public class Texture : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Loads Resources/PATH beside the program: a .txt file as a TextAsset, a .png one as a Texture.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt"))
			{
				return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") };
			}
			return File.Exists(file + ".png") ? new Texture { name = Path.GetFileName(path) } : null;
		}
	}

	public static class Application
	{
		/// <summary>
		/// The level last asked for; the levels themselves are not part of this code.
		/// </summary>
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			// Only records and logs the name, whereas Unity loads that scene in place of the
			// current one.
			loadedLevelName = name;
			Debug.Log("LoadLevel " + name);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, a KEY=VALUE line each; written on every change.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FileName)
						? File.ReadAllLines(FileName).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0], l => l.Substring(l.IndexOf('=') + 1))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = GetString(key);
			return value == "" ? defaultValue : int.Parse(value);
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			// The file is rewritten on every change, whereas Unity writes to disk on Save or on
			// quit.
			File.WriteAllLines(FileName, Values.Select(v => v.Key + "=" + v.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(FileName);
		}
	}
}
