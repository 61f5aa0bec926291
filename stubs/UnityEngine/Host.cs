// Stand-in for the Unity engine: the player loop. The host (the start program or a test) calls it to
// load scenes, feed input and run frames; the scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int readyFrame;
		internal float readyTime;
		internal bool done;
	}

	public static class Host
	{
		/// <summary>
		/// Every frame adds exactly this much game time, scaled by Time.timeScale; Unity measures
		/// the real time between frames instead, so its deltaTime varies from frame to frame.
		/// </summary>
		public static float Step = 1f / 60f;
		/// Unity's physics step: FixedUpdate runs once for each step of game time, with that step as deltaTime.
		public static float PhysicsStep = 0.02f;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static readonly List<string> Gui = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static GameObject PrefabRoot { get; private set; }

		internal static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> toDestroy = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Queue<Action> inputs = new Queue<Action>();
		static bool loading;
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// A fresh play: no object, scene or input left, time at zero, and fresh static fields in the game.
		public static void Reset(string persistentDataPath, int seed = 0)
		{
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			scenes.Clear();
			inputs.Clear();
			Log.Clear();
			OpenedURLs.Clear();
			Gui.Clear();
			Exceptions.Clear();
			loading = false;
			Time.Reset();
			Input.Clear();
			Random.generator = new System.Random(seed);
			SetScreen(480, 800);
			GUI.color = Color.white;
			Application.persistentDataPath = persistentDataPath;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Directory.CreateDirectory(persistentDataPath);
			ResetStatics();
			PrefabRoot = new GameObject("Prefabs");
			PrefabRoot.SetActive(false);
		}

		static void ResetStatics()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly == typeof(Host).Assembly || !assembly.GetReferencedAssemblies().Any(a => a.Name == "UnityEngine"))
					continue;
				System.Type[] types = assembly.GetTypes();
				if (!types.Any(t => t.IsSubclassOf(typeof(MonoBehaviour))))
					continue;
				foreach (System.Type type in types.Where(t => !t.ContainsGenericParameters))
				{
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly)
							f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
					// Reflection runs a type initializer once only, so its code is called again directly.
					if (type.TypeInitializer != null && !type.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
						unsafe { ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
				}
			}
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		internal static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.Log("Level '" + name + "' couldn't be loaded");
				return;
			}
			int first = objects.Count;
			bool was = loading;
			loading = true;
			build();
			loading = was;
			Time.timeSinceLevelLoad = 0;
			foreach (GameObject go in objects.Skip(first).ToArray())
				Refresh(go, false);
		}

		// ---------- input, as the host gives it; each call is one frame's input

		public static void MouseDown(Vector2 p) { inputs.Enqueue(() => Input.SetMouse(p, true, false)); }
		public static void MouseUp(Vector2 p) { inputs.Enqueue(() => Input.SetMouse(p, false, true)); }
		public static void Click(Vector2 p) { MouseDown(p); MouseUp(p); }
		public static void Touch(Vector2 p) { inputs.Enqueue(() => Input.touchList.Add(new Touch { position = p, phase = TouchPhase.Began })); }
		public static void Key(KeyCode key) { inputs.Enqueue(() => Input.keys.Add(key)); }
		public static void Type(string text) { inputs.Enqueue(() => Input.inputString = text); }

		public static Vector2 ScreenPointOf(GameObject go)
		{
			BoxCollider2D box = go.GetComponent<BoxCollider2D>();
			Vector3 world = box ? go.transform.TransformPoint(box.center) : go.transform.position;
			return Camera.main.WorldToScreenPoint(world);
		}

		public static GameObject Find(string name)
		{
			GameObject found = null;
			foreach (GameObject go in objects)
				if (go.name == name)
				{
					if (go.activeInHierarchy)
						return go;
					found = found ?? go;
				}
			return found;
		}

		/// The app goes to the background (true) or comes back (false): OnApplicationPause to every
		/// live script, with the flag where its method takes one.
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && Message(b.GetType(), "OnApplicationPause", typeof(bool)) != null)
					Send(b, "OnApplicationPause", paused);
				else if (b.live)
					Send(b, "OnApplicationPause");
		}

		// ---------- the loop

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void Wait(float seconds)
		{
			Frames((int)Math.Ceiling(seconds / Step - 1e-4));
		}

		public static void Frame()
		{
			Time.Advance(Step);
			Input.Clear();
			if (inputs.Count > 0)
				inputs.Dequeue()();
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.live && !b.started && !b.destroyed)
					{
						b.started = any = true;
						Send(b, "Start");
					}
			}
			float frameDelta = Time.deltaTime;
			for (; Time.fixedTime + PhysicsStep <= Time.time + 1e-5f; Time.fixedTime += PhysicsStep)
			{
				Time.deltaTime = PhysicsStep * Time.timeScale;
				Pass("FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			Pass("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c))
					Resume(c);
			Pass("LateUpdate");
			Gui.Clear();
			// Unity sends OnGUI several times a frame: a layout pass, a repaint and one more for
			// each input event. This single pass stands for all of them, so every GUI call sees
			// the frame's mouse state exactly once.
			Pass("OnGUI");
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Pass(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started && !b.destroyed)
					Send(b, message);
		}

		static object Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Message(b.GetType(), message, args.Length == 0 ? System.Type.EmptyTypes : Array.ConvertAll(args, a => a.GetType()));
			if (m == null)
				return null;
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator)
					StartCoroutine(b, (IEnumerator)result);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return null;
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static MethodInfo Message(System.Type type, string name, params System.Type[] parameters)
		{
			// Unity's messages of one name differ by their count of parameters.
			string key = type.FullName + "." + name + parameters.Length;
			MethodInfo m;
			if (messages.TryGetValue(key, out m))
				return m;
			for (System.Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
			return messages[key] = m;
		}

		// ---------- lifetime

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
				return;
			behaviours.Add(b);
			if (!loading)
				Refresh(b);
		}

		/// Sends Awake, OnEnable and OnDisable to what the last change woke, enabled or disabled.
		internal static void Refresh(GameObject root, bool children = true)
		{
			if (loading)
				return;
			foreach (Component c in root.components.ToArray())
				if (c is MonoBehaviour)
					Refresh((MonoBehaviour)c);
			if (children)
				foreach (Transform child in root.transform.children.ToArray())
					Refresh(child.gameObject);
		}

		internal static void Refresh(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (loading || b == null || b.destroyed)
				return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			bool live = active && b.enabledField && !b.destroyed;
			if (live && !b.live)
			{
				b.live = true;
				Send(b, "OnEnable");
			}
			else if (!live && b.live)
			{
				b.live = false;
				Send(b, "OnDisable");
			}
			if (!b.gameObject.activeInHierarchy)
				foreach (Coroutine c in coroutines)
					if (c.owner == b)
						c.done = true;
		}

		internal static void QueueDestroy(Object o)
		{
			if (o)
				toDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (!o)
				return;
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (go != null)
			{
				foreach (Component c in go.components.ToArray())
					Unload(c);
				foreach (Component c in go.components)
					c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
				// Children that the callbacks above took out of the hierarchy live on.
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				if ((object)go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
			}
			else if (component != null)
			{
				Unload(component);
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			else
				o.destroyed = true;
		}

		static void Unload(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
				return;
			if (b.live)
			{
				b.live = false;
				Send(b, "OnDisable");
			}
			if (b.awoken)
				Send(b, "OnDestroy");
			behaviours.Remove(b);
		}

		// ---------- Instantiate, as Unity's serialization copies

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = loading;
			loading = true;
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			loading = was;
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			Refresh(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeField = source.activeField;
			if (parent != null)
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = source.transform.localPosition;
				copy.transform.localRotation = source.transform.localRotation;
				copy.transform.localScale = source.transform.localScale;
			}
			else
				copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
			{
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
				if (made is MonoBehaviour)
					behaviours.Add((MonoBehaviour)made);
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (System.Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					object value;
					if (Copy(f.GetValue(from), map, out value))
						f.SetValue(to, value);
				}
		}

		static bool Copy(object value, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
				return true;
			if (value is Object)
			{
				Object mapped;
				if (map.TryGetValue((Object)value, out mapped))
					copy = mapped;
				return true;
			}
			System.Type type = value.GetType();
			if (type.IsArray)
			{
				Array source = (Array)value, array = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object item;
					Copy(source.GetValue(i), map, out item);
					array.SetValue(item, i);
				}
				copy = array;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object element in (IList)value)
				{
					object item;
					Copy(element, map, out item);
					list.Add(item);
				}
				copy = list;
				return true;
			}
			// A struct comes boxed afresh from GetValue, so its fields are set on that copy.
			if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
			{
				copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return true;
			}
			return false;
		}

		// ---------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return false;
			}
			if (c.wait is Coroutine)
				return ((Coroutine)c.wait).done;
			if (c.wait is WWW)
				return ((WWW)c.wait).isDone;
			return Time.frameCount >= c.readyFrame && Time.time >= c.readyTime;
		}

		static void Resume(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			object wait = c.routine.Current;
			c.wait = wait is IEnumerator ? StartCoroutine(c.owner, (IEnumerator)wait) : wait;
			c.readyFrame = Time.frameCount + 1;
			c.readyTime = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0;
		}
	}
}
