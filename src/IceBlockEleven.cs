/*
 * Shatters this ice block when a bomb explodes within range. It slides the block to a fixed point
 * while the blast animation plays, then raises IceBlockTen.second10ice. Update checks the shared
 * Boom state every frame, and the coroutine runs the timed steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IceBlockEleven : MonoBehaviour
{
    private float box11X;
    private float box11Y;
    private tk2dSpriteAnimator myboom;


    // Use this for initialization
    void Start()
    {
        myboom = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
    }

    // Update is called once per frame
    void Update()
    {
        box11X = transform.position.x;
        box11Y = transform.position.y;
        // The threshold 3 applies to squared distance: dx 1.5 and dy 0.5 give 2.5, which triggers.
        if ((Boom.boomX - box11X) * (Boom.boomX - box11X) + (Boom.boomY - box11Y) * (Boom.boomY - box11Y) < 3 && Boom.Myboomtime)
        {
            Boom.Myboomtime = false;
            StartCoroutine(mybox());
            iTween.MoveTo(gameObject, new Vector3(0.25f, 2.2f, 0), 0.7f);

        }
    }
    IEnumerator mybox()
    {
        yield return new WaitForSeconds(0.35f);
        myboom.Play("boom");
        Boom.boommusic = true;
        IceBlockTen.second10ice = true;
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);

    }
    void GameDestroy()
    {
        Boom.boommusic = false;
        if (this != null)
        {
            // Unity reports a destroyed object as null, so this skips objects that are already
            // gone.
            Destroy(gameObject); }

    }
}
