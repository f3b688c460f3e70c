/*
 * Resets nexttr and failtr, fires GameDestroy, then sets thingsnumber back to numbertonext so the
 * same level is chosen again.
 */
using UnityEngine;

public class Resume : MonoBehaviour
{
	
	public static bool blackcontrol;
	
	void Start ()
	{
		blackcontrol = false;
	}
	
	void OnMouseDown ()
	{
		blackcontrol = true;
		Next.nexttr = true;
		Fail.failtr = true;
		GameEventManager.TriggerGameDestroy();
		things.thingsnumber = things.numbertonext;
	}
	
	void Update ()
	{
	}
}
