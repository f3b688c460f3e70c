/*
 * Explodes in response to ChainBoomTrigger rather than to the bomb itself. It fires when
 * chainTriggered is set, its position is near the trigger's last published position, and
 * Boom.Myboomtime is open. It then plays "boom", raises the music flag, sets
 * BlockFive.secondkillaim2 and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class ChainBoomResponder : MonoBehaviour
{

    float big1X, big1Y;
    private tk2dSpriteAnimator bigboom;
    void Start()
    {
        bigboom = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
    }

    void Update()
    {
        big1X = transform.position.x;
        big1Y = transform.position.y;
        // The threshold of 2.8 on squared distance is about 1.67 units. Myboomtime is not cleared
        // here, so the coroutine can start on every frame the condition holds during the trigger's
        // 0.3 s window.
        if ((big1X - ChainBoomTrigger.TriggerX) * (big1X - ChainBoomTrigger.TriggerX) + (big1Y - ChainBoomTrigger.TriggerY) * (big1Y - ChainBoomTrigger.TriggerY) < 2.8f && ChainBoomTrigger.chainTriggered && Boom.Myboomtime)
        {

            StartCoroutine(mybig());
        }
    }
    IEnumerator mybig()
    {
        yield return new WaitForSeconds(0.5f);
        bigboom.Play("boom");
        Boom.boommusic = true;
        BlockFive.secondkillaim2 = true;

        yield return new WaitForSeconds(0.3f);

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
