using UnityEngine;

/// <summary>
/// Shows the level map (Mynumber 1) and sets thingsnumber to 2.
/// </summary>
public class Backtomap : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnMouseDown () {
		ScenesManage.Mynumber = 1;
		things.thingsnumber = 2;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
