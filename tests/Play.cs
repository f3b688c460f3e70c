using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One engine and one set of game statics per process: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game through the example's scene, as a fresh process would.</summary>
static class Play
{
	public static string NewPrefs ()
	{
		return Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".txt");
	}

	/// <summary>A restart: the scripts' statics back to their first values, the scene built anew.</summary>
	public static Game Launch (string prefs = null, float width = 1136f, float height = 640f)
	{
		foreach (Type type in typeof(things).Assembly.GetTypes ()) {
			foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
			}
		}
		PlayerPrefs.path = prefs ?? NewPrefs ();
		return Game.Launch (width, height);
	}

	/// <summary>Launches and picks level n on the map; its controller has started.</summary>
	public static Game Level (int n, string prefs = null)
	{
		Game game = Launch (prefs);
		game.Click ("start");
		game.Click ("level" + n);
		return game;
	}

	public static T Live<T> () where T : Component
	{
		return Driver.Objects.Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
	}

	public static int Count (string name)
	{
		return Driver.Objects.Count (o => o.name == name);
	}

	public static string Text (Game game, string name)
	{
		return game.Find (name).GetComponent<tk2dTextMesh> ().text;
	}

	/// <summary>The seconds the level's clock shows.</summary>
	public static float Clock (Game game)
	{
		return float.Parse (Text (game, "time").Substring ("time:".Length), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>A panel is shown when it has come to the middle of the screen.</summary>
	public static bool Shown (Game game, string name)
	{
		return game.Find (name).transform.position.y == 0f;
	}
}
