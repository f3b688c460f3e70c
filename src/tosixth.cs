using UnityEngine;

public class tosixth : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Mynumber 3 hides every menu; thingsnumber picks level 6.
	/// </summary>
	void OnMouseDown () {
		ScenesManage.Mynumber = 3;
		things.thingsnumber = 6;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
