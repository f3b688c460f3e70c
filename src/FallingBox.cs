/*
 * Publishes this box's position in static fields each frame. While Boom.Myboomtime is set and
 * Boom.boomX/boomY is near, it pushes the box up, plays its "boom" animation and destroys it.
 * GameDestroy resets the shared flags and removes the box.
 */
using UnityEngine;
using System.Collections;

public class FallingBox : MonoBehaviour
{

    public static float boxX=0, boxY;
    tk2dSpriteAnimator BZ;
    public static bool boxtime;

    void Start()
    {
        BZ = GetComponent<tk2dSpriteAnimator>();
		GameEventManager.GameDestroy += GameDestroy;
    }

    void Update()
    {
        boxX = transform.position.x;
        boxY = transform.position.y;
        // A squared distance under 3 means within about 1.73 units. Clearing Myboomtime straight
        // away lets only one box react to that trigger.
        if ((Boom.boomX - boxX) * (Boom.boomX - boxX) + (Boom.boomY - boxY) * (Boom.boomY - boxY) < 3f && Boom.Myboomtime)
        {
            rigidbody.AddForce(Vector3.up * 500f);
            Boom.Myboomtime = false;
            StartCoroutine(mybox());
        }
    }
    IEnumerator mybox()
    {
        yield return new WaitForSeconds(0.7f);
        BZ.Play("boom");
        Boom.boommusic = true;
        boxtime = true;
        yield return new WaitForSeconds(0.3f);
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    void GameDestroy()
    {
        Boom.boommusic = false;
        boxtime = false;
        if (this != null)
        {
            Destroy(gameObject);
        }
    }
}
