using UnityEngine;

/// <summary>
/// Clicking returns to the start screen because ScenesManage applies Mynumber 0 on its next Update.
/// </summary>
public class BacktoStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnMouseDown () {
		ScenesManage.Mynumber = 0;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
