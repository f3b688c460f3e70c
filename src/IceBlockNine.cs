/*
 * Shatters this ice block when a bomb explodes within range and signals IceBlockTen through the
 * static box9to10 flag. IceBlockTen reads that flag and clears it. The block tweens to a fixed
 * point, plays its blast after 0.3 s and hides 0.2 s later.
 */
using UnityEngine;
using System.Collections;

public class IceBlockNine : MonoBehaviour
{
    private float box9X;
    private float box9Y;
    private tk2dSpriteAnimator myboom;
    public static bool box9to10=false;

    // Use this for initialization
    void Start()
    {
        myboom = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
    }

    // Update is called once per frame
    void Update()
    {
        box9X = transform.position.x;
        box9Y = transform.position.y;
        // Squared-distance test: dx 1 and dy 1 give 2, which is below 3, so the block triggers.
        if ((Boom.boomX - box9X) * (Boom.boomX - box9X) + (Boom.boomY - box9Y) * (Boom.boomY - box9Y) < 3 && Boom.Myboomtime)
        {
            iTween.MoveTo(gameObject, new Vector3(-1.28059f, -1.126173f, 0), 0.6f);
            StartCoroutine(mybox());
            Boom.Myboomtime = false; }

    }
    IEnumerator mybox()
    {

        yield return new WaitForSeconds(0.3f);
        myboom.Play("boom");
        Boom.boommusic = true;
        box9to10 = true;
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
