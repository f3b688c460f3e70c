/*
 * Launches this ice block upward when a bomb explodes very close, then shatters it. If the block
 * has risen high enough, it also raises IceBlockTen.second10ice. Its position is published every
 * frame in static fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IceBlockHundred : MonoBehaviour
{
    public static float box100X;
    public static float box100Y;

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
        box100X = transform.position.x;
        box100Y = transform.position.y;
        // A squared-distance threshold of 1.3 means a radius of just over 1.1 units.
        if ((Boom.boomX - box100X) * (Boom.boomX - box100X) + (Boom.boomY - box100Y) * (Boom.boomY - box100Y) < 1.3f && Boom.Myboomtime)
        {
            Boom.Myboomtime = false;
            StartCoroutine(mybox());
            rigidbody.AddForce(0, 1100, 0);
        }
    }
    IEnumerator mybox()
    {
        yield return new WaitForSeconds(0.5f);
        Boom.boommusic = true;
        myboom.Play("boom");
        // This is read after the 0.5 s wait, so the height reached from the upward force decides
        // whether the flag is raised.
        if (box100Y >= 1.65f)
        {
            IceBlockTen.second10ice = true;
        }
        yield return new WaitForSeconds(0.2f);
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
