/*
 * Reacts to a nearby active explosion in Boom the same way BoomTriggeredMover does. The
 * differences are that it moves to another fixed point and sets BlockFive.secondkillaim2 before
 * hiding itself.
 */
using UnityEngine;
using System.Collections;



public class BoomTriggeredMoverAlt : MonoBehaviour
{
    float box7X;
    float box7Y;

    private tk2dSpriteAnimator BZ7;

    void Start()
    {
        BZ7 = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
    }

    void Update()
    {
        box7X = transform.position.x;
        box7Y = transform.position.y;
        // Myboomtime is cleared as soon as this fires. Objects whose Update runs later in the same
        // frame therefore no longer see the explosion as active.
        if ((Boom.boomX - box7X) * (Boom.boomX - box7X) + (Boom.boomY - box7Y) * (Boom.boomY - box7Y) < 3 && Boom.Myboomtime)
{

            iTween.MoveTo(gameObject, new Vector3(4.114978f, -2.468405f, 0), 1.2f);
            Boom.Myboomtime = false;
            StartCoroutine(mybox6());
        }
    }
    IEnumerator mybox6()
    {
        yield return new WaitForSeconds(0.5f);
        BZ7.Play("boom");
        Boom.boommusic = true;
        BlockFive.secondkillaim2 = true;
        yield return new WaitForSeconds(0.3f);
        BZ7.gameObject.SetActive(false);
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
