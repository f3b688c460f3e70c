using UnityEngine;
using System.Collections;

public class BlockFive : MonoBehaviour
{
	public static float box5X = 0;
	public static float box5Y;
	private tk2dSpriteAnimator BZ5;
	public tk2dSpriteAnimator sideBoxRight;
	public tk2dSpriteAnimator sideBoxLeft;
	
	public static bool secondkillaim1;
	public static bool secondkillaim2;
	// Use this for initialization
	void Start ()
	{
		BZ5 = GetComponent<tk2dSpriteAnimator> ();
		GameEventManager.GameDestroy += GameDestroy;
	}

	// Update is called once per frame
	void Update ()
	{
		box5X = transform.position.x;
		box5Y = transform.position.y;
		// Squared distance below 3 means the bomb is within about 1.73 units. Myboomtime is
		// cleared right after, so one explosion triggers this block only once.
		if ((Boom.boomX - box5X) * (Boom.boomX - box5X) + (Boom.boomY - box5Y) * (Boom.boomY - box5Y) < 3f && Boom.Myboomtime) {
			iTween.MoveTo (gameObject, new Vector3 (0.4510671f, 1.471903f, 0f), 0.8f);
			Boom.Myboomtime = false;
			StartCoroutine (mybox5 ());
		}
	}

	/// <summary>
	/// A timed sequence: explode the block, push the side boxes out, blow them up, then hide all
	/// three and mark both aims killed.
	/// </summary>
	IEnumerator mybox5 ()//按照时间不需要判断，到时间就检测炸弹
	{
		yield return new WaitForSeconds (0.5f);
		BZ5.Play ("boom");
		Boom.boommusic = true;
		// The right box is sent to x -4 and the left box to x 4. These targets are swapped
		// relative to the names.
		iTween.MoveTo (sideBoxRight.gameObject, new Vector3 (-4f, 0.9372591f, 0f), 0.5f);
		iTween.MoveTo (sideBoxLeft.gameObject, new Vector3 (4f, 0.9372591f, 0f), 0.5f);
		yield return new WaitForSeconds (0.1f);
		// Moved off-screen to y 6 before deactivation, so the sprite vanishes as soon as the blast
		// starts. The block's move is stopped first, or it would carry the block back.
		iTween.Stop (BZ5.gameObject);
		BZ5.transform.position = new Vector3 (0f, 6f, 0f);
		yield return new WaitForSeconds (0.1f);
		sideBoxRight.Play ("boom");
		sideBoxLeft.Play ("boom");
		Boom.boommusic = true;
		yield return new WaitForSeconds (0.3f);
		sideBoxRight.gameObject.SetActive (false);
		sideBoxLeft.gameObject.SetActive (false);
		BZ5.gameObject.SetActive (false);
		// Set only after all three objects are hidden.
		secondkillaim1 = true;
		secondkillaim2 = true;
	}
	void GameDestroy () {
		Boom.boommusic = false;
		secondkillaim1 = false;
		secondkillaim2 = false;
		// The subscription ends in OnDestroy, so this runs only while the block is alive.
		if (this != null) {
			Destroy (gameObject);
		}
	}
	void OnDestroy () {
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
