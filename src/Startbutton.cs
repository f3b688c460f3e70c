using UnityEngine;

public class Startbutton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnMouseUp ()
	{
		// Mynumber 1 opens the level map.
		ScenesManage.Mynumber = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
