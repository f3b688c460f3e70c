/*
 * Each click flips the static open flag, and audiocontrol mutes or unmutes from it.
 */
using UnityEngine;

public class musicopen : MonoBehaviour
{
	
	public static bool open;
	
	void Start ()
	{
		open = true;
	}
	
	void OnMouseDown ()
	{
		if (open) {
			open = false;
		} else {
			open = true;}
			;
	}
	
	void Update ()
	{
	}
	}
