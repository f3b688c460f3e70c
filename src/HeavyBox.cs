/*
 * Works like the falling box, but with a 1400 upward push and a 0.6-second delay. Before
 * destroying itself it sets Boom.Myboomtime true again for 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class HeavyBox : MonoBehaviour {

    public static float box1X,box1Y;
    tk2dSpriteAnimator BZ;
	void Start () 
	{
        BZ = GetComponent<tk2dSpriteAnimator>();
		GameEventManager.GameDestroy += GameDestroy;
		
	}
	
	
	void Update () {
        box1X = transform.position.x;
        box1Y = transform.position.y;
        if ((Boom.boomX - box1X) * (Boom.boomX - box1X) + (Boom.boomY - box1Y) * (Boom.boomY - box1Y) < 3f && Boom.Myboomtime)
        {
            rigidbody.AddForce(Vector3.up * 1400f);
            Boom.Myboomtime = false;
            StartCoroutine(mybox());
        }
	}
    IEnumerator mybox()
    {
        yield return new WaitForSeconds(0.6f);
        BZ.Play("boom");
        Boom.boommusic = true;
        // Re-arming the flag for this window lets MovingBox react to this blast, since it tests
        // its distance to box1X/box1Y while the flag is true.
        Boom.Myboomtime = true;
        yield return new WaitForSeconds(0.3f);
        Boom.Myboomtime = false;
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }
	
	void GameDestroy()
	{
		Boom.boommusic = false;
		if (this != null)
		{
			Destroy(gameObject);
		}
	}
}
