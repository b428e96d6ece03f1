// Stand-in for the Unity engine (a whole engine, not rebuilt here): only the members the game's scripts
// call, with the engine's order of calls (Awake, OnEnable, Start, Update), Invoke, coroutines, scene loads
// and PlayerPrefs. Host does the part Unity's player does: it builds scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override string ToString () => name;

		internal virtual void Destroyed () => destroyed = true;
		/// <summary>
		/// Destroy takes effect at once in this stub, removing the object from every later search,
		/// where Unity waits until the end of the current frame.
		/// </summary>
		public static void Destroy (Object obj) => obj.Destroyed ();
		public static void DestroyImmediate (Object obj, bool allowDestroyingAssets = false) => obj.Destroyed ();
		/// <summary>
		/// This stub casts its argument to GameObject, so passing a component throws
		/// InvalidCastException, where Unity keeps that component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) => ((GameObject) target).kept = true;
		public static T FindObjectOfType<T> () => FindObjectsOfType<T> ().FirstOrDefault ();
		public static T[] FindObjectsOfType<T> (bool includeInactive = false) => Host.objects.Where (o => includeInactive || o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().ToArray ();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Host.objects.Add (this);
		}

		/// <summary>
		/// Switching an object off here calls no OnDisable on its scripts, unlike Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			if (active == value) return;
			active = value;
			if (activeInHierarchy && !Host.building) Host.Wake (this);
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour script && activeInHierarchy && !Host.building) Host.Enable (script);
			return component;
		}

		/// <summary>
		/// This stub does not check the tag against the defined tags, so an unknown tag gives null,
		/// where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Host.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);

		internal override void Destroyed ()
		{
			base.Destroyed ();
			foreach (var c in components.ToList ()) c.Destroyed ();
			foreach (var child in transform.children.ToList ()) child.gameObject.Destroyed ();
			Host.objects.Remove (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal override void Destroyed ()
		{
			base.Destroyed ();
			gameObject.components.Remove (this);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started;
		internal bool running => on && !destroyed && gameObject.activeInHierarchy;
		/// <summary>
		/// Setting this to false calls no OnDisable here, unlike Unity.
		/// </summary>
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (value && awoken && gameObject.activeInHierarchy) Host.Send (this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time) => Host.Invoke (this, methodName, time);
		public void StartCoroutine (IEnumerator routine) => Host.StartCoroutine (this, routine);
		public void StartCoroutine (string methodName) => StartCoroutine ((IEnumerator) Host.Method (this, methodName).Invoke (this, null));
	}

	public class Transform : Component
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get => up;
			set { up?.children.Remove (this); up = value; value?.children.Add (this); }
		}

		/// <summary>
		/// Only the exact name of a direct child matches here; Unity's Find also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform Find (string n) => children.FirstOrDefault (c => c.name == n);
		public void Rotate (float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		static Quaternion From (System.Numerics.Quaternion q) => new Quaternion (q.X, q.Y, q.Z, q.W);
		// Unity's order: z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => From (System.Numerics.Quaternion.CreateFromYawPitchRoll (y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
		public static Quaternion operator * (Quaternion a, Quaternion b) => From (new System.Numerics.Quaternion (a.x, a.y, a.z, a.w) * new System.Numerics.Quaternion (b.x, b.y, b.z, b.w));
		public override string ToString () => $"({x:F3}, {y:F3}, {z:F3}, {w:F3})";
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept only in memory for this run, where Unity saves them between runs.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints[key] = value;
	}

	public class Material : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class TerrainData : Object { public SplatPrototype[] splatPrototypes = new SplatPrototype[0]; }
	public class SplatPrototype { public Texture2D texture; }
	public class Light : Behaviour { public float intensity = 1; }
	public class AudioSource : Behaviour { public AudioClip clip; }
	public class Terrain : Behaviour { public TerrainData terrainData = new TerrainData (); }
	public class MeshRenderer : Component { public Material material; }
	public class Rigidbody : Component { public float mass = 1; }
	public static class AudioListener { public static float volume = 1; }
	public static class RenderSettings { public static Material skybox; public static float ambientIntensity = 1; }
	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static void LoadLevel (int index) => SceneManagement.SceneManager.LoadScene (index);
		/// <summary>
		/// Quit only prints a line here, where Unity's player exits.
		/// </summary>
		public static void Quit () => Debug.Log ("Application.Quit");
		public static void OpenURL (string url) => Debug.Log ("Application.OpenURL " + url);
	}

	// A renderer's work: nothing is drawn here, so combining only says so.
	public static class StaticBatchingUtility
	{
		public static void Combine (GameObject staticBatchRoot) => Debug.Log ("StaticBatchingUtility.Combine " + staticBatchRoot.name);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	// A device's Java objects: each keeps its class name and the calls made on it, and a call that
	// returns nothing, such as startActivity, prints what it was given.
	public class AndroidJavaObject
	{
		protected readonly string className;
		readonly List<string> calls = new List<string> ();
		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		public void Call (string methodName, params object[] args) => Debug.Log (className + "." + Record (methodName, args));
		/// <summary>
		/// No Java method runs in this stub: the call is only recorded, and the object itself is
		/// returned when it fits T. That object then prints its recorded chain of calls when it is
		/// passed as an argument.
		/// </summary>
		public T Call<T> (string methodName, params object[] args)
		{
			Record (methodName, args);
			return this is T self ? self : default;
		}

		string Record (string methodName, object[] args)
		{
			calls.Add (methodName + "(" + string.Join (", ", args) + ")");
			return calls.Last ();
		}

		public override string ToString () => className + string.Concat (calls.Select (c => "." + c));
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
		/// <summary>
		/// No Java field is read here: a string request gives "class.field", and any other type
		/// gets a new object with that name.
		/// </summary>
		public T GetStatic<T> (string fieldName) => (T) (typeof (T) == typeof (string) ? className + "." + fieldName : (object) new AndroidJavaObject (className + "." + fieldName));
	}

	/// <summary>
	/// The host's part: a builder for each build index, scene loads at the end of a frame, and frames.
	/// </summary>
	public static class Host
	{
		public const float Step = 0.02f;
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static bool building;
		internal static int? pendingLoad;
		static readonly List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float due;
		}

		/// <summary>Destroys every object and forgets time, saved values and ads, as a fresh start of the game.</summary>
		public static void Reset ()
		{
			foreach (var o in objects.ToList ()) o.Destroyed ();
			routines.Clear ();
			PlayerPrefs.ints.Clear ();
			pendingLoad = null;
			Time.timeScale = 1;
			Time.time = 0;
			AudioListener.volume = 1;
			Advertisements.Advertisement.isInitialized = false;
		}

		public static void Open (int index)
		{
			foreach (var o in objects.Where (o => o.transform.parent == null && !o.kept).ToList ()) o.Destroyed ();
			Application.loadedLevel = index;
			// Each scene brings its own lighting settings.
			RenderSettings.skybox = null;
			RenderSettings.ambientIntensity = 1;
			Debug.Log ("Loaded scene " + index);
			int first = objects.Count;
			building = true;
			Scenes[index] ();
			building = false;
			foreach (var o in objects.Skip (first).Where (o => o.transform.parent == null && o.activeSelf).ToList ()) Wake (o);
		}

		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds; t += Step) Frame (Step);
		}

		public static void Frame (float step)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var s in scripts.Where (s => s.running && !s.started)) { s.started = true; Send (s, "Start"); }
			foreach (var s in scripts.Where (s => s.running && s.started)) Send (s, "Update");
			foreach (var r in routines.ToList ())
				if (r.owner.destroyed || r.due <= Time.time && !Next (r)) routines.Remove (r);
			if (pendingLoad is int index) { pendingLoad = null; Open (index); }
		}

		internal static void Wake (GameObject o)
		{
			foreach (var s in o.components.OfType<MonoBehaviour> ().ToList ()) Enable (s);
			foreach (var child in o.transform.children.ToList ()) if (child.gameObject.activeSelf) Wake (child.gameObject);
		}

		internal static void Enable (MonoBehaviour s)
		{
			if (!s.awoken && !s.destroyed) { s.awoken = true; Send (s, "Awake"); }
			if (s.enabled && !s.destroyed) Send (s, "OnEnable");
		}

		internal static MethodInfo Method (object target, string name) => target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		internal static void Send (object target, string name) => Method (target, name)?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);

		internal static void Invoke (MonoBehaviour s, string name, float time)
		{
			if (Method (s, name) == null) Debug.LogError ("Trying to Invoke method: " + s.GetType ().Name + "." + name + " couldn't be called.");
			else StartCoroutine (s, After (time, s, name));
		}

		static IEnumerator After (float time, MonoBehaviour s, string name)
		{
			yield return new WaitForSeconds (time);
			Send (s, name);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Next (r)) routines.Add (r);
		}

		static bool Next (Routine r)
		{
			if (!r.body.MoveNext ()) return false;
			r.due = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// As in the engine, the load takes effect at the end of the current frame.
		public static void LoadScene (int sceneBuildIndex) => Host.pendingLoad = sceneBuildIndex;
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour { }
}
