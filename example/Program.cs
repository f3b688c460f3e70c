using System;
using UnityEngine;

/// <summary>Starts the game and plays the commands typed on standard input, one a line.</summary>
public static class Program
{
	public static void Main ()
	{
		Game game = Game.Launch ();
		game.Held = () => Console.Write (game.Screen ());
		Console.Write (game.Screen ());
		string line;
		while (!Driver.Quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim ().Length == 0)
				continue;
			Console.WriteLine ("> " + line.Trim ());
			try {
				game.Do (line);
			} catch (ArgumentException e) {
				Console.WriteLine (e.Message);
			}
			Console.Write (game.Screen ());
		}
	}
}
