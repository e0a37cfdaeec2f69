// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI). It is not Unity: it
// does only the engine's plain work that the game's scripts, the other stand-ins, the example and
// the tests call. One loaded scene of GameObjects; messages found by reflection; frames of a fixed
// 1/30 s; input that the host sets for the next frame; an orthographic camera, one screen pixel to
// one world unit, with box raycasts along +z; PlayerPrefs in memory; scenes loaded by the names
// that the host registers. Nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: registers and loads scenes, runs frames, keeps the log.
	/// </summary>
	public static class Host
	{
		public const float Frame = 1f / 30f;
		public static readonly List<string> Log = new List<string>();
		public static int frameCount;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Routine> invokes = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building;
		internal static string pending;
		internal static int loaded = -1;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string method;
			public float wakeAt;
			public int frame;
		}

		public static void Register(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static string SceneName(int index)
		{
			return scenes[index].Key;
		}

		/// <summary>
		/// Replaces the scene at once: the old objects get OnDisable, the new scene is built, then
		/// its active objects get Awake and OnEnable.
		/// </summary>
		public static void Load(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
				throw new ArgumentException("No scene registered as " + name);
			foreach (var o in objects.ToArray())
				o.destroyed = true;
			foreach (var c in components.ToArray())
			{
				c.destroyed = true;
				if (c is MonoBehaviour b)
					Sync(b);
			}
			objects.Clear();
			components.Clear();
			doomed.Clear();
			routines.Clear();
			invokes.Clear();
			pending = null;
			Time.timeSinceLevelLoad = 0;
			loaded = index;
			building = true;
			try
			{
				scenes[index].Value();
			}
			finally
			{
				building = false;
			}
			Debug.Log("Loaded " + name);
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				Sync(b);
		}

		/// <summary>
		/// Takes a built object out of the scene, as a prefab that only Instantiate brings in.
		/// </summary>
		public static GameObject Asset(GameObject prefab)
		{
			prefab.inScene = false;
			return prefab;
		}

		/// <summary>
		/// The first object of the scene with this name, active or not.
		/// </summary>
		public static GameObject FindAny(string name)
		{
			return objects.FirstOrDefault(o => o.name == name && o.inScene);
		}

		/// <summary>
		/// One frame: Start, Update, invokes and coroutines, then destroys and a pending load.
		/// </summary>
		public static void Step()
		{
			frameCount++;
			Time.unscaledDeltaTime = Frame;
			Time.deltaTime = Frame * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			var all = components.OfType<MonoBehaviour>().ToArray();
			foreach (var b in all)
				if (b.live && b.enabled && !b.started)
					Begin(b);
			foreach (var b in all)
			{
				if (!b.live || !b.enabled)
					continue;
				if (!b.started)
					Begin(b);
				Call(b, "Update", null, false);
			}
			foreach (var r in invokes.ToArray())
			{
				if (Time.timeSinceLevelLoad < r.wakeAt)
					continue;
				invokes.Remove(r);
				Call(r.owner, r.method, null, false);
			}
			foreach (var r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (frameCount > r.frame && Time.timeSinceLevelLoad >= r.wakeAt)
					Advance(r);
			}
			Input.mouseDown = Input.mouseUp = false;
			Input.keyDown = Input.keyUp = null;
			Input.touches = new Touch[0];
			foreach (var o in doomed.ToArray())
				Remove(o);
			doomed.Clear();
			if (pending != null && scenes.Exists(s => s.Key == pending))
				Load(pending);
			else if (pending != null)
				Debug.Log("No scene registered as " + pending);
			pending = null;
		}

		static void Begin(MonoBehaviour b)
		{
			b.started = true;
			Call(b, "Start", null, false);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Advance(r);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new Routine { owner = owner, method = method, wakeAt = Time.timeSinceLevelLoad + time });
		}

		static void Advance(Routine r)
		{
			bool more;
			try
			{
				more = r.steps.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.frame = frameCount;
			r.wakeAt = Time.timeSinceLevelLoad + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
		}

		/// <summary>
		/// Brings a behaviour's Awake, OnEnable and OnDisable in line with its object's state.
		/// </summary>
		internal static void Sync(MonoBehaviour b)
		{
			bool on = !building && !b.destroyed && b.gameObject.activeInHierarchy;
			if (on && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
				on = !b.destroyed && b.gameObject.activeInHierarchy;
			}
			on = on && b.enabled;
			if (on != b.live)
			{
				b.live = on;
				Call(b, on ? "OnEnable" : "OnDisable", null, false);
			}
		}

		static void Remove(Object o)
		{
			if (o is GameObject go)
			{
				foreach (var g in go.Subtree())
				{
					g.destroyed = true;
					objects.Remove(g);
					foreach (var c in g.components.ToArray())
						Remove(c);
				}
				go.transform.SetParent(null);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				if (c is MonoBehaviour b)
					Sync(b);
			}
		}

		/// <summary>
		/// Calls a message by name, private ones too; with one parameter the value is handed on,
		/// converted from a string where the parameter wants a number or a bool.
		/// </summary>
		internal static bool Call(MonoBehaviour b, string name, object value, bool withValue)
		{
			var type = b.GetType();
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1)
						.OrderBy(x => x.GetParameters().Length == (withValue ? 1 : 0) ? 0 : 1)
						.FirstOrDefault();
				methods[key] = m;
			}
			if (m == null)
				return false;
			var ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1 && value != null)
				args[0] = ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType, CultureInfo.InvariantCulture);
			try
			{
				m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return true;
		}

		static void Report(Exception e)
		{
			Debug.Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}
	}

	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			if (o)
				Host.doomed.Add(o);
		}

		/// <summary>
		/// Only a GameObject can be copied here, because the argument is cast, while Unity also
		/// takes a component; fields of the copied components keep pointing at the original
		/// objects, whereas Unity points references inside the copied hierarchy at the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = ((GameObject)original).Clone();
			go.name = original.name + "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach (var c in go.Subtree().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
				Host.Sync(c);
			return go;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType<Object>().FirstOrDefault(type.IsInstanceOfType);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.objects.Where(o => o.activeInHierarchy).Cast<Object>()
				.Concat(Host.components.Where(c => c.gameObject.activeInHierarchy))
				.OfType<T>().ToArray();
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here, and a tag that is not defined simply finds
		/// nothing, unlike Unity, which throws for such a tag.
		/// </summary>
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			foreach (var b in Subtree().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
				Host.Sync(b);
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (var child in transform.children.ToArray())
				foreach (var g in child.gameObject.Subtree())
					yield return g;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Host.components.Add(c);
			if (c is MonoBehaviour b)
				Host.Sync(b);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		}

		/// <summary>
		/// Unlike Unity, a string value is converted when the receiving parameter wants a number or
		/// a bool, so an input line can hand "3" to an int parameter.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (var b in components.OfType<MonoBehaviour>().ToArray())
					received |= Host.Call(b, methodName, value, value != null);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// Only a whole name matches here; Unity's Find also takes a path such as Parent/Child.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		internal GameObject Clone()
		{
			var go = new GameObject(name) { tag = tag, active = active };
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			go.transform.eulerAngles = transform.eulerAngles;
			foreach (var c in components)
			{
				var k = (Component)c.Copy();
				k.gameObject = go;
				if (k is MonoBehaviour b)
					b.awoken = b.live = b.started = false;
				go.components.Add(k);
				Host.components.Add(k);
			}
			foreach (var child in transform.children)
				child.gameObject.Clone().transform.SetParent(go.transform);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: setting it calls no OnEnable or OnDisable until the behaviour is
		/// next synced, for example when its object is set active or inactive, whereas Unity calls
		/// them at once.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Host.Invoke(this, methodName, time);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Position and rotation without rotation or scale through the hierarchy: a world position is
	/// the parent's position plus localPosition.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Looks only at direct children and compares whole names; Unity's lookup on a transform
		/// also takes a path.
		/// </summary>
		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		public void Rotate(float x, float y, float z)
		{
			eulerAngles += new Vector3(x, y, z);
		}
	}

	/// <summary>
	/// Orthographic, one screen pixel to one world unit; rays look along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray { origin = new Vector3(position.x, position.y, float.NegativeInfinity), direction = new Vector3(0, 0, 1) };
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	/// <summary>
	/// Colliders here raise no trigger or collision messages by themselves; OnTriggerEnter and
	/// OnTriggerExit arrive only when a caller sends them.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>
		/// maxDistance is ignored here, unlike Unity, and only BoxColliders can be hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			var hits = RaycastAll(ray);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		/// <summary>
		/// Enabled BoxColliders of active objects whose box, size times localScale around the
		/// position, holds the ray's x and y; nearest first.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return Host.components.OfType<BoxCollider>()
				.Where(c => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy
					&& Mathf.Abs(ray.origin.x - c.transform.position.x) <= Mathf.Abs(c.size.x * c.transform.localScale.x) / 2
					&& Mathf.Abs(ray.origin.y - c.transform.position.y) <= Mathf.Abs(c.size.y * c.transform.localScale.y) / 2)
				.OrderBy(c => c.transform.position.z)
				.Select(c => new RaycastHit { collider = c }).ToArray();
		}
	}

	/// <summary>
	/// Nothing is simulated here: a Rigidbody neither moves nor falls, while in Unity physics
	/// drives a body that is not kinematic.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
		public Rect rect;
		public Rect textureRect;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>
	/// No sound device here: Play only starts nothing.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void Play()
		{
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	/// <summary>
	/// Only Escape exists in this stub, unlike Unity's full list of keys.
	/// </summary>
	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// What the host sets for the next frame; the presses and releases last one frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static KeyCode? keyDown, keyUp;
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keyDown == key;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keyUp == key;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Fixed values here: the platform is neither Android nor iPhone and the network is not
		/// reachable unless a caller changes them.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;

		public static int loadedLevel
		{
			get { return Host.loaded; }
		}

		public static void LoadLevel(string name)
		{
			Host.pending = name;
		}

		public static void LoadLevel(int index)
		{
			Host.pending = Host.SceneName(index);
		}

		/// <summary>
		/// OpenURL and Quit only log here; Unity opens the address or quits the player.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			Debug.Log("Quit");
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 960 by 640 screen, whereas Unity reports the real display size.
		/// </summary>
		public static int width
		{
			get { return 960; }
		}

		public static int height
		{
			get { return 640; }
		}
	}

	/// <summary>
	/// Ints and strings kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> All = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return All.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			All[key] = value;
		}

		public static void SetString(string key, string value)
		{
			All[key] = value;
		}

		/// <summary>
		/// Save writes nothing here, so values last only for the process, while Unity writes them
		/// to storage.
		/// </summary>
		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			All.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			// Each line is also kept in Host.Log and printed to standard output, whereas Unity
			// writes to its console and log file.
			string line = message + "";
			Host.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// The device's Java side is not here: calls do nothing and return a new object.
	/// </summary>
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject(methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}

		public static float Atan2(float y, float x)
		{
			return (float)Math.Atan2(y, x);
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

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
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

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
