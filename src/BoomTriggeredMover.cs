/*
 * When an active explosion in Boom comes within range, this object moves to a fixed point. After
 * 0.5 s it plays "boom", turns on explosion music and sets BlockFive.secondkillaim1, and it hides
 * itself 0.3 s later. GameDestroy removes it when the game is torn down.
 */
using UnityEngine;
using System.Collections;

public class BoomTriggeredMover : MonoBehaviour
{
    float box6X;
    float box6Y;
    private tk2dSpriteAnimator BZ6;

    void Start()
    {
        BZ6 = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
    }

    void Update()
    {
        box6X = transform.position.x;
        box6Y = transform.position.y;
        // Squared-distance test: for example, an offset of (1, 1) gives 2, which is under 3, so it
        // triggers. Clearing Myboomtime consumes the explosion so the coroutine starts once.
        if ((Boom.boomX - box6X) * (Boom.boomX - box6X) + (Boom.boomY - box6Y) * (Boom.boomY - box6Y) < 3 && Boom.Myboomtime)
        {
            iTween.MoveTo(gameObject, new Vector3(0.4510671f, 1.271903f, 0), 1.2f);
            Boom.Myboomtime = false;
            StartCoroutine(mybox6());
        }

    }
        IEnumerator mybox6()
    {
        yield return new WaitForSeconds(0.5f);
        BZ6.Play("boom");
        Boom.boommusic = true;
        BlockFive.secondkillaim1 = true;

        yield return new WaitForSeconds(0.3f);
        BZ6.gameObject.SetActive(false);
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
