// A stand-in for the Unity engine: time, screen, application, preferences, resources, log, sound and the Java bridge.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static int sleepTimeout { get; set; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>A desktop player on this machine, unless the host says it runs as a phone.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		/// <summary>Set once Quit was called; the host stops. As Unity does, quitting saves the PlayerPrefs in use.</summary>
		public static bool quitRequested { get; internal set; }

		public static void Quit()
		{
			Console.WriteLine("Quit");
			PlayerPrefs.SaveOnQuit();
			quitRequested = true;
		}

		public static void LoadLevel(string name) { Console.WriteLine("LoadLevel: " + name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	/// <summary>A key=value text file named by UNITY_PLAYERPREFS, else playerprefs.txt; read at first use, written by Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string path
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int eq = line.LastIndexOf('=');
							int v;
							if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v)) values[line.Substring(0, eq)] = v;
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : 0;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}

		internal static void SaveOnQuit()
		{
			if (values != null) Save();
		}

		internal static void Forget() { values = null; }
	}

	public static class Resources
	{
		/// <summary>The game's art is not in this project: a blank 64 x 64 placeholder named by the path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			return new Texture2D(64, 64) { name = path };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;

		public void Play() { Console.WriteLine("play: " + (clip is null ? "" : clip.name)); }
		public void Stop() { Console.WriteLine("stop: " + (clip is null ? "" : clip.name)); }
	}

	/// <summary>Only java.util.Locale's getDefault and getCountry; anything else throws, as with no Java.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;

		internal AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string methodName)
		{
			if (className == "java.util.Locale" && methodName == "getCountry")
			{
				// The country of this machine's locale, from LANG: fr_FR.UTF-8 gives FR.
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				int start = lang.IndexOf('_');
				string country = start < 0 ? "" : lang.Substring(start + 1).Split('.', '@')[0];
				return (T)(object)country;
			}
			throw new InvalidOperationException("No Java: " + className + "." + methodName);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T CallStatic<T>(string methodName)
		{
			if (className == "java.util.Locale" && methodName == "getDefault")
				return (T)(object)new AndroidJavaObject(className);
			throw new InvalidOperationException("No Java: " + className + "." + methodName);
		}
	}
}
