/*
 * Shows the start, guide or help screen according to the static Mynumber, which the buttons set.
 * Update applies it again every frame, stores Time.time in Yourtime and quits when Escape is
 * pressed.
 */
using UnityEngine;

public class ScenesManage : MonoBehaviour
{
	public static int Mynumber = 0;
	public GameObject Mystart;
	public GameObject Myguide;
	public GameObject Myhelp;
	public static float Yourtime;
	
	void Start ()
	{
		UmengController.Instance.InitUmeng();
		Mystart.SetActive (true);
		Myguide.SetActive (false);
		Myhelp.SetActive (false);
	}
	public void Scenenumber ()
	{
		switch (Mynumber) {
		case 0:
			Mystart.SetActive (true);
			Myguide.SetActive (false);
			Myhelp.SetActive (false);
			break;
		case 1:
			Mystart.SetActive (false);
			Myguide.SetActive (true);
			Myhelp.SetActive (false);
			break;
		case 2:
			Mystart.SetActive (false);
			Myguide.SetActive (false);
			Myhelp.SetActive (true);
			break;
		// Case 3 hides all three screens for level play. Any value outside 0 to 3 leaves them as
		// they are.
		case 3:
			Mystart.SetActive (false);
			Myguide.SetActive (false);
			Myhelp.SetActive (false);
			break;
		default:
			break;}
	}
	void OnMouseUpAsButton ()
	{
	}

	void Update ()
	{	
		// Levels read Yourtime as their start time for the countdown.
		Yourtime = Time.time;
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
		Scenenumber ();
	}
}
