/*
 * Shatters this ice block in a chain once IceBlockNine raises box9to10, then raises second10ice
 * for other scripts. It never tests the bomb position itself. GameDestroy resets second10ice, and
 * OnDestroy unsubscribes from GameEventManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IceBlockTen : MonoBehaviour
{
    public static bool second10ice = false;
    private tk2dSpriteAnimator myboom;
    private float box10X;
    private float box10Y;

    // Use this for initialization
    void Start()
    {
        myboom = GetComponent<tk2dSpriteAnimator>();
        GameEventManager.GameDestroy += GameDestroy;
    }

    // Update is called once per frame
    void Update()
    {
        box10X = transform.position.x;
        box10Y = transform.position.y;

        if (IceBlockNine.box9to10)
        {
            iTween.MoveTo(gameObject, new Vector3(1.924264f, 0.7378405f, 0), 0.6f);
            // Clearing the flag at once stops later frames from restarting the tween and
            // coroutine, so each signal fires the chain only once.
            IceBlockNine.box9to10 = false;
            StartCoroutine(mybox10()); 
        }

    }
    IEnumerator mybox10()
    {

        yield return new WaitForSeconds(0.3f);
        myboom.Play("boom");
        Boom.boommusic = true;
        second10ice = true;
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);

    }
    void GameDestroy()
    {
        Boom.boommusic = false;
        second10ice = false;
        if (this != null)
        {
            Destroy(gameObject);
        }
    }
    void OnDestroy()
    {
        GameEventManager.GameDestroy -= GameDestroy;
    }
}
