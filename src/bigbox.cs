/*
 * Reacts to a nearby active explosion in Boom without moving. It consumes the explosion flag at
 * once, then after 0.5 s plays "boom" and sets BlockFive.secondkillaim1 and the music flag. It
 * deactivates itself 0.3 s later, and GameDestroy destroys it on teardown.
 */
using UnityEngine;
using System.Collections;

public class bigbox : MonoBehaviour
{
    float bigX, bigY;
    private tk2dSpriteAnimator bigboom;
    void Start()
    {
        bigboom = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
    }
    IEnumerator mybig()
    {
        yield return new WaitForSeconds(0.5f);
        bigboom.Play("boom");
        BlockFive.secondkillaim1 = true;
        Boom.boommusic = true;

        yield return new WaitForSeconds(0.3f);

        gameObject.SetActive(false);
    }

    void Update()
    {
        bigX = transform.position.x;
        bigY = transform.position.y;
        // Squared distance under 3, about 1.73 units. For example, an offset of (1.2, 1.2) gives
        // 2.88, which triggers.
        if ((Boom.boomX - bigX) * (Boom.boomX - bigX) + (Boom.boomY - bigY) * (Boom.boomY - bigY) < 3f&&Boom.Myboomtime)
        {

           
            Boom.Myboomtime=false;
            StartCoroutine(mybig());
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
