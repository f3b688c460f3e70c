/*
 * Each frame this box checks the shared explosion point in Boom. When an active explosion is close
 * enough, it slides to a fixed point, plays its "boom" animation and briefly reopens
 * Boom.Myboomtime, then destroys itself. It publishes its position in box8X and box8Y.
 */
using UnityEngine;
using System.Collections;


public class BoomSelfDestructBox : MonoBehaviour
{
    public static float  box8X, box8Y;
    private tk2dSpriteAnimator BZ8;

    void Start()
    {
        BZ8 = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
    }

    void Update()
    {
        box8X = transform.position.x;
        box8Y = transform.position.y;

        // Compares squared distance with 3, which is about 1.73 units, so no square root is
        // needed. Clearing Myboomtime straight away consumes the explosion, so this branch starts
        // the coroutine only once.
        if ((Boom.boomX - box8X) * (Boom.boomX - box8X) + (Boom.boomY - box8Y) * (Boom.boomY - box8Y) < 3 && Boom.Myboomtime)
        {
            iTween.MoveTo(gameObject, new Vector3(-0.57f, 2.908414f, 0), 0.9f);
            Boom.Myboomtime = false;
            StartCoroutine(mybox8());
        }
    }
    IEnumerator mybox8()
    {
        yield return new WaitForSeconds(0.7f);
        BZ8.Play("boom");

        Boom.boommusic = true;
        // Reopening Myboomtime for 0.3 s lets other objects that read this flag react within that
        // window.
        Boom.Myboomtime = true;
        yield return new WaitForSeconds(0.3f);
        Boom.Myboomtime = false;
        if( gameObject != null)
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
