using UnityEngine;
/// <summary>
/// Global hub for game events. Each Trigger does nothing when no one is subscribed.
/// </summary>
public static class GameEventManager
{
	/// <summary>
	/// Subscribers register in Start. The level controllers, the map button, the targets, BlockFive,
	/// ice and IceBlockTen unsubscribe in OnDestroy; other destroyed listeners stay in the invocation
	/// list, which is why handlers guard with null checks.
	/// </summary>
	public delegate void GameEvent(); 
	public static event GameEvent GameOver;
	public static event GameEvent GameStart;
	public static event GameEvent GameDestroy;
	public static event GameEvent GameMusicbegin;
	/// <summary>
	/// Raises GameStart.
	/// </summary>
	public static void TriggerGameStart() { 
		if(GameStart!=null)
			GameStart.Invoke();
	}
	public static void TriggerMusicbegin() { 
		if(GameMusicbegin!=null)
			GameMusicbegin.Invoke();
	}
	public static void TriggerGameOver() { 
		if(GameOver!=null)
			GameOver.Invoke();
	}
	/// <summary>
	/// Fired on retry, next level and return to map. Every level object subscribed to it removes
	/// itself.
	/// </summary>
	public static void TriggerGameDestroy() { 
		if(GameDestroy!=null)
			GameDestroy.Invoke();
	}
}
