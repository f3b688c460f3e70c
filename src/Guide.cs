/*
 * Replays the "Guider" animation on this object's animator every frame.
 */
using UnityEngine;

public class Guide : MonoBehaviour {

	private tk2dSpriteAnimator Myguider;

	void Start () 
	{
		Myguider = GetComponent <tk2dSpriteAnimator>();
	}

	private void Update () 
	{
		Myguider.Play ("Guider");
	}
}
