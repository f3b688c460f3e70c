using UnityEngine;

public class tosixteenth : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Mynumber 3 hides every menu; thingsnumber picks level 16.
	/// </summary>
	void OnMouseDown () {
		ScenesManage.Mynumber = 3;
		things.thingsnumber = 16;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
