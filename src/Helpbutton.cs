using UnityEngine;

public class Helpbutton : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	void OnMouseUp ()
	{
		// Mynumber 2 shows the help screen on ScenesManage's next Update.
		ScenesManage.Mynumber = 2;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
