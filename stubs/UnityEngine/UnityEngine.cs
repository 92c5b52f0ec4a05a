// Stand-in for the Unity engine, which these machines lack. It holds only the members the game calls:
// a plain player loop (Host), blank placeholders for prefabs, sprites and sounds, PlayerPrefs kept in
// one file in the working folder, and a printed line where the engine would play a sound, open a URL
// or hand a message to a native plug-in that no component of the object receives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Placeholders hold nothing but their name, so a copy is a new blank object in the scene.
		public static Object Instantiate(Object original) {
			return new GameObject(original.name + "(Clone)");
		}

		public static void Destroy(Object obj) {
			GameObject gameObject = obj as GameObject;
			if(gameObject != null) {
				gameObject.transform.SetParent(null);
				Host.roots.Remove(gameObject);
			}
		}

		public override string ToString() {
			return name;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.roots.Add(this);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		// A placeholder makes the component that is asked for.
		public Component GetComponent(Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType) ?? AddComponent(type);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null);
		}

		// Calls the method on the object's components; a call that none receives stands for a plug-in.
		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
				received |= Host.call(behaviour, methodName, value);
			}
			if(!received) {
				Console.WriteLine(name + "." + methodName + "(" + value + ")");
			}
		}

		// A path ("System/MainProcessCode") or a plain name, anywhere in the scene.
		public static GameObject Find(string name) {
			return Host.all().FirstOrDefault(g => g.transform.path() == name || g.transform.path().EndsWith("/" + name));
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		internal List<Transform> children = new List<Transform>();

		// A placeholder makes the children that a path asks for.
		public Transform FindChild(string path) {
			Transform found = this;
			foreach(string part in path.Split('/')) {
				Transform child = found.children.FirstOrDefault(c => c.gameObject.name == part);
				if(child == null) {
					child = new GameObject(part).transform;
					child.SetParent(found);
				}
				found = child;
			}
			return found;
		}

		public void SetParent(Transform newParent) {
			if(parent != null) {
				parent.children.Remove(this);
			}else {
				Host.roots.Remove(gameObject);
			}
			parent = newParent;
			if(parent != null) {
				parent.children.Add(this);
			}else {
				Host.roots.Add(gameObject);
			}
		}

		internal string path() {
			return parent == null ? gameObject.name : parent.path() + "/" + gameObject.name;
		}

		internal IEnumerable<GameObject> tree() {
			return new[] { gameObject }.Concat(children.ToList().SelectMany(c => c.tree()));
		}
	}

	/// <summary>
	/// The player: loads the scene, runs its frames and passes the application pause on, calling
	/// each MonoBehaviour's Awake, Start, Update, LateUpdate and OnApplicationPause by name.
	/// </summary>
	public static class Host {
		public static List<GameObject> roots = new List<GameObject>();

		internal static IEnumerable<GameObject> all() {
			return roots.ToList().SelectMany(r => r.transform.tree());
		}

		static List<MonoBehaviour> behaviours() {
			return all().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		public static void Load() {
			foreach(MonoBehaviour behaviour in behaviours()) {
				call(behaviour, "Awake", null);
			}
		}

		public static void Frames(int count) {
			for(int i = 0 ; i < count ; i++) {
				foreach(MonoBehaviour behaviour in behaviours().Where(b => !b.started)) {
					behaviour.started = true;
					call(behaviour, "Start", null);
				}
				foreach(MonoBehaviour behaviour in behaviours()) {
					call(behaviour, "Update", null);
				}
				foreach(MonoBehaviour behaviour in behaviours()) {
					call(behaviour, "LateUpdate", null);
				}
			}
		}

		public static void Pause(bool pauseStatus) {
			foreach(MonoBehaviour behaviour in behaviours()) {
				call(behaviour, "OnApplicationPause", pauseStatus);
			}
		}

		internal static bool call(MonoBehaviour behaviour, string methodName, object value) {
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if(method == null) {
				return false;
			}
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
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

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class TextMesh : Component {
		public string text;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AnimationState {
		public float speed;
		public float time;
		public bool enabled = true;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] {
			get {
				if(!states.ContainsKey(name)) {
					states[name] = new AnimationState();
				}
				return states[name];
			}
		}

		public bool Play(string name) {
			playing = name;
			return true;
		}

		public void Stop() {
			playing = null;
		}

		public bool IsPlaying(string name) {
			return playing == name;
		}
	}

	// Plays nothing: it prints the clip it starts.
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			Console.WriteLine("AudioSource.Play(" + clip + ")");
		}

		public void PlayOneShot(AudioClip oneShot) {
			Console.WriteLine("AudioSource.PlayOneShot(" + oneShot + ")");
		}
	}

	public static class Time {
		public static float timeScale = 1.0f;
		public const float deltaTime = 1.0f / 60;
	}

	public static class Application {
		public static int targetFrameRate;

		public static void OpenURL(string url) {
			Console.WriteLine("Application.OpenURL(" + url + ")");
		}
	}

	public static class QualitySettings {
		public static int vSyncCount;
	}

	public static class Screen {
		public static int width = 640;
		public static int height = 1136;
	}

	public static class SystemInfo {
		public static string deviceModel = "PC";
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// Prefabs, sprites and sounds are blank placeholders named after their path; a prefab is an
	// asset, out of the scene until it is instantiated.
	public static class Resources {
		public static Object Load(string path, Type type) {
			Object asset = type == typeof(GameObject) ? new GameObject("") : (Object)Activator.CreateInstance(type);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			Object.Destroy(asset);
			return asset;
		}

		public static void UnloadAsset(Object assetToUnload) {
		}
	}

	// Kept in PlayerPrefs.txt in the working folder, written at each change.
	public static class PlayerPrefs {
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = File.Exists(FILE) ? File.ReadAllLines(FILE).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static int GetInt(string key) {
			return prefs.ContainsKey(key) ? int.Parse(prefs[key]) : 0;
		}

		public static float GetFloat(string key) {
			return prefs.ContainsKey(key) ? float.Parse(prefs[key], CultureInfo.InvariantCulture) : 0;
		}

		public static void SetInt(string key, int value) {
			set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		static void set(string key, string value) {
			prefs[key] = value;
			File.WriteAllLines(FILE, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener(UnityAction call) {
			calls += call;
		}

		public void Invoke() {
			if(calls != null) {
				calls();
			}
		}
	}
}
