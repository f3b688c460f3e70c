// Stand-in for the iTween animation library: MoveTo really moves an object to a point over that
// many seconds of game time, in a straight line; a new move of the same object replaces the old,
// and Stop ends it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class iTween
{
	class Move
	{
		public Vector3 from;
		public Vector3 to;
		public float time;
		public float elapsed;
	}

	static readonly Dictionary<GameObject, Move> moves = new Dictionary<GameObject, Move> ();

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		if (time <= 0f) {
			moves.Remove (target);
			target.transform.position = position;
			return;
		}
		moves [target] = new Move { from = target.transform.position, to = position, time = time };
	}

	/// <summary>Ends the object's move where it is.</summary>
	public static void Stop (GameObject target)
	{
		moves.Remove (target);
	}

	internal static void Clear ()
	{
		moves.Clear ();
	}

	/// <summary>Called by the stand-in engine once a frame.</summary>
	internal static void Advance (float step)
	{
		foreach (var pair in moves.ToList ()) {
			if (pair.Key == null) {
				moves.Remove (pair.Key);
				continue;
			}
			if (!pair.Key.activeInHierarchy)
				continue;
			Move move = pair.Value;
			move.elapsed += step;
			float done = System.Math.Min (1f, move.elapsed / move.time);
			pair.Key.transform.position = move.from + (move.to - move.from) * done;
			if (done >= 1f)
				moves.Remove (pair.Key);
		}
	}
}
