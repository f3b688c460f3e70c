/*
 * Acts as the first link of a chain explosion and publishes its position in static fields each
 * frame. When an active bomb explosion comes within range, it plays "boom" and sets
 * chainTriggered. It also holds Boom.Myboomtime open for 0.3 s so nearby ChainBoomResponder
 * objects can fire, then deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class ChainBoomTrigger : MonoBehaviour
{
    public static float TriggerX, TriggerY;
    private tk2dSpriteAnimator bigboom;
    public static bool chainTriggered;
    void Start()
    {
        bigboom = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
        // Reset on each start so a flag left over from an earlier round cannot set off responders.
        chainTriggered = false;
    }

    void Update()
    {
        TriggerX = transform.position.x;
        TriggerY = transform.position.y;
        // The threshold of 2.5 on squared distance is about 1.58 units. Myboomtime is not cleared
        // here, so the coroutine can start again on each frame the condition holds.
        if ((Boom.boomX - TriggerX) * (Boom.boomX - TriggerX) + (Boom.boomY - TriggerY) * (Boom.boomY - TriggerY) < 2.5f && Boom.Myboomtime)
        {
            StartCoroutine(mybig());
        }
    }
    IEnumerator mybig()
    {
        yield return new WaitForSeconds(0.1f);
        bigboom.Play("boom");
        Boom.boommusic = true;
        chainTriggered = true;
        Boom.Myboomtime = true;
        yield return new WaitForSeconds(0.3f);
        Boom.Myboomtime = false;
        gameObject.SetActive(false);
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
