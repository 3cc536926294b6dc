// Stand-in for the Unity engine: application, time, settings storage, resources, log, and the device
// calls (vibration, the Android bridge), which print a line and record it in Engine.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; } = "";
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(levelName); }
		public static void OpenURL(string url) { Engine.Print("URL opened: " + url); }

		public static void Quit()
		{
			Engine.Print("Application quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Time
	{
		internal static int frameCount;
		public static float deltaTime { get { return Engine.FrameTime; } }
		/// <summary>
		/// Here time is the frame count times a fixed frame time, and realtimeSinceStartup equals
		/// it. In Unity both are measured, and realtimeSinceStartup keeps running when timeScale is
		/// 0.
		/// </summary>
		public static float time { get { return frameCount * Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return time; } }
	}

	/** Kept in memory; the host may load them from a file and save them to it. */
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		/** Host: one line a key: type, key and value, tab-separated. */
		public static void SaveFile(string path)
		{
			File.WriteAllLines(path, values.Select(v => (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + v.Key + "\t"
				+ (v.Value is float ? ((float)v.Value).ToString("R", CultureInfo.InvariantCulture) : v.Value.ToString())));
		}

		public static void LoadFile(string path)
		{
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				if (part[0] == "int")
					SetInt(part[1], int.Parse(part[2]));
				else if (part[0] == "float")
					SetFloat(part[1], float.Parse(part[2], CultureInfo.InvariantCulture));
				else
					SetString(part[1], part[2]);
			}
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { Object asset; return assets.TryGetValue(path, out asset) ? asset : null; }

		/** Host: the asset that Load returns for a path. */
		public static void Register(string path, Object asset) { assets[path] = asset; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("Debug: " + message); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("Vibrate"); }
	}

	/** The Java side of Android, standing for the vibrator service: calls are printed. */
	public class AndroidJavaObject
	{
		readonly string name;
		public AndroidJavaObject(string name) { this.name = name; }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
		public T Call<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(args.Length > 0 ? args[0].ToString() : methodName); }

		public void Call(string methodName, params object[] args)
		{
			Engine.Print("Android: " + name + "." + methodName + "(" + string.Join(", ", args.Select(a => a is Array ? "[" + string.Join(", ", ((Array)a).Cast<object>()) + "]" : a)) + ")");
		}
	}

	/** As in Unity, there is no Java to reach off Android. */
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
			if (Application.platform != RuntimePlatform.Android)
				throw new InvalidOperationException("AndroidJavaClass " + className + ": Java is there only on Android");
		}
	}
}
