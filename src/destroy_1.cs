/*
 * Back-to-map button: it resets nexttr and failtr, fires GameDestroy and sets Mynumber to 1. Its
 * own handler destroys goal_1 when that is assigned.
 */
using UnityEngine;

public class destroy_1 : MonoBehaviour
{
	public GameObject goal_1;
	void Start ()
	{
		GameEventManager.GameDestroy += GameDestroy;
	}
	
	void OnMouseDown ()
	{
		Next.nexttr = true;
		Fail.failtr = true;
		GameEventManager.TriggerGameDestroy();
		ScenesManage.Mynumber = 1;
	}
	
	void GameDestroy ()
	{
		if (goal_1 != null) {
			Destroy (goal_1.gameObject);
		}
	}
	
	void Update ()
	{
		
	}
	void OnDestroy ()
	{
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
