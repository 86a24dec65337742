// Stand-in for the Unity engine's scripting API (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement). Unity is not rebuilt: only the members that the scripts and the
// host call, doing their work plainly. Engine runs the frames that Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using StbImageSharp;

namespace UnityEngine
{
	/// <summary>The player loop: scene objects, simulated time, coroutines and invokes.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static bool building;
		internal static double now;
		internal static int frameCount;
		const double Epsilon = 1e-6;

		/// <summary>Clears every object and all state kept by the engine and the ad SDK stand-ins.</summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			now = 0;
			frameCount = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			Input.held.Clear();
			Advertisements.Advertisement.isInitialized = false;
			GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
		}

		/// <summary>Runs one frame: Start for new behaviours, then Update, invokes and coroutines.</summary>
		public static void Frame()
		{
			frameCount++;
			// Each frame advances game time by a fixed 1/60 second times timeScale; Unity advances
			// it by the real time the frame took.
			now += Time.timeScale / 60.0;
			var behaviours = ActiveBehaviours();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				if (!b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Send(b, "Start");
			}
			foreach (var b in behaviours.Where(b => b.started))
				if (b.gameObject.activeInHierarchy) Send(b, "Update");
			foreach (var i in invokes.ToList())
				if (invokes.Contains(i) && i.owner.gameObject.activeInHierarchy && now + Epsilon >= i.next)
				{
					i.next = Math.Max(i.next + i.rate, now);
					Send(i.owner, i.method);
				}
			foreach (var c in coroutines.ToList())
				if (c.frame < frameCount && now + Epsilon >= c.resumeAt && coroutines.Contains(c)) c.Step();
		}

		internal static List<MonoBehaviour> ActiveBehaviours() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

		/// <summary>Calls a message by name, as Unity does (private methods too); an exception is logged.</summary>
		public static object Send(Component target, string method, params object[] args)
		{
			var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) return null;
			try
			{
				return info.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		internal static void Stop(MonoBehaviour owner) => coroutines.RemoveAll(c => c.owner == owner);
	}

	internal class Invocation
	{
		public MonoBehaviour owner;
		public string method;
		public double next;
		public double rate;
	}

	public class Object
	{
		public static T FindObjectOfType<T>() where T : Object =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).FirstOrDefault();

		public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

		/// <summary>
		/// Any non-null reference is true here; Unity also makes a destroyed object test false.
		/// </summary>
		public static implicit operator bool(Object o) => (object)o != null;
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform { get; }
		bool active = true;
		internal bool kept;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>Sends OnEnable / OnDisable to each behaviour whose activeInHierarchy changes.</summary>
		public void SetActive(bool value)
		{
			var behaviours = Engine.building ? new List<MonoBehaviour>() : transform.Subtree().SelectMany(t => t.gameObject.GetComponents<MonoBehaviour>()).ToList();
			var was = behaviours.Where(b => b.gameObject.activeInHierarchy).ToList();
			active = value;
			foreach (var b in behaviours)
			{
				if (b.gameObject.activeInHierarchy == was.Contains(b)) continue;
				if (value)
					Engine.Send(b, "OnEnable");
				else
				{
					Engine.Stop(b);
					Engine.Send(b, "OnDisable");
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake or OnEnable is sent here; Unity sends both as soon as a behaviour is added
			// to an active object.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public IEnumerable<T> GetComponents<T>() => components.OfType<T>();

		/// <summary>
		/// Matches the whole name only; Unity's Find also takes a hierarchy path with slashes.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		Transform _parent;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get => _parent;
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public int GetSiblingIndex() => _parent == null ? 0 : _parent.children.IndexOf(this);

		public Vector3 position
		{
			// Sums local positions up the parents and ignores rotation and scale; Unity applies
			// the parents' rotation and scale too.
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}

		public IEnumerable<Transform> Subtree() => new[] { this }.Concat(children.SelectMany(c => c.Subtree()));
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs to the first yield at once; the engine resumes it on later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			c.Step();
			return c;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Invocation { owner = this, method = methodName, next = Engine.now + time, rate = repeatRate });

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double resumeAt;

		internal void Step()
		{
			Engine.coroutines.Remove(this);
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message);
				return;
			}
			if (!more) return;
			frame = Engine.frameCount;
			resumeAt = Engine.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			Engine.coroutines.Add(this);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float time => (float)Engine.now;
		public static float timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int minInclusive, int maxExclusive) => minInclusive < maxExclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>Kept in memory; a key saved as the other kind reads as the default.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this process and are lost on exit; Unity keeps them between runs.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
	}

	/// <summary>Downloads at once (http through HttpClient, file:// from disk), so it is done when yielded.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly byte[] bytes = new byte[0];
		public readonly string error;

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://"))
					bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else
				{
					var response = client.GetAsync(url).GetAwaiter().GetResult();
					if (response.IsSuccessStatusCode)
						bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					else
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture => Texture2D.Decode(bytes);
		public void Dispose() { } // nothing native is held here
	}

	public class Texture2D : Object
	{
		public readonly int width, height;
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		internal static Texture2D Decode(byte[] bytes)
		{
			var image = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
			// Decodes only to read the size and keeps no pixels, unlike Unity's Texture2D.
			return new Texture2D(image.Width, image.Height);
		}
	}

	public class Sprite : Object
	{
		public string name = string.Empty;
		public Texture2D texture;
		/// <summary>
		/// Rect and pivot are ignored; Unity uses them to cut and anchor the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
		public override string ToString() => (name + " " + texture.width + "x" + texture.height).Trim();
	}

	public static class Resources
	{
		/// <summary>Loads Resources/&lt;path&gt;.png beside the program as a Sprite; null when missing.</summary>
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (typeof(T) != typeof(Sprite) || !File.Exists(file)) return null;
			return new Sprite { name = Path.GetFileName(path), texture = Texture2D.Decode(File.ReadAllBytes(file)) } as T;
		}
	}

	public static class Application
	{
		public static string identifier = string.Empty;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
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

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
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
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles { get; set; }
		public override string ToString() => eulerAngles.ToString();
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
		public static Color white => new Color(1, 1, 1, 1);
		public override string ToString() => string.Format("RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public class Camera : Component
	{
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Collider : Component { }

	public class AudioClip : Object
	{
		public string name;
		public override string ToString() => name;
	}

	/// <summary>Plays nothing: keeps the last clip asked for and how many plays there were.</summary>
	public class AudioSource : Component
	{
		public int plays;
		public AudioClip lastOneShot;
		public int oneShots;
		public void Play() => plays++;
		public void PlayOneShot(AudioClip clip)
		{
			lastOneShot = clip;
			oneShots++;
		}
	}

	/// <summary>Plays nothing: keeps the last clip asked for and how many plays there were.</summary>
	public class Animation : Component
	{
		public string lastPlayed;
		public int plays;
		public bool Play(string animation)
		{
			lastPlayed = animation;
			plays++;
			return true;
		}
	}

	public class Material : Object
	{
		public readonly string name;
		public Material(string name) => this.name = name;
		public override string ToString() => name;
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material material;
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only constructs the object; Unity also sends Awake and OnEnable to a new
		/// ScriptableObject.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scenes by name, each a builder that the host registers.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		/// <summary>Drops every object not kept by DontDestroyOnLoad, builds the scene, then sends OnEnable.</summary>
		public static void LoadScene(string sceneName)
		{
			// Loads within the call; Unity finishes a LoadScene on the next frame. Unity also
			// sends OnDisable and OnDestroy to what it unloads, and Awake before OnEnable to what
			// it loads; none of these is sent here.
			Engine.objects.RemoveAll(o => !o.transform.root.gameObject.kept);
			Engine.coroutines.RemoveAll(c => !Engine.objects.Contains(c.owner.gameObject));
			Engine.invokes.RemoveAll(i => !Engine.objects.Contains(i.owner.gameObject));
			int kept = Engine.objects.Count;
			Engine.building = true;
			try
			{
				scenes[sceneName]();
			}
			finally
			{
				Engine.building = false;
			}
			foreach (var o in Engine.objects.Skip(kept).Where(o => o.activeInHierarchy).ToList())
				foreach (var b in o.GetComponents<MonoBehaviour>())
					Engine.Send(b, "OnEnable");
		}
	}
}
