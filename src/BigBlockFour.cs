/*
 * Destroys this block and a linked side block when a bomb explodes close enough. Update polls the
 * shared Boom position and flag each frame. A hit starts a timed coroutine that animates both
 * blocks and raises two BlockFive flags in turn. GameDestroy, registered in Start, removes both
 * objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BigBlockFour : MonoBehaviour
{
    private float big4X;
    private float big4Y;
    private tk2dSpriteAnimator big4boom;
    public tk2dSpriteAnimator SideBlock;


    // Use this for initialization
    void Start()
    {
        big4boom = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
    }

    // Update is called once per frame
    void Update()
    {
        big4X = transform.position.x;
        big4Y = transform.position.y;
        // This compares squared distance with 2.5, so no square root is needed: a bomb 1 unit off
        // on each axis gives 2 and triggers. The block that takes the hit clears Myboomtime, so
        // blocks whose Update runs later in that frame skip the explosion.
        if ((Boom.boomX - big4X) * (Boom.boomX - big4X) + (Boom.boomY - big4Y) * (Boom.boomY - big4Y) < 2.5f && Boom.Myboomtime)
        {
            Boom.Myboomtime = false;
            StartCoroutine(mybig());  
        }
    }
    IEnumerator mybig()
    {
        yield return new WaitForSeconds(0.1f);
        big4boom.Play("boom");
        BlockFive.secondkillaim1 = true;
        Boom.boommusic = true;
        // SideBlock is hidden 0.6 s after this tween starts, which matches the tween's length.
        iTween.MoveTo(SideBlock.gameObject, new Vector3(3.1f, -2.838603f, 0), 0.6f);

        yield return new WaitForSeconds(0.3f);
        transform.position = new Vector3(0, -6, 0);
        SideBlock.Play("boom");
        yield return new WaitForSeconds(0.3f);
        BlockFive.secondkillaim2 = true;
        SideBlock.gameObject.SetActive(false);
    }
    void GameDestroy()
    {
        Boom.boommusic = false;
        if (SideBlock != null)
        {
            Destroy(SideBlock.gameObject);
        }
        if (this != null)
        {
            Destroy(gameObject); }

    }
}
