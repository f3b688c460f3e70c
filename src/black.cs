/*
 * Parks the object at y = 7. When Resume.blackcontrol is raised, it clears the flag, slides to the
 * origin in 0.4 s, then moves back up in 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class black : MonoBehaviour {

	private Transform myblack; 

	void Start () 
	{
		myblack = GetComponent <Transform>();
		transform.position = new Vector3(0,7,0);
	}
	
	private void Update () 
	{
		if (Resume.blackcontrol) 
		{
			Resume.blackcontrol = false;
			iTween.MoveTo(gameObject,new Vector3(0,0,0),0.4f);
			StartCoroutine (weiyi());
		}
	}
	private IEnumerator weiyi()
	{
		yield return new WaitForSeconds (0.4f);
		iTween.MoveTo(gameObject,new Vector3(0,7,0),0.5f);
	}
}
