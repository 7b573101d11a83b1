// Stand-in for the Unity engine, not the engine: the host's frame loop in fixed steps of game time,
// scenes and resources that the host registers, input that it sets, saved settings, and one printed
// line where a device would act.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		/// <summary>
		/// Every frame advances a fixed 0.02 seconds of game time, unlike Unity, whose deltaTime
		/// follows real time.
		/// </summary>
		public static float step = 0.02f;
		public static bool quit;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string nextScene;

		public static void Register(string path, Object asset) {
			assets[path] = asset;
			roots.Remove(asset as GameObject);
		}

		// Starts afresh: every object goes, kept ones too, and the scene is built.
		public static void Boot(string scene) {
			roots.ForEach(root => root.kept = false);
			quit = false;
			Load(scene);
		}

		static void Load(string scene) {
			foreach (GameObject root in roots.Where(root => !root.kept).ToList()) Object.Destroy(root);
			scenes[scene]();
			roots.ToList().ForEach(Enable);
		}

		public static void Frame() {
			Time.deltaTime = step;
			Time.time += step;
			Send(null);
			Send("FixedUpdate");
			foreach (Rigidbody2D body in All<Rigidbody2D>()) {
				body.rotation += body.angularVelocity * step;
				body.angularVelocity /= 1 + step * body.angularDrag;
			}
			Send("Update");
			Resume(false);
			Resume(true);
			Input.before = Input.touching;
			if (nextScene != null) {
				string scene = nextScene;
				nextScene = null;
				Load(scene);
			}
		}

		static void Send(string message) {
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>()) {
				if (!behaviour.gameObject.activeInHierarchy) continue;
				if (!behaviour.started) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
				if (message != null) Call(behaviour, message);
			}
		}

		static void Resume(bool endOfFrame) {
			foreach (Coroutine coroutine in coroutines.ToList())
				if (coroutines.Contains(coroutine) && coroutine.Ready(endOfFrame)) coroutine.Step();
			coroutines.RemoveAll(coroutine => coroutine.done);
		}

		internal static void Enable(GameObject root) {
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>(root)) {
				if (behaviour.on || !behaviour.gameObject.activeInHierarchy) continue;
				if (!behaviour.awake) {
					behaviour.awake = true;
					Call(behaviour, "Awake");
				}
				if (behaviour.gameObject.activeInHierarchy) {
					behaviour.on = true;
					Call(behaviour, "OnEnable");
				}
			}
		}

		internal static void Disable(GameObject root) {
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>(root).Where(behaviour => behaviour.on)) {
				behaviour.on = false;
				coroutines.RemoveAll(coroutine => coroutine.owner == behaviour);
				Call(behaviour, "OnDisable");
			}
		}

		// Every T on the objects that are active in the hierarchy, parents before children.
		public static List<T> All<T>() {
			return roots.ToList().SelectMany(root => All<T>(root)).ToList();
		}

		static List<T> All<T>(GameObject root) {
			List<T> found = new List<T>();
			if (root.activeInHierarchy) {
				found.AddRange(root.components.OfType<T>());
				foreach (Transform child in root.transform.children.ToList()) found.AddRange(All<T>(child.gameObject));
			}
			return found;
		}

		// Calls a script's method by name as Unity sends a message; what it throws is logged.
		public static bool Call(MonoBehaviour behaviour, string method, params object[] args) {
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) return false;
			try {
				info.Invoke(behaviour, args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
			return true;
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool touching;
		internal static bool before;

		public static bool GetMouseButtonDown(int button) {
			// The button argument is ignored here, unlike Unity, which reads the given button.
			return touching && !before;
		}

		public static bool GetMouseButtonUp(int button) {
			return !touching && before;
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed size here, unlike Unity, which reports the device's screen.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
	}

	public static class QualitySettings {
		public static int vSyncCount;
	}

	public static class Application {
		public static int targetFrameRate;

		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class Handheld {
		public static void Vibrate() {
			Console.WriteLine("vibrate");
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			Object asset;
			Engine.assets.TryGetValue(path, out asset);
			return asset;
		}

		/// <summary>
		/// The type is ignored here, unlike Unity, which returns only an asset of that type.
		/// </summary>
		public static Object Load(string path, Type type) {
			return Load(path);
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path) as T;
		}

		/// <summary>
		/// Does nothing here, unlike Unity, which frees the asset.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) {
		}
	}

	// Kept as key=value lines in the file that the host names.
	public static class PlayerPrefs {
		static string path;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static void Load(string file) {
			path = file;
			values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
		}

		public static int GetInt(string key, int defaultValue) {
			string value;
			return values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value.ToString();
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void Save() {
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	// The request is made, and done, when the WWW is created; HttpClient takes its proxy from http_proxy.
	public class WWW {
		public string text;
		public string error;

		public WWW(string url) {
			try {
				using (HttpClient client = new HttpClient()) {
					HttpResponseMessage response = client.GetAsync(url).Result;
					text = response.Content.ReadAsStringAsync().Result;
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public static string EscapeURL(string s) {
			return System.Net.WebUtility.UrlEncode(s);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.nextScene = sceneName;
		}
	}
}
