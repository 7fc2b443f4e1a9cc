// Stand-in for the Unity engine (UnityEngine): time, input, the application, the device's Java side, logging and
// PlayerPrefs (in a file when the host names one, else in memory). The device prints `android: CLASS.METHOD(args)`;
// Application.Quit prints `quit`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		/// <summary>True in the frame in which the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.pressed.Contains(key); }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public class AndroidJavaClass : IDisposable
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			var shown = args.Select(a => a.ToString().Replace("\n", "\\n").Replace("\r", "\\r"));
			Console.WriteLine("android: " + className + "." + methodName + "(" + string.Join(", ", shown) + ")");
		}

		public void Dispose() { }
	}

	public static class Debug
	{
		/// <summary>A development build.</summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { LogFormat(format, args); }
		public static void LogErrorFormat(string format, params object[] args) { LogFormat(format, args); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>Host side: forgets the values, then keeps them in this file (null: in memory only) and reads what it holds.</summary>
		public static void UseFile(string path)
		{
			values.Clear();
			file = path;
			if (file == null || !File.Exists(file)) return;
			foreach (var entry in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject()) {
				values[entry.Name] = entry.Value.ValueKind == JsonValueKind.Number ? entry.Value.GetInt32() : entry.Value.GetString();
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		static void Save() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values)); }
	}
}
