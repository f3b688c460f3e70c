/*
 * Keeps the fail panel off-screen at y -6 while the static failtr is true and at the origin once a
 * level sets it false.
 */
using UnityEngine;

public class Fail : MonoBehaviour
{
	private Transform yourfail;
	public static bool failtr;

	void Start ()//initial
	{
		yourfail = GetComponent<Transform> ();
		failtr = true;
	}

	void Update ()//Update once per frame
	{
		if (failtr) {
			yourfail.position = new Vector3 (0f, -6f, 0f);
		}
		if (!failtr) {
			yourfail.position = new Vector3 (0f, 0f, 0f);}
		;
	}
}
