using UnityEngine;

public class toseventeenth : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Mynumber 3 hides every menu; thingsnumber picks level 17.
	/// </summary>
	void OnMouseDown () {
		ScenesManage.Mynumber = 3;
		things.thingsnumber = 17;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
