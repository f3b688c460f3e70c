using UnityEngine;

public class share : MonoBehaviour
{
	/// <summary>
	/// true parks the share button off-screen at (3, 6). Every level teardown hides it again.
	/// </summary>
	public static bool sharetr;
	// Use this for initialization
	void Start ()
	{
		GameEventManager.GameDestroy += GameDestroy;
		sharetr = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (sharetr) {
			transform.position = new Vector3 (3f, 6f, 0f);
		}
		if (!sharetr) {
			transform.position = new Vector3 (0f, 0f, 0f);
		}
	}
	void GameDestroy () { 
		sharetr = true;
	}
}
