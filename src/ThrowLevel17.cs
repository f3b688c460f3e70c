/*
 * Runs a level where the player drags from this object to aim and releases to throw a bomb at two
 * targets, with five bombs and a 45 second clock. GameStart spawns the thrower, arrow, clipped
 * power bar and targets. Mouse-down stores the drag origin, Update turns the drag into strength
 * each frame, and mouse-up throws. Update also ends the level on two target deaths or on running
 * out of bombs or time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThrowLevel17 : MonoBehaviour
{
    public tk2dSpriteAnimator throwprefab;
    private tk2dSpriteAnimator yourthrow;
    public Rigidbody boomprefab;
    public Transform  aim1prefab;
    public Transform  aim2prefab;
    private int count17;
    public Transform arrowsprefab;
    public tk2dClippedSprite colorprefab;
    /// <summary>
    /// M is the vertical drag offset and N the horizontal one, refreshed each frame while aiming.
    /// </summary>
    private float M = 0;
    private float N = 0;
    private Vector3 M1;
    private Vector3 M2;
    private tk2dClippedSprite yourcolor;
    public tk2dTextMesh boomcount;
    private float strengthx;
    private float strengthy;
    private Rigidbody temp;
    private Transform myaim1;
    private Transform myaim2;
    private Transform yourarrows;
    /// <summary>
    /// True between mouse-down and mouse-up; Update only aims while it is set.
    /// </summary>
    private bool Ifarrows;
    /// <summary>
    /// Cleared on a win or a failure, which freezes the clock and blocks any further throw.
    /// </summary>
    private bool timecontrol;
    private float Mytime=60;
    public tk2dTextMesh timeX;
    private float t;
    // Use this for initialization
    void Start()
    {
        GameEventManager.GameDestroy += GameDestroy;
        GameStart();
    }
    void GameStart()
    {
        timecontrol = true;
        t = ScenesManage.Yourtime;
        // Resets the shared Boom and target state so values left from an earlier level do not
        // carry over.
        Boom.repeatboom = true;
        Boom.Myboomtime = false;
        Ifarrows = false;
        AimTargetOne.dienumber = 0;
        count17 = 5;
        yourthrow = Instantiate(throwprefab, new Vector3(-4.163636f, -1.962585f, 0), Quaternion.identity) as tk2dSpriteAnimator;
        yourarrows = Instantiate(arrowsprefab, new Vector3(-4.163636f, -1.9625854f, 0), Quaternion.identity) as Transform;
        yourcolor = Instantiate(colorprefab, new Vector3(-4.163636f, -1.962585f, 0), Quaternion.identity) as tk2dClippedSprite;
        myaim1 = Instantiate(aim1prefab, new Vector3(0.1071879f, -2.044423f, 0), Quaternion.identity) as Transform;
        myaim2 = Instantiate(aim2prefab, new Vector3(3.706402f, -2.044427f, 0), Quaternion.identity) as Transform;
        yourcolor.gameObject.SetActive(false);
        yourarrows.gameObject.SetActive(false);

    }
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

        // Boom.repeatboom is cleared on each throw, so the next throw waits until it is true
        // again. strengthx and strengthy hold the last values Update computed.
        if (count17 > 0 && Boom.repeatboom && timecontrol)
        {
            temp = Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity) as Rigidbody;
            // For example, a full-power drag straight right (strengthx 1, strengthy 0) pushes with
            // 900 along x.
            temp.AddForce(strengthx * 900, strengthy * 900, 0);
            count17--;
            yourthrow.Play("throwing");
            Boom.repeatboom = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Mytime >0 && timecontrol)
        {
           // Counts down 45 seconds from ScenesManage.Yourtime: 10 s later it reads 35.0. It stops
           // updating once it reaches zero or timecontrol is cleared.
           Mytime = 45 - (Time.time - t);
        }
        timeX.text = "time:" + Mytime.ToString("0.0");

        boomcount.text = count17.ToString();
        M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Ifarrows == true)
        {
            float distanceXY = Vector3.Distance(new Vector3(M1.x, M1.y, 0), new Vector3(M2.x, M2.y, 0));
            M = M2.y - M1.y;
            N = M2.x - M1.x;
            yourarrows.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * 180 / Mathf.PI);
            yourcolor.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * 180 / Mathf.PI);
            // Dragging 3 world units gives dist 1, the full bar. Strength is capped at that level
            // below.
            float dist = distanceXY / 3;
            Rect nz = new Rect(0, 0, dist, 1);
            yourcolor.ClipRect = nz; //改变大小进度


            // Each branch divides the offsets by |M| + |N|, so the absolute strengths add up to
            // dist, or to 1 once dist reaches 1. Example: M 2, N 1 and dist 0.5 give strengthy 1/3
            // and strengthx 1/6; with dist 1.5 they become 2/3 and 1/3.
            if (dist < 1f)
            {
                // No later branch matches a zero drag, so nothing divides by zero here.
                if (M == 0 && N == 0)
                {
                    strengthx = 0f;
                    strengthy = 0f;
                }
                if (M >= 0 && N > 0 || M > 0 && N == 0)
                {
                    strengthy = dist * M / (M + N);
                    strengthx = dist * N / (M + N);
                }
                if (M >= 0 && N < 0)
                {
                    strengthy = dist * M / (M - N);
                    strengthx = dist * N / (M - N);
                }
                if (M < 0 && N >= 0)
                {
                    strengthy = dist * M / (N - M);
                    strengthx = dist * N / (N - M);
                }
                if (M < 0 && N <= 0)
                {
                    strengthy = dist * M / (-M - N);
                    strengthx = dist * N / (-M - N);
                }
            }
            else
                if (dist >= 1f)
            {
                if (M == 0 && N == 0)
                {
                    strengthx = 0f;
                    strengthy = 0f;
                }
                if (M >= 0 && N > 0 || M > 0 && N == 0)
                {
                    strengthy = M / (M + N);
                    strengthx = N / (M + N);
                }
                if (M >= 0 && N < 0)
                {
                    strengthy = M / (M - N);
                    strengthx = N / (M - N);
                }
                if (M < 0 && N >= 0)
                {
                    strengthy = M / (N - M);
                    strengthx = N / (N - M);
                }
                if (M < 0 && N <= 0)
                {
                    strengthy = M / (-M - N);
                    strengthx = N / (-M - N);
                }
            }
        }
      
        // On two target deaths this clears Next.nexttr, stores 1 under game_18 in PlayerPrefs and
        // stops the clock.
        if (AimTargetOne.dienumber == 2)
        {
            Next.nexttr = false;
            PlayerPrefs.SetInt("game_18", 1);
            timecontrol = false; 
        }
     
        // Fails when all bombs are spent and Boom.repeatboom has returned to true after the last
        // throw, or when time runs out without both targets down.
        if ((count17 == 0 && Boom.repeatboom)||(Mytime <=0 && AimTargetOne.dienumber !=2))
        {
            StartCoroutine(myfail());
            timecontrol = false;
        }
        
    }
    IEnumerator myfail()
    {
        // The 2 s wait lets a bomb still in flight kill the last target before Fail.failtr is
        // cleared.
        yield return new WaitForSeconds(2f);
        if (AimTargetOne.dienumber != 2)
        {
            Fail.failtr = false;
        }
    }
    void GameDestroy()
    {
        // Restores normal time speed and clears the shared kill count, then destroys every object
        // this level spawned, including the last bomb.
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
        if (temp != null)
        {
            Destroy(temp.gameObject);
        }

    }
    void OnDestroy()
    {
        GameEventManager.GameDestroy -= GameDestroy;
    }
}
