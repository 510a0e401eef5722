// Stand-in for the Unity engine: application, logging, time, input, resources, JSON and player prefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer, WindowsPlayer, OSXPlayer }

	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Application {
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;
		public static string version { get { return Environment.GetEnvironmentVariable("APP_VERSION") ?? "1.0"; } }
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever the host, unlike Unity, which reports the
		/// platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
		public static void Quit() { Engine.quit = true; }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get {
				string id = Environment.GetEnvironmentVariable("DEVICE_ID");
				if (!string.IsNullOrEmpty(id))
					return id;
				// Without DEVICE_ID this stub hashes the machine and user names, unlike Unity,
				// which reads an id from the device.
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Screen {
		public static int sleepTimeout { get; set; } = -2;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Handheld {
		public static void Vibrate() { Console.Out.WriteLine("(vibrate)"); }
	}

	public static class Debug {
		static bool inCallback;

		static void Write(string message, string stackTrace, LogType type) {
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : "Error: ";
			Console.Out.WriteLine(prefix + message);
			Application.LogCallback cb = Application.logCallback;
			if (cb == null || inCallback)
				return;
			inCallback = true;
			try {
				cb(message, stackTrace, type);
			} catch (Exception e) {
				Console.Out.WriteLine("Error: log callback failed: " + e.Message);
			} finally {
				inCallback = false;
			}
		}

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		/// <summary>
		/// Log, warning and error give the callback an empty stack trace here, where Unity passes
		/// the caller's trace.
		/// </summary>
		public static void Log(object message) { Write(Text(message), "", LogType.Log); }
		public static void LogWarning(object message) { Write(Text(message), "", LogType.Warning); }
		public static void LogError(object message) { Write(Text(message), "", LogType.Error); }
		public static void LogException(Exception exception) {
			Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}
	}

	public static class Time {
		/// <summary>
		/// Here time is the frame count times a fixed frame time, not the real elapsed time that
		/// Unity reports.
		/// </summary>
		public static float time { get { return (float)(Engine.frame * (double)Engine.FrameTime); } }
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static int frameCount { get { return Engine.frame; } }
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Engine.keysNow.Contains(key); }
	}

	public static class Resources {
		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object {
			if (string.IsNullOrEmpty(path))
				return null;
			string full = Path.Combine(Root, path), dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			if (!Directory.Exists(dir))
				return null;
			foreach (string f in Directory.GetFiles(dir)) {
				if (Path.GetFileNameWithoutExtension(f) != file)
					continue;
				// Only Sprite and AudioClip load, as empty objects named by the whole path; Unity
				// loads any asset type and names it by its file.
				Object o = typeof(T).IsAssignableFrom(typeof(Sprite)) ? new Sprite() : typeof(T) == typeof(AudioClip) ? new AudioClip() : null;
				if (o is not null)
					o.name = path;
				return o as T;
			}
			return null;
		}
	}

	public static class JsonUtility {
		/// <summary>
		/// Serialization here also covers public properties, unlike Unity, which writes fields
		/// only.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options); }

		public static T FromJson<T>(string json) {
			if (string.IsNullOrEmpty(json))
				throw new ArgumentException("JSON parse error: The document is empty.");
			try {
				return JsonSerializer.Deserialize<T>(json, options);
			} catch (JsonException e) {
				throw new ArgumentException("JSON parse error: " + e.Message);
			}
		}
	}

	public static class PlayerPrefs {
		internal sealed class Store {
			public Dictionary<string, string> strings = new Dictionary<string, string>();
			public Dictionary<string, int> ints = new Dictionary<string, int>();
		}
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static Store store;

		static string FilePath {
			get {
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs.json") : p;
			}
		}

		static Store S {
			get {
				if (store == null) {
					try {
						if (File.Exists(FilePath))
							store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options);
					} catch (Exception e) {
						Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message);
					}
					store ??= new Store();
					store.strings ??= new Dictionary<string, string>();
					store.ints ??= new Dictionary<string, int>();
				}
				return store;
			}
		}

		public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		/// <summary>
		/// Every set or delete writes the file at once, where Unity writes on Save or on quit.
		/// </summary>
		public static void SetString(string key, string value) {
			S.ints.Remove(key);
			S.strings[key] = value ?? "";
			Save();
		}
		public static void SetInt(string key, int value) {
			S.strings.Remove(key);
			S.ints[key] = value;
			Save();
		}
		public static bool HasKey(string key) { return S.strings.ContainsKey(key) || S.ints.ContainsKey(key); }
		public static void DeleteKey(string key) {
			S.strings.Remove(key);
			S.ints.Remove(key);
			Save();
		}
		public static void DeleteAll() {
			S.strings.Clear();
			S.ints.Clear();
			Save();
		}
		public static void Save() {
			try {
				string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
				Directory.CreateDirectory(dir);
				File.WriteAllText(FilePath, JsonSerializer.Serialize(S, options));
			} catch (Exception e) {
				Debug.LogWarning("PlayerPrefs: could not write " + FilePath + ": " + e.Message);
			}
		}
		internal static void Unload() { store = null; }
	}
}
