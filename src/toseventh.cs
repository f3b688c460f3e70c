using UnityEngine;

public class toseventh : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Mynumber 3 hides every menu; thingsnumber picks level 7.
	/// </summary>
	void OnMouseDown () {
		ScenesManage.Mynumber = 3;
		things.thingsnumber = 7;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
