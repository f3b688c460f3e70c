// Stand-in for the Unity engine's runtime services (Time, Input, KeyCode, PlayerPrefs, Resources,
// Application, WaitForSeconds), with only the members the scripts in src/ call and the few a host
// needs. PlayerPrefs are kept in a plain text file, so progress survives a restart.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown (KeyCode key)
		{
			return Driver.keysDown.Contains (key);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>The file the values live in; the host may point it elsewhere.</summary>
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static int GetInt (string key)
		{
			int value;
			return Values ().TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Values () [key] = value;
			var lines = new List<string> ();
			foreach (var pair in values)
				lines.Add (pair.Key + "=" + pair.Value);
			File.WriteAllLines (path, lines);
		}

		static Dictionary<string, int> Values ()
		{
			if (values == null) {
				values = new Dictionary<string, int> ();
				if (File.Exists (path)) {
					foreach (string line in File.ReadAllLines (path)) {
						string[] parts = line.Split ('=');
						values [parts [0]] = int.Parse (parts [1]);
					}
				}
			}
			return values;
		}

		/// <summary>Drops what was read, so the next read comes from the file as after a restart.</summary>
		internal static void Forget ()
		{
			values = null;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		/// <summary>Host call: registers an asset under a name; it is not live until copied.</summary>
		public static void Register (string name, GameObject asset)
		{
			assets [name] = Driver.Asset (asset);
		}

		public static Object Load (string path)
		{
			Object asset;
			return assets.TryGetValue (path, out asset) ? asset : null;
		}
	}

	public static class Application
	{
		public static void Quit ()
		{
			Driver.Quit = true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
