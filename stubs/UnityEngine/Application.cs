// Stand-in for the Unity engine's application and device services (Application, PlayerPrefs, Time, Debug,
// Handheld, Screen, WWW): what a person would notice is printed as it happens, and PlayerPrefs are kept
// in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The folder named by TANK_BATTLE_DATA, else one under the user's local data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("TANK_BATTLE_DATA")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tank-battle");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			Engine.Load(name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[url] " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			Engine.quitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, string> prefs;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static bool HasKey(string key)
		{
			return Prefs.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return HasKey(key) ? int.Parse(Prefs[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0F)
		{
			return HasKey(key) ? float.Parse(Prefs[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
			File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Time
	{
		/// <summary>0 holds the game: frames still run, but game time, Invoke and delayed Destroy stand still.</summary>
		public static float timeScale = 1F;

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[log] " + message);
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Console.WriteLine("[vibrate]");
		}
	}

	/// <summary>A landscape phone screen.</summary>
	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class WWW
	{
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
