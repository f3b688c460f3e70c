/*
 * Runs a one-target throwing level with five throws and a 30-second clock. GameStart spawns the
 * thrower, power bar, arrow and target, and hides the bar and arrow until a press. OnMouseDown
 * stores the start point, Update turns the held drag into a rotated arrow, a clipped bar and a
 * strength pair, and OnMouseUp launches a projectile with that strength. One hit sets Next.nexttr
 * false and stores "game_5" in PlayerPrefs; running out of throws or time goes through myfail.
 */
using UnityEngine;
using System.Collections;

public class ThrowLevel7 : MonoBehaviour {
    public tk2dSpriteAnimator throwprefab;

    tk2dSpriteAnimator yourthrow;

    public Transform aim1prefab;

    public Rigidbody boomprefab;

    /// <summary>
    /// Throws remaining, starting at 5; shown in boomcount.
    /// </summary>
    int count07;
    //wind
    public Transform arrowsprefab;
    
    public tk2dClippedSprite colorprefab;
     
    /// <summary>
    /// Vertical (M) and horizontal (N) drag extent in world units.
    /// </summary>
    float M;
    float N;
    Vector3 M1;
    Vector3 M2;
    tk2dClippedSprite yourcolor;
	public tk2dTextMesh boomcount;
    float strengthx;
    float strengthy;

    Rigidbody temp;

    /// <summary>
    /// Overwritten in the first Update by the 30-second formula.
    /// </summary>
    float Mytime = 60f;
    Transform myaim1;

    //wind
    Transform yourarrows;
    bool Ifarrows;
   /// <summary>
   /// Cleared on win or failure; this stops the clock and prevents more throws.
   /// </summary>
   bool timecontrol;

    //new time
    public tk2dTextMesh timeX;
    /// <summary>
    /// Start time read from ScenesManage.Yourtime.
    /// </summary>
    float t;

    void Start()
    {
        GameEventManager.GameDestroy += GameDestroy;
        GameStart();
    }

    void GameStart()
    {
        timecontrol = true;
        t = ScenesManage.Yourtime;
        //boom
        Boom.repeatboom = true;
        Boom.Myboomtime = false;
        //wind
        Ifarrows = false;
        // Reset so a hit left over from an earlier level is not counted here.
        AimTargetOne.dienumber = 0;
        count07 = 5;
        yourthrow = (tk2dSpriteAnimator)Instantiate(throwprefab, new Vector3(-2.873638f, 1.259619f, 0f), Quaternion.identity);
        //wind
        yourcolor = (tk2dClippedSprite)Instantiate(colorprefab, new Vector3(-2.873638f, 1.259619f, 0f), Quaternion.identity);
        yourarrows = (Transform)Instantiate(arrowsprefab, new Vector3(-2.873638f, 1.259619f, 0f), Quaternion.identity);
        myaim1 = (Transform)Instantiate(aim1prefab, new Vector3(-0.2148158f, 0.56441f, 0f), Quaternion.identity);
        //wind
        yourcolor.gameObject.SetActive(false);
        yourarrows.gameObject.SetActive(false);
    }
    //wind
    void OnMouseDown()
    {

        M1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Ifarrows = true;
        yourcolor.gameObject.SetActive(true);
        yourarrows.gameObject.SetActive(true);
    }
    void OnMouseUp()
    {
     
        Ifarrows = false;
        yourcolor.gameObject.SetActive(false);
        yourarrows.gameObject.SetActive(false);
        // Throws only with throws left, the clock running and Boom.repeatboom true. repeatboom is
        // then cleared, so a second throw waits until it turns true again.
        if (count07 > 0 && Boom.repeatboom && timecontrol)
        {
            temp = (Rigidbody)Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0f), Quaternion.identity);

