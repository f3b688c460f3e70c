/*
 * Next button, driven by the static nexttr: while nexttr is true it sits off-screen at y 6, and
 * when a level sets it false it moves to the origin.
 */
using UnityEngine;

public class Next : MonoBehaviour
{

	public Transform yournext;
	public static bool nexttr;
	
	void Start () { 
		GameEventManager.GameDestroy += GameDestroy;
		nexttr = true;

	}
	
	/// <summary>
	/// GameDestroy fires first so the current level clears its objects, then numbertonext goes up
	/// by one and is copied into thingsnumber to choose the next level.
	/// </summary>
	void OnMouseUp () {
		nexttr=true;
		GameEventManager.TriggerGameDestroy();
		things.numbertonext++;
		things.thingsnumber = things.numbertonext;
	}

	void Update ()//Update once per frame
	{
		if (nexttr) {
			yournext.transform.position = new Vector3 (0f, 6f, 0f);
		}
		if (!nexttr) {
			yournext.transform.position = new Vector3 (0f, 0f, 0f);}
		;
	}
	void GameDestroy () { 
	}

}
