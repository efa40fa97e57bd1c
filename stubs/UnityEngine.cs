// Stand-in for the Unity engine (namespace UnityEngine), which cannot run here. It holds only the members
// that the game's scripts and the start call. Objects, components, SendMessage, coroutines, scene loads and
// PlayerPrefs work as in Unity, on fixed frames of game time (Engine); whatever the player would see or hear
// is printed on standard output, one line each, named by its object. Debug.Log goes to standard error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {

	// The player loop: the start registers the scenes and assets, then advances the frames.
	public static class Engine {
		/// <summary>
		/// Every frame is 0.05 seconds of game time, 20 a second, where Unity's frames vary in
		/// length; "wait 3" in the start therefore runs 60 frames.
		/// </summary>
		public const float FrameTime = 0.05f;
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static bool Quit;
		internal static Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		internal static List<GameObject> Objects = new List<GameObject>();
		internal static List<Component> Waking = new List<Component>();
		internal static List<Routine> Routines = new List<Routine>();
		internal static string Level;
		internal static int Frames;
		internal static double GameTime;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		public static void AddAsset(Object asset) {
			Assets[asset.name] = asset;
			Objects.Remove(asset as GameObject);
		}

		// Loads the level asked for, then wakes and starts the components that are new since the last call.
		public static void Flush() {
			while(Level != null || Waking.Count > 0) {
				if(Level != null) {
					string level = Level;
					Level = null;
					foreach(GameObject obj in Objects.ToArray()) {
						if(!obj.kept) {
							Object.Destroy(obj);
						}
					}
					Application.loadedLevelName = level;
					Show("Scene", level);
					Scenes[level]();
				}
				Component[] batch = Waking.ToArray();
				Waking.Clear();
				foreach(string message in new[] { "Awake", "Start" }) {
					foreach(Component c in batch) {
						if(Objects.Contains(c.gameObject)) {
							Invoke(c, message);
						}
					}
				}
			}
		}

		public static void Frame() {
			Flush();
			Frames++;
			// With timeScale 0, game time stands still and coroutines waiting on WaitForSeconds do
			// not resume, as in Unity.
			Time.deltaTime = FrameTime * Time.timeScale;
			GameTime += Time.deltaTime;
			foreach(Component c in Objects.ToArray().SelectMany(obj => obj.components.ToArray())) {
				if(!c.gameObject.destroyed && c is MonoBehaviour && ((MonoBehaviour)c).enabled) {
					Invoke(c, "Update");
				}
			}
			foreach(Routine r in Routines.ToArray()) {
				if(r.owner.gameObject.destroyed) {
					Routines.Remove(r);
				}
				else if(r.frame < Frames && r.until <= GameTime + 1e-6) {
					Step(r);
				}
			}
			Input.down = null;
			Flush();
		}

		// S seconds of frames pass, whatever the time scale.
		public static void Wait(float seconds) {
			for(int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Quit; i--) {
				Frame();
			}
		}

		// The key is down for the next frame.
		public static void Press(KeyCode key) {
			Input.down = key;
			Frame();
		}

		internal static void Start(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			Routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			bool more;
			try {
				more = r.body.MoveNext();
			}
			catch(Exception e) {
				Error(e);
				more = false;
			}
			if(!more) {
				Routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = Frames;
			r.until = wait == null ? 0 : GameTime + wait.seconds;
		}

		internal static void Invoke(Component c, string message) {
			MethodInfo method = c.GetType().GetMethod(message, Members);
			if(method != null) {
				Call(c, method, null);
			}
		}

		internal static bool Send(Component c, string message, object value) {
			MethodInfo method = c.GetType().GetMethod(message, Members);
			if(method == null) {
				return false;
			}
			ParameterInfo[] parameters = method.GetParameters();
			Call(c, method, parameters.Length == 0 ? null : new[] { value == null ? null : Convert.ChangeType(value, parameters[0].ParameterType) });
			return true;
		}

		static void Call(Component c, MethodInfo method, object[] args) {
			try {
				object result = method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
				// A Start or a message that is a coroutine runs as one, as in Unity.
				if(result is IEnumerator) {
					Start((MonoBehaviour)c, (IEnumerator)result);
				}
			}
			catch(Exception e) {
				Error(e);
			}
		}

		internal static void Show(string who, string what) {
			Console.WriteLine(who + ": " + what);
		}

		internal static void Error(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public class Object {
		public string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.transform.position = position;
			foreach(Component c in source.components) {
				clone.Add((Component)c.MemberwiseClone());
			}
			Engine.Show(clone.name, "appears");
			return clone;
		}

		/// <summary>
		/// Unity destroys at the end of the frame and also accepts components; this removes a
		/// GameObject at once and throws on anything else.
		/// </summary>
		public static void Destroy(Object obj) {
			((GameObject)obj).destroyed = true;
			Engine.Objects.Remove((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.Objects.SelectMany(obj => obj.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool destroyed, kept;
		public Transform transform = new Transform();

		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform.gameObject = this;
			Engine.Objects.Add(this);
			foreach(Type type in components) {
				Add((Component)Activator.CreateInstance(type));
			}
		}

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			Engine.Waking.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)Add(new T());
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject Find(string name) {
			return Engine.Objects.FirstOrDefault(obj => obj.name == name);
		}

		// Reaches every script's method of that name, private ones too, with its argument.
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach(MonoBehaviour c in components.OfType<MonoBehaviour>().ToArray()) {
				received |= Engine.Send(c, methodName, value);
			}
			if(!received) {
				Engine.Error("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			Engine.Start(this, routine);
		}

		public void StartCoroutine(string methodName) {
			Engine.Invoke(this, methodName);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		/// <summary>
		/// There are no parents here, so localPosition is the same as position; in Unity it is
		/// relative to the parent.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public class Renderer : Component {
		bool visible = true;
		public bool enabled {
			get { return visible; }
			set {
				visible = value;
				Engine.Show(gameObject.name, value ? "shown" : "hidden");
			}
		}
	}

	public class AudioSource : Behaviour {
		public void Play() { Engine.Show(gameObject.name, "plays"); }
		public void Pause() { Engine.Show(gameObject.name, "pauses"); }
		public void Stop() { Engine.Show(gameObject.name, "stops"); }
		public void PlayOneShot(AudioClip clip) { Engine.Show(gameObject.name, "plays " + clip.name); }
	}

	public class AudioClip : Object {
	}

	public class Texture2D : Object {
	}

	public class ParticleEmitter : Component {
		bool emitting;
		public bool emit {
			get { return emitting; }
			set {
				emitting = value;
				Engine.Show(gameObject.name, value ? "emits" : "stops emitting");
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		/// <summary>
		/// This is all zeros here, where Unity's identity is (0, 0, 0, 1); Instantiate ignores the
		/// rotation anyway.
		/// </summary>
		public static Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public override string ToString() {
			return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Error(message); }
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static KeyCode? down;
		public static bool GetKeyDown(KeyCode key) { return down == key; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static string loadedLevelName;

		public static NetworkReachability internetReachability {
			get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		// As in Unity, the level is loaded once the current frame or action is done.
		public static void LoadLevel(string name) { Engine.Level = name; }
		public static void OpenURL(string url) { Engine.Show("Application", "OpenURL " + url); }
		/// <summary>
		/// Unity ends the player; this only sets Engine.Quit, which stops the start's input loop
		/// and any wait under way.
		/// </summary>
		public static void Quit() {
			Engine.Show("Application", "Quit");
			Engine.Quit = true;
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Resources {
		/// <summary>
		/// A name not registered with Engine.AddAsset throws KeyNotFoundException here, where
		/// Unity's Resources.Load returns null.
		/// </summary>
		public static Object Load(string path) { return Engine.Assets[path]; }
	}

	// Kept in a file in the working folder, written at each change, so that a second start remembers.
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				if(prefs == null) {
					prefs = new Dictionary<string, object>();
					foreach(string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0]) {
						string[] parts = line.Split('\t', 3);
						prefs[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : (object)parts[2];
					}
				}
				return prefs;
			}
		}

		public static int GetInt(string key) {
			object value;
			return Prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key) {
			object value;
			return Prefs.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		static void Set(string key, object value) {
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll() {
			Prefs.Clear();
			Save();
		}

		public static void Save() {
			File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// Real HTTP through .NET's HttpClient, which honours the http_proxy setting. The request is made at
	// once, so a coroutine that yields it goes on at the next frame.
	public class WWW {
		public string text, error;

		public WWW(string url, WWWForm form = null) {
			using(HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
				try {
					HttpResponseMessage response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
					text = response.Content.ReadAsStringAsync().Result;
					if(!response.IsSuccessStatusCode) {
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch(Exception e) {
					error = e.GetBaseException().Message;
				}
			}
		}
	}
}
