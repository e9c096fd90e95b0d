// Stand-in for the Unity engine (UnityEngine): Application, PlayerPrefs, Resources, Debug, Time, Screen,
// Input, SystemInfo and the enums and attributes that the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum Space { World, Self }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Application
	{
		static string dataPath;
		/// <summary>
		/// Here it stays empty until the host loads a level, unlike Unity, where it names the scene
		/// that is open at launch. Program waits for it to become non-empty.
		/// </summary>
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static bool runInBackground;
		public static int targetFrameRate;
		/// <summary>
		/// This is a writable field here, so a run can start offline; Unity's property is
		/// read-only.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					dataPath = Path.Combine(Path.GetTempPath(), "HollywoodDomino");
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
			// Unity's persistentDataPath cannot be set. This setter also creates the folder.
			set { dataPath = value; Directory.CreateDirectory(value); }
		}

		// applied at the end of the frame, by the frame loop
		public static void LoadLevel(string name) { Host.pendingLevel = name; }

		/// <summary>
		/// This only raises Host.QuitRequested and the run goes on, unlike a Unity player, which
		/// closes.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; }

		// there is no screen to read: a blank 1×1 PNG stands in for the picture
		public static void CaptureScreenshot(string fileName)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, fileName), Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/x8AAwMCAO+ip1sAAAAASUVORK5CYII="));
		}

		internal static void Reset()
		{
			loadedLevelName = string.Empty;
			runInBackground = false;
			targetFrameRate = 0;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	// kept in memory, saved to a file in persistentDataPath and read back on first use
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values)
				lines.Add(Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty));
			File.WriteAllLines(FilePath, lines);
		}

		// forgets the settings, in memory and on disk
		internal static void Reset()
		{
			values = new Dictionary<string, string>();
			if (File.Exists(FilePath)) File.Delete(FilePath);
		}
	}

	public static class Resources
	{
		// the prefab that the host registered under that name, else null as for a missing asset
		public static Object Load(string path) { return Host.Prefab(path); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1536;
		public static int height = 2048;
		public static int sleepTimeout;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class SystemInfo
	{
		// stable on a machine
		public static string deviceUniqueIdentifier
		{
			get { return MD5Test.Md5Sum(Environment.MachineName + Environment.UserName); }
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here: unlike in Unity, adding the script adds no required component.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
