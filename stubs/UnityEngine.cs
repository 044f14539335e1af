// Stand-in for the Unity engine (namespace UnityEngine), not the engine itself: game objects with
// components, the frame loop (Awake, Start, Update), Invoke, coroutines, scene loading, input and
// PlayerPrefs, with simulated time and nothing drawn. Only the members that the scripts call are here;
// Engine, at the end, is the stand-in's own player loop, which the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Ray
	{
		public Vector3 origin;

		public Ray(Vector3 origin) { this.origin = origin; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public enum KeyCode { Escape, Mouse0 }

	public enum RuntimePlatform { Android }

	public class Object
	{
		public virtual string name { get; set; }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		// Takes effect at the end of the frame; null is allowed.
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.destroying.Add(obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Engine.Clone((GameObject)original, null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			// Only a GameObject can be copied here, since a component throws at the cast, and
			// rotation is ignored; Unity copies components too and applies rotation.
			Engine.Awake(clone);
			return clone;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept, destroyed;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (inScene) Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag. Unity calls OnEnable or OnDisable and wakes a never-active object at
		/// once; here Awake waits for the next frame.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Calls the method of that name, private ones too, on every script of this object.
		public void SendMessage(string methodName)
		{
			// A name that no script has is passed over silently here, while Unity's SendMessage
			// logs an error by default when nothing receives it.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b) Engine.Call(b, methodName);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.name == name) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// MemberwiseClone shares arrays and other reference fields between the original and the
		/// copy, unlike Unity's Instantiate, which gives the copy its own serialized arrays.
		/// </summary>
		internal virtual Component CloneFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public sealed class Transform : Component
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// A child follows its parent: its world position is the parent's plus its own.
		public Vector3 position
		{
			// Parent rotation and scale are ignored here, unlike Unity, where they shape the world
			// position.
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 world = position;
				Attach(value);
				position = world;
			}
		}

		internal void Attach(Transform value)
		{
			if (up != null) up.children.Remove(this); else Engine.roots.Remove(gameObject);
			up = value;
			if (up != null) up.children.Add(this); else Engine.roots.Add(gameObject);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		internal override Component CloneFor(GameObject owner)
		{
			return new Transform { gameObject = owner, localPosition = localPosition, localScale = localScale };
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public static void print(object message) { Console.WriteLine(message); }

		public void Invoke(string methodName, float time)
		{
			Engine.Later(this, time, () => Engine.Call(this, methodName));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.Step(this, routine);
			return new Coroutine();
		}

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
			b.awoken = b.started = false;
			return b;
		}
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		// The first active camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.ActiveObjects())
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>
		/// The ray just starts at the given point; Unity projects the screen point through the
		/// camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Texture : Object { }

	public class Material
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			textures.TryGetValue(propertyName, out texture);
			return texture;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component CloneFor(GameObject owner)
		{
			Renderer r = (Renderer)base.CloneFor(owner);
			r.material = new Material();
			r.material.SetTexture("_MainTex", material.GetTexture("_MainTex"));
			return r;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	// Plays nothing: it prints what it would play.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("Sound: " + clip.name + (loop ? " (looping)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Console.WriteLine("Sound: " + clip.name + " stopped");
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip sound) { Console.WriteLine("Sound: " + sound.name); }
	}

	public static class Physics
	{
		// The pointer test: the ray hits the object that the pointer is on, if its collider is on.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			GameObject target = Input.pointer;
			if (target == null || target.destroyed || !target.activeInHierarchy || !Engine.InScene(target)) return false;
			Collider collider = target.collider;
			if (collider == null || !collider.enabled) return false;
			hitInfo.collider = collider;
			return true;
		}
	}

	public static class Input
	{
		internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		internal static GameObject pointer;

		public static Vector3 mousePosition
		{
			// The pointer object's world position, not screen pixels as in Unity.
			get { return pointer == null ? new Vector3() : pointer.transform.position; }
		}

		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString().ToLower()); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString().ToLower()); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("mouse" + button); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		/// <summary>
		/// Always Android in this stub, whatever machine it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// The named scene is built at the end of the frame.
		public static void LoadLevel(string name) { Engine.loading = name; }

		public static void Quit()
		{
			Console.WriteLine("Application: quit");
			Engine.Quitting = true;
		}
	}

	public static class AndroidJNI
	{
		// No Java VM here: there is nothing to attach to.
		public static int AttachCurrentThread() { return 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 screen in this stub, unlike Unity, which reports the real display.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 seconds a frame, while Unity's varies with the real frame time.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	// The stand-in's player loop: scenes registered by the start, frames of simulated time, the input
	// that the start feeds, and the end of each frame (destroys, then a scene load).
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		static float now;
		internal static string loading;

		public static string Scene { get; private set; }
		public static bool Quitting { get; internal set; }

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		// A new run: no objects, no saved data, no time passed, then the named scene.
		public static void Start(string scene, int seed)
		{
			roots.Clear();
			timers.Clear();
			destroying.Clear();
			PlayerPrefs.DeleteAll();
			Input.down.Clear();
			Input.up.Clear();
			Input.pointer = null;
			now = 0;
			Quitting = false;
			Random.InitState(seed);
			Load(scene);
		}

		// Prefabs stay out of the scene: Find does not see them, Instantiate copies them.
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

		// The active objects of the loaded scene, parents before their children.
		public static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) Collect(root, list);
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			if (!go.active || go.destroyed) return;
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list);
		}

		internal static bool InScene(GameObject go)
		{
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			return roots.Contains(go);
		}

		public static void Key(string name)
		{
			Input.down.Add(name);
			Frame();
			Frame();
		}

		// The pointer goes onto the object and mouse button 0 is pressed and released.
		public static void Click(GameObject target)
		{
			Input.pointer = target;
			Key("mouse0");
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Frame();
		}

		public static void Frame()
		{
			List<GameObject> active = ActiveObjects();
			Awake(active);
			List<MonoBehaviour> scripts = Scripts(active);
			foreach (MonoBehaviour b in scripts)
				if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in scripts)
				if (b.gameObject.activeInHierarchy && !b.gameObject.destroyed) Call(b, "Update");

			now += FrameTime;
			List<KeyValuePair<float, Action>> due = timers.FindAll(t => t.Key <= now + 0.0001f);
			timers.RemoveAll(t => t.Key <= now + 0.0001f);
			foreach (KeyValuePair<float, Action> t in due) t.Value();

			foreach (Object obj in destroying.ToArray())
			{
				GameObject go = obj as GameObject;
				if (go == null) { Component c = (Component)obj; c.gameObject.components.Remove(c); continue; }
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				// No OnDestroy message reaches the scripts, here or in a scene load, unlike Unity.
				MarkDestroyed(go);
			}
			destroying.Clear();

			Input.up = Input.down;
			Input.down = new HashSet<string>();

			if (loading != null)
			{
				string scene = loading;
				loading = null;
				Load(scene);
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// Every object goes but those kept by DontDestroyOnLoad; then the scene's builder makes its objects.
		static void Load(string scene)
		{
			Action build;
			if (!scenes.TryGetValue(scene, out build))
			{
				Console.WriteLine("Application: no scene named " + scene);
				return;
			}
			foreach (GameObject go in roots.ToArray())
				if (!go.kept) { roots.Remove(go); MarkDestroyed(go); }
			Scene = scene;
			build();
			Awake(ActiveObjects());
		}

		internal static void Awake(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(go, list);
			Awake(list);
		}

		static void Awake(List<GameObject> objects)
		{
			foreach (MonoBehaviour b in Scripts(objects))
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
		}

		static List<MonoBehaviour> Scripts(List<GameObject> objects)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject clone = new GameObject(original.name, parent == null);
			clone.tag = original.tag;
			clone.active = original.active;
			clone.components[0] = original.transform.CloneFor(clone);
			for (int i = 1; i < original.components.Count; i++) clone.components.Add(original.components[i].CloneFor(clone));
			if (parent != null) clone.transform.Attach(parent);
			foreach (Transform child in original.transform.children) Clone(child.gameObject, clone.transform);
			return clone;
		}

		internal static void Later(MonoBehaviour owner, float seconds, Action action)
		{
			timers.Add(new KeyValuePair<float, Action>(now + seconds, () => { if (!owner.gameObject.destroyed) action(); }));
		}

		// Runs a coroutine to its next yield; WaitForSeconds resumes it after that time, anything else
		// on the next frame.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Report(e); return; }
			if (!more) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			Later(owner, wait == null ? 0 : wait.seconds, () => Step(owner, routine));
		}

		// Calls a method with no parameters by name, private ones too; a script's error is printed,
		// as the engine's console does, and the run goes on.
		internal static void Call(MonoBehaviour b, string name)
		{
			string key = b.GetType().FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = b.GetType(); t != null && method == null; t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(b, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}
}
