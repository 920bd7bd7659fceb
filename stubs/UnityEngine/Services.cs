// Stand-in for UnityEngine's Time, Input, Resources, Application, AsyncOperation, PlayerPrefs and Debug
// (engine not available here). The host sets the input state and registers resources and levels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The game clock, advanced by Engine.Frame.
	/// </summary>
	public static class Time
	{
		public static float time, deltaTime, smoothDeltaTime, timeSinceLevelLoad, unscaledTime;
		public static float timeScale = 1;
		public static int frameCount;
		private static float levelStart;

		internal static void Advance (float delta)
		{
			frameCount++;
			unscaledTime += delta;
			deltaTime = smoothDeltaTime = delta * timeScale;
			time += deltaTime;
			timeSinceLevelLoad = time - levelStart;
		}

		internal static void LevelLoaded () { levelStart = time; timeSinceLevelLoad = 0; }

		internal static void Reset () { time = deltaTime = smoothDeltaTime = timeSinceLevelLoad = unscaledTime = levelStart = 0; timeScale = 1; frameCount = 0; }
	}

	/// <summary>
	/// Input state held for the host: keys, mouse buttons and named axes; Down / Up last one frame.
	/// </summary>
	public static class Input
	{
		private static readonly HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		/// <summary>Stand-in only: the host holds or releases a key, a mouse button ("mouse 0") or a named button.</summary>
		public static void Set (string name, bool down) { if (down) held.Add(name); else held.Remove(name); }

		/// <summary>Stand-in only: the host sets a named axis.</summary>
		public static void SetAxis (string name, float value) { axes[name] = value; }

		internal static void EndFrame () { before.Clear(); before.UnionWith(held); }

		internal static void Reset () { held.Clear(); before.Clear(); axes.Clear(); mousePosition = Vector3.zero; }

		public static bool GetKey (KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown (KeyCode key) { return Down(key.ToString()); }
		public static bool GetKeyUp (KeyCode key) { return Up(key.ToString()); }
		public static bool GetMouseButton (int button) { return held.Contains("mouse " + button); }
		public static bool GetMouseButtonDown (int button) { return Down("mouse " + button); }
		public static bool GetButton (string name) { return held.Contains(name); }
		public static bool GetButtonDown (string name) { return Down(name); }
		public static bool GetButtonUp (string name) { return Up(name); }
		public static float GetAxis (string name) { return GetAxisRaw(name); }

		public static float GetAxisRaw (string name)
		{
			return axes.TryGetValue(name, out float value) ? value : held.Contains(name) ? 1 : 0;
		}

		private static bool Down (string name) { return held.Contains(name) && !before.Contains(name); }
		private static bool Up (string name) { return !held.Contains(name) && before.Contains(name); }
	}

	/// <summary>
	/// Assets registered by the host under a path, found by Load and LoadAll.
	/// </summary>
	public static class Resources
	{
		private static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		/// <summary>Stand-in only: registers an asset (a prefab made with GameObject.CreatePrefab, a ScriptableObject, a clip) under a folder path.</summary>
		public static void Register (string path, Object asset) { assets.Add(new KeyValuePair<string, Object>(path.Trim('/'), asset)); }

		/// <summary>Stand-in only: forgets every registered asset.</summary>
		public static void Clear () { assets.Clear(); }

		private static Object As (Object asset, Type type)
		{
			if (type.IsInstanceOfType(asset)) return asset;
			return asset is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		public static Object[] LoadAll (string path, Type type)
		{
			path = path.Trim('/');
			return assets.Where(a => a.Key == path || a.Key.StartsWith(path + "/") || path == "")
				.Select(a => As(a.Value, type)).Where(a => a != null).ToArray();
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor,
		IPhonePlayer, Android, LinuxPlayer
	}

	/// <summary>
	/// The running player: platform, and levels that the host registered as scene builders.
	/// </summary>
	public static class Application
	{
		private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isPlaying = true;
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";

		/// <summary>Stand-in only: registers the code that builds a level.</summary>
		public static void RegisterLevel (string name, Action build) { levels[name] = build; }

		/// <summary>
		/// Replaces the scene: destroys what was not kept on load, then builds the level.
		/// </summary>
		public static void LoadLevel (string name)
		{
			foreach (GameObject go in Engine.Scene().Where(go => go.transform.parent == null && !go.keepOnLoad)) Engine.DestroyNow(go);
			Build(name);
		}

		private static void Build (string name)
		{
			if (!levels.TryGetValue(name, out Action build)) { Debug.LogError("Level '" + name + "' is not registered"); return; }
			loadedLevelName = name;
			Time.LevelLoaded();
			build();
		}

		/// <summary>
		/// Adds the level to the scene at the end of the next frame.
		/// </summary>
		public static AsyncOperation LoadLevelAdditiveAsync (string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Engine.StartCoroutine(Loader(), Loading(operation, name));
			return operation;
		}

		private static MonoBehaviour loader;

		private static MonoBehaviour Loader ()
		{
			if (!loader) { loader = new GameObject("Level Loader").AddComponent<MonoBehaviour>(); Object.DontDestroyOnLoad(loader); }
			return loader;
		}

		private static System.Collections.IEnumerator Loading (AsyncOperation operation, string name)
		{
			operation.progress = 0.9f;
			yield return null;
			while (!operation.allowSceneActivation) yield return null;
			Build(name);
			operation.progress = 1;
			operation.isDone = true;
		}

		public static void OpenURL (string url) { Debug.Log("OpenURL " + url); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	/// <summary>
	/// Saved preferences, kept in a file (path settable by the host).
	/// </summary>
	public static class PlayerPrefs
	{
		/// <summary>Stand-in only: the file the preferences live in.</summary>
		public static string path = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(path)) foreach (string line in File.ReadAllLines(path)) { int i = line.IndexOf('='); values[line.Substring(0, i)] = line.Substring(i + 1); }
				}
				return values;
			}
		}

		/// <summary>Stand-in only: forgets the loaded values so the next read comes from the file.</summary>
		public static void Reload () { values = null; }

		public static int GetInt (string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }

		public static void SetInt (string key, int value) { Values[key] = value.ToString(); Save(); }

		public static void Save () { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	/// <summary>
	/// Logs to the console.
	/// </summary>
	public static class Debug
	{
		public static void Log (object message, Object context = null) { Console.WriteLine(message); }
		public static void LogWarning (object message, Object context = null) { Console.WriteLine("Warning: " + message); }
		public static void LogError (object message, Object context = null) { Console.Error.WriteLine("Error: " + message); }
		public static void DrawLine (Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
		public static void Break () { Log("Break"); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool lockCursor;
	}
}