            // Each strength component lies between −1 and 1, so each force axis stays within ±900.
            temp.AddForce( strengthx * 900,  strengthy * 900, 0f);
            count07 = count07 - 1;
            yourthrow.Play("throwing");
            Boom.repeatboom = false;
        }
    }

    void Update()
    {
        if (Mytime > 0 && timecontrol)
        {
            // Example: t = 5 and Time.time = 20 leave 30 − 15 = 15 seconds, shown as "time:15.0".
            Mytime = 30f - (Time.time - t);
        }
		timeX.text = "time:" + Mytime.ToString("0.0");
		boomcount.text = count07.ToString();
        //wind
        M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Ifarrows)
        {
            float distance = Vector3.Distance(new Vector3(M1.x, M1.y, 0.0f), new Vector3(M2.x, M2.y, 0.0f));//length
            M = M2.y - M1.y;
            N = M2.x - M1.x;
            // Rad2Deg converts radians to degrees, so the arrow and the bar point along the drag.
            yourarrows.transform.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(M, N) * Mathf.Rad2Deg);
            yourcolor.transform.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(M, N) * Mathf.Rad2Deg);
            // Dragging 1.5 units gives power 0.5, half of full strength.
            float power = distance / 3;
            Rect newClipRect = new Rect(0f, 0f, power, 1);
            yourcolor.ClipRect = newClipRect;
            // Strength is split by |M| + |N| in every quadrant, so the two components always add
            // up in size to min(power, 1). Example: dx = 2, dy = 0 gives power ≈ 0.67, strengthx ≈
            // 0.67 and strengthy = 0.
            if (power < 1f)
            {
                // Zero drag gives zero strength instead of dividing by zero below.
                if (M == 0f && N == 0f)
                {
                    strengthx = 0f;
                    strengthy = 0f;
                }
                if (M >= 0f && N > 0f || M > 0f && N == 0f)
                {
                    strengthy = power * M / (M + N);
                    strengthx = power * N / (M + N);
                }
                if (M >= 0f && N < 0f)
                {
                    strengthy = power * M / (M - N);
                    strengthx = power * N / (M - N);
                }
                // With M < 0 and N == 0 this test and the next both match, with equal results.
                if (M < 0f && N >= 0f)
                {
                    strengthy = power * M / (N - M);
                    strengthx = power * N / (N - M);
                }
                if (M < 0f && N <= 0f)
                {
                    strengthy = power * M / (-M - N);
                    strengthx = power * N / (-M - N);
                }
            }
            else if (power >= 1f)
            {
                if (M == 0f && N == 0f)
                {
                    strengthx = 0f;
                    strengthy = 0f;
                }
                if (M >= 0f && N > 0f || M > 0f && N == 0f)
                {
                    strengthy = M / (M + N);
                    strengthx = N / (M + N);
                }
                if (M >= 0f && N < 0f)
                {
                    strengthy = M / (M - N);
                    strengthx = N / (M - N);
                }
                if (M < 0f && N >= 0f)
                {
                    strengthy = M / (N - M);
                    strengthx = N / (N - M);
                }
                if (M < 0f && N <= 0f)
                {
                    strengthy = M / (-M - N);
                    strengthx = N / (-M - N);
                }
            }
        }
        // The single target is hit: next is enabled, "game_5" is stored as 1 and the clock stops.
        if (AimTargetOne.dienumber == 1)
        {
            Next.nexttr = false;
            PlayerPrefs.SetInt("game_5", 1);
            timecontrol = false;
        }
        // Fails when the final throw has been used and repeatboom is true again, or the clock is
        // out without a hit.
        if (count07 == 0 && Boom.repeatboom || Mytime <= 0f && AimTargetOne.dienumber != 1)
        {
            StartCoroutine(myfail());
            timecontrol = false;
        }
    }


    /// <summary>
    /// Waits 2 seconds and fails only if the target still has not been hit.
    /// </summary>
    IEnumerator myfail()
    {
        yield return new WaitForSeconds(2f);
        if (AimTargetOne.dienumber != 1)
        {
            Fail.failtr = false;
        }
    }

    /// <summary>
    /// Resets time scale and the hit counter, then destroys this level's spawned objects and the
    /// last projectile if they still exist.
    /// </summary>
    void GameDestroy()
    {
        Time.timeScale = 1;
        AimTargetOne.dienumber = 0;
        if (yourthrow != null)
        {
            Destroy(yourthrow.gameObject);
        }
        if (yourarrows != null)
        {
            Destroy(yourarrows.gameObject);
        }
        if (yourcolor != null)
        {
            Destroy(yourcolor.gameObject);
        }
        if (myaim1 != null)
        {
            Destroy(myaim1.gameObject);
        }
        if (temp != null)
        {
            Destroy(temp.gameObject);
        }
    }
    void OnDestroy()
    {
        // Removes the handler added in Start so the static event does not reach this destroyed
        // object.
        GameEventManager.GameDestroy -= GameDestroy;
    }
}
