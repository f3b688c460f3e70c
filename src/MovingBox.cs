/*
 * Reacts to the heavy box instead of Boom. When Boom.Myboomtime is set and box1X/box1Y is within
 * about 1.41 units (squared distance under 2), it tweens over one second to a fixed point. It then
 * plays "boom", briefly re-arms Myboomtime and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class MovingBox : MonoBehaviour {

	public static float box2X,box2Y;

	tk2dSpriteAnimator BZ;
    // Use this for initialization
    void Start ()
    {
        BZ = GetComponent<tk2dSpriteAnimator>();
		GameEventManager.GameDestroy += GameDestroy;
    }

    void Update ()
    {
        box2X = transform.position.x;
        box2Y = transform.position.y;
        // box1X and box1Y are static, so they keep their last values after the heavy box is gone.
        if ((HeavyBox.box1X - box2X) * (HeavyBox.box1X - box2X) + (HeavyBox.box1Y - box2Y) * (HeavyBox.box1Y - box2Y) < 2f && Boom.Myboomtime)
        {
            iTween.MoveTo(gameObject, new Vector3(0.5685f, 1.661849f,0f), 1f);
            Boom.Myboomtime = false;
            StartCoroutine(mybox());
        }
    }
    IEnumerator mybox()
    {
        yield return new WaitForSeconds(0.6f);
        BZ.Play("boom");
        Boom.boommusic = true;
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
