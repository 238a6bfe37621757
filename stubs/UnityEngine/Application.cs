// Stand-in for the Unity engine: Application, Time, Debug, Screen, Input and the other device-wide statics.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		static string root, persistent;

		// DR_PLATFORM names a RuntimePlatform; Android (what the game ships for) when unset
		public static RuntimePlatform platform
		{
			get
			{
				RuntimePlatform p;
				string s = Environment.GetEnvironmentVariable("DR_PLATFORM");
				return !string.IsNullOrEmpty(s) && Enum.TryParse(s, true, out p) ? p : RuntimePlatform.Android;
			}
		}

		/// <summary>
		/// Always false, even where Unity would report true inside its editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool runInBackground { get; set; }

		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;

		public static void LoadLevel(string name) { Host.LoadLevel(name, false, null); }
		public static void LoadLevelAdditive(string name) { Host.LoadLevel(name, true, null); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Host.LoadLevel(levelName, false, op);
			return op;
		}

		// the last address OpenURL was asked to open
		public static string lastOpenedURL { get; internal set; }

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			// Only records and prints the address, where Unity would have the device open it.
			Console.WriteLine("OpenURL " + url);
		}

		/// <summary>
		/// Only raises the flag; frames go on until the host program stops, where Unity ends the
		/// player.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; }

		// the folder that holds src/Assets: DR_PROJECT_ROOT, else found above the program or the current folder
		internal static string ProjectRoot
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("DR_PROJECT_ROOT");
				if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
				if (root != null) return root;
				foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets"))) return root = d.FullName;
				return root = Directory.GetCurrentDirectory();
			}
		}

		/// <summary>
		/// A plain folder under the project, unlike Unity on Android, which gives a jar: address
		/// inside the package.
		/// </summary>
		public static string streamingAssetsPath { get { return Path.Combine(ProjectRoot, "src", "Assets", "StreamingAssets"); } }

		// DR_PERSISTENT_PATH, else a folder in the temp folder
		public static string persistentDataPath
		{
			get
			{
				if (persistent != null) return persistent;
				string env = Environment.GetEnvironmentVariable("DR_PERSISTENT_PATH");
				persistent = !string.IsNullOrEmpty(env) ? env : Path.Combine(Path.GetTempPath(), "dr_persistent");
				Directory.CreateDirectory(persistent);
				return persistent;
			}
		}
	}

	public static class Time
	{
		static float m_timeScale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return m_timeScale; }
			set { m_timeScale = value; }
		}

		internal static void Advance(float step)
		{
			frameCount++;
			// Time moves by the fixed step given, not by real elapsed time as in Unity;
			// realtimeSinceStartup moves with it, unscaled.
			deltaTime = step * m_timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			m_timeScale = 1f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27, Menu = 319 }

	public static class Input
	{
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new IndexOutOfRangeException("Index out of bounds."); }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit { get; set; }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}

	public static class GUIUtility
	{
		internal static string systemCopyBuffer { get; set; } = "";
	}
}
