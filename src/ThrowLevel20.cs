/*
 * Runs a throwing level with three targets, five throws and a 60-second clock. Start subscribes
 * GameDestroy and calls GameStart, which spawns the thrower, the hidden arrow and power bar, and
 * the targets. A press on this object's collider records a start point, and while the button is
 * held Update turns the drag into a direction and strength and draws them. Release spawns the
 * projectile and pushes it with that strength. Update also ends the level on three hits through
 * share.sharetr, or on running out of throws or time through myfail.
 */
using UnityEngine;
using System.Collections;

public class ThrowLevel20 : MonoBehaviour
{
    public tk2dSpriteAnimator throwprefab;

    tk2dSpriteAnimator yourthrow;

    public Rigidbody boomprefab;
    //wind
    public Transform aim1prefab;
    public Transform aim2prefab;
    /// <summary>
    /// Throws left; set to 5 in GameStart and shown in boomcount every frame.
    /// </summary>
    int count20;
    //wind
    public Transform arrowsprefab;
    //wind
    public tk2dClippedSprite colorprefab;
    //wind
    float M;
    float N;
    /// <summary>
    /// M1 is the press point and M2 the current pointer point, both converted with
    /// ScreenToWorldPoint.
    /// </summary>
    Vector3 M1;
    Vector3 M2;
    tk2dClippedSprite yourcolor;
    public tk2dTextMesh boomcount;
    float strengthx;
    float strengthy;

    Rigidbody temp;

    /// <summary>
    /// Seconds left; the 60 here is overwritten by Update on the first frame.
    /// </summary>
    float Mytime = 60f;
    Transform myaim1;
    Transform myaim2;
	Transform myaim3;
    //wind
    Transform yourarrows;
    bool Ifarrows;
    /// <summary>
    /// Cleared on a win or a failure, which freezes the clock and blocks further throws.
    /// </summary>
    bool timecontrol;

    //new time
    public tk2dTextMesh timeX;
    /// <summary>
    /// Level start time from ScenesManage.Yourtime, subtracted from Time.time to get elapsed
    /// seconds.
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
        // Shared hit counter; reaching 3 completes this level.
        AimTargetOne.dienumber = 0;
        count20 = 5;
        yourthrow = (tk2dSpriteAnimator)Instantiate(throwprefab, new Vector3(-4.134909f, -2.549648f, 0f), Quaternion.identity);
        yourarrows = (Transform)Instantiate(arrowsprefab, new Vector3(-4.134909f, -2.549648f, 0f), Quaternion.identity);
        yourcolor = (tk2dClippedSprite)Instantiate(colorprefab, new Vector3(-4.134909f, -2.549648f, 0f), Quaternion.identity);
        myaim1 = (Transform)Instantiate(aim1prefab, new Vector3(3.3662376f, -0.5521039f, 0f), Quaternion.identity);
        myaim2 = (Transform)Instantiate(aim2prefab, new Vector3(4.255473f, 1.585879f, 0f), Quaternion.identity);
        // The third target reuses aim1prefab at a different position.
        myaim3 = (Transform)Instantiate(aim1prefab, new Vector3(2.128075f, -1.467255f, 0f), Quaternion.identity);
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
        // A throw needs throws left, Boom.repeatboom true and a running clock. Clearing repeatboom
        // below allows only one projectile until it is true again.
        if (count20 > 0 && Boom.repeatboom && timecontrol)
        {
            temp = (Rigidbody)Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0f), Quaternion.identity);
         
            // Uses strengthx and strengthy as last computed by Update during the drag, scaled by
            // 900. Full power straight up gives a force of (0, 900, 0).
            temp.AddForce( strengthx * 900,  strengthy * 900, 0f);
            count20 = count20 - 1;
            yourthrow.Play("throwing");
            Boom.repeatboom = false;
        }
    }

    void Update()
    {
        if (Mytime > 0 && timecontrol)
        {
            // Example: t = 10 and Time.time = 25 give 60 − 15 = 45, shown as "time:45.0". Once
            // Mytime is at or below 0, or timecontrol is false, it stops changing, so the last
            // value shown may be slightly negative.
            Mytime = 60f - (Time.time - t);
        }
        timeX.text = "time:" + Mytime.ToString("0.0");
        boomcount.text = count20.ToString();
        //wind
        M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Ifarrows)
        {
            float distance = Vector3.Distance(new Vector3(M1.x, M1.y, 0.0f), new Vector3(M2.x, M2.y, 0.0f));//length
            M = M2.y - M1.y;
            N = M2.x - M1.x;
            // Rad2Deg converts radians to degrees, so the arrow and the power bar point along the
            // drag.
            yourarrows.transform.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(M, N) * Mathf.Rad2Deg);
            yourcolor.transform.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(M, N) * Mathf.Rad2Deg);
            // A 3-unit drag gives power 1. The clip rect width follows power directly, so the bar
            // grows with drag length.
            float power = distance / 3;
            Rect newClipRect = new Rect(0f, 0f, power, 1);
            yourcolor.ClipRect = newClipRect;
            // Both branches divide by |M| + |N|, so |strengthx| + |strengthy| equals power below 1
            // and is 1 from there on, with signs following the drag. Example: dx = dy = 1.5 gives
            // distance ≈ 2.12, power ≈ 0.71 and each component ≈ 0.35, about 318 force per axis.
            if (power < 1f)
            {
                // A zero-length drag zeroes the strength, because every quadrant formula would
                // divide by zero.
                if (M == 0f && N == 0f)
                {
                    strengthx = 0f;
                    strengthy = 0f;
                }
                // A purely upward drag lands here and gives strengthy = power and strengthx = 0.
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
                // When M < 0 and N == 0, both this test and the next match; they give the same
                // values.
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
        // All three targets hit: share.sharetr is cleared and the clock and throwing stop.
        if (AimTargetOne.dienumber == 3)
        {
            share.sharetr = false;
            timecontrol = false;
		}
        // Fails once the last throw is used and Boom.repeatboom is true again, or when time runs
        // out without three hits.
        if (count20 == 0 && Boom.repeatboom || Mytime <= 0f && AimTargetOne.dienumber != 3)
        {
            StartCoroutine(myfail());
            timecontrol = false;
		}  
    }


    /// <summary>
    /// Re-tests the hit count after 2 seconds, so a hit during the wait still keeps Fail.failtr
    /// from being cleared.
    /// </summary>
    IEnumerator myfail()
    {
        yield return new WaitForSeconds(2f);

        if(AimTargetOne.dienumber != 3){
            Fail.failtr = false;
        }
    }

    /// <summary>
    /// Restores normal time scale and resets the shared hit counter. It then destroys the thrower,
    /// arrow, bar, the three targets and the most recent projectile, skipping any already gone.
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
        if (myaim2 != null)
        {
            Destroy(myaim2.gameObject);
        }
		if (myaim3 != null)
		{
			Destroy(myaim3.gameObject);
		}
        if (temp != null)
        {
            Destroy(temp.gameObject);
        }
    }
    void OnDestroy()
    {
        // Unsubscribing stops the static event from calling GameDestroy on this destroyed level.
        GameEventManager.GameDestroy -= GameDestroy;
    }
}
