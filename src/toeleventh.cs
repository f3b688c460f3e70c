using UnityEngine;

public class toeleventh : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Mynumber 3 hides every menu; thingsnumber picks level 11.
	/// </summary>
	void OnMouseDown () {
		ScenesManage.Mynumber = 3;
		things.thingsnumber = 11;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
