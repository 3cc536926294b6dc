// Stand-in for the Unity engine: the player's side. Scenes registered by the host, the frame
// loop (Awake, Start, FixedUpdate, Update, coroutines, end-of-frame destroys), Instantiate's copy,
// and the lines the engine prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<Type, Action<MonoBehaviour>[]> messages = new Dictionary<Type, Action<MonoBehaviour>[]>();
		static readonly List<GameObject> toDestroy = new List<GameObject>();
		static string pendingScene;
		static AsyncOperation pendingOperation;

		/** Every line the engine printed since the last Reset. */
		public static readonly List<string> Log = new List<string>();
		public static TextWriter Output = Console.Out;
		public static bool QuitRequested { get; internal set; }

		/** The active objects of the running scene, in creation order. */
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy).ToList(); } }

		internal static void Print(string line)
		{
			Log.Add(line);
			if (Output != null)
				Output.WriteLine(line);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/** Loads a scene at once, as the player does with the first scene. */
		public static void LoadScene(string name)
		{
			clearScene();
			string sceneName = scenes.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			Application.loadedLevelName = sceneName;
			scenes[sceneName]();
			Print("Scene loaded: " + sceneName);
		}

		static void clearScene()
		{
			foreach (GameObject o in objects)
				o.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
		}

		internal static AsyncOperation RequestLoad(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Print("Scene '" + name + "' couldn't be loaded");
				return null;
			}
			pendingScene = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		/** Takes an object out of the scene: it becomes an asset (a prefab) that only Instantiate copies. */
		public static GameObject MakeAsset(GameObject root)
		{
			foreach (Transform t in hierarchy(root.transform))
				objects.Remove(t.gameObject);
			return root;
		}

		/** Forgets every object, scene, line, setting and input: a fresh start of the player. */
		public static void Reset()
		{
			clearScene();
			scenes.Clear();
			Log.Clear();
			pendingScene = null;
			QuitRequested = false;
			Time.frameCount = 0;
			Random.generator = new System.Random(0);
			Input.Clear();
			PlayerPrefs.DeleteAll();
			Application.loadedLevelName = "";
		}

		public static void RunSeconds(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Frame();
		}

		public static void Frame()
		{
			if (pendingScene != null)
			{
				string scene = pendingScene;
				AsyncOperation operation = pendingOperation;
				pendingScene = null;
				LoadScene(scene);
				operation.progress = 1;
				operation.isDone = true;
			}
			Time.frameCount++;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours)
			{
				// Awake is put off to the first Frame after an object is created; Unity calls
				// Awake as soon as an active object is loaded or instantiated.
				if (!b.awoken && canRun(b))
				{
					b.awoken = true;
					call(b, 0);
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.started && canRun(b))
				{
					b.started = true;
					call(b, 1);
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				// FixedUpdate is called exactly once each frame here; Unity calls it on its fixed
				// time step, zero or more times a frame.
				if (b.started && canRun(b))
					call(b, 2);
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.started && canRun(b))
					call(b, 3);
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.ready)
				{
					try
					{
						c.step();
					}
					catch (Exception e)
					{
						c.stop();
						Print("Exception in a coroutine of " + c.owner.GetType().Name + " on " + c.owner.name + ": " + e);
					}
				}
			}
			Input.EndFrame();
			foreach (GameObject o in toDestroy.ToList())
			{
				foreach (Transform t in hierarchy(o.transform))
				{
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
					coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, t.gameObject));
				}
				if (o.transform.parent != null)
					o.transform.parent = null;
			}
			toDestroy.Clear();
		}

		static bool canRun(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed; }

		static void call(MonoBehaviour b, int message)
		{
			Action<MonoBehaviour> action = messagesOf(b.GetType())[message];
			if (action != null)
				action(b);
		}

		static Action<MonoBehaviour>[] messagesOf(Type type)
		{
			Action<MonoBehaviour>[] found;
			if (!messages.TryGetValue(type, out found))
			{
				// Only these four messages are looked up. OnEnable, OnDisable, OnDestroy,
				// LateUpdate and the other messages Unity sends are never called here.
				found = new[] { "Awake", "Start", "FixedUpdate", "Update" }.Select(name => find(type, name)).ToArray();
				messages[type] = found;
			}
			return found;
		}

		static Action<MonoBehaviour> find(Type type, string name)
		{
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
					return b => invoke(method, b);
			}
			return null;
		}

		/** As in Unity, an exception in a script is printed and the frame goes on. */
		static void invoke(MethodInfo method, MonoBehaviour b)
		{
			try
			{
				method.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Print("Exception in " + b.GetType().Name + "." + method.Name + " on " + b.name + ": " + e.InnerException);
			}
		}

		static IEnumerable<Transform> hierarchy(Transform root)
		{
			yield return root;
			foreach (Transform child in root.children.ToList())
				foreach (Transform t in hierarchy(child))
					yield return t;
		}

		internal static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			// Only GameObjects are queued, so destroying a component has no effect here; Unity
			// removes the component at the end of the frame.
			if (gameObject != null && !toDestroy.Contains(gameObject))
				toDestroy.Add(gameObject);
		}

		/** Instantiate's copy: the object with its children and components, references inside the copy pointing at the copies. */
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			List<Component> originals = new List<Component>();
			GameObject root = cloneObject(original, null, copies, originals);
			root.name = original.name + "(Clone)";
			foreach (Component source in originals)
			{
				Component copy = (Component)copies[source];
				bool script = source is MonoBehaviour;
				for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				{
					bool engineType = t.Assembly == typeof(Engine).Assembly;
					if (script && engineType && t != typeof(Behaviour))
						continue;
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.IsInitOnly || (script && !engineType && !field.IsPublic))
							continue;
						object value = field.GetValue(source);
						Object reference = value as Object;
						if (reference != null && copies.ContainsKey(reference))
							value = copies[reference];
						field.SetValue(copy, value);
					}
				}
				Renderer renderer = copy as Renderer;
				if (renderer != null && renderer.material != null)
					renderer.material = new Material(renderer.material);
			}
			return root;
		}

		static GameObject cloneObject(GameObject original, Transform parent, Dictionary<Object, Object> copies, List<Component> originals)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.active = original.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components.Skip(1))
			{
				copies[component] = copy.AddComponent(component.GetType());
				originals.Add(component);
			}
			foreach (Transform child in original.transform.children.ToList())
				cloneObject(child.gameObject, copy.transform, copies, originals);
			return copy;
		}
	}
}
