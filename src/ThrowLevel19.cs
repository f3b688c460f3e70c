/*
 * Runs a two-target throwing level with five bombs and a 45 second clock. GameStart places the
 * thrower, arrow, power bar and two targets. Pressing the mouse records a drag origin, Update
 * turns the current drag into a direction and strength, and releasing throws a bomb. Update also
 * settles the outcome from AimTargetOne.dienumber, bombs left and time left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThrowLevel19 : MonoBehaviour
{
    public tk2dSpriteAnimator throwprefab;
    private tk2dSpriteAnimator yourthrow;
    public Rigidbody boomprefab;
    public Transform aim1prefab;
    public Transform aim2prefab;
    private int count19;
    public Transform arrowsprefab;
    public tk2dClippedSprite colorprefab;
    /// <summary>
    /// M holds the vertical and N the horizontal drag offset, updated each frame while aiming.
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
    /// True only while the mouse button is held after pressing on this object.
    /// </summary>
    private bool Ifarrows;
    /// <summary>
    /// Cleared by a win or a failure, which stops the countdown and blocks further throws.
    /// </summary>
    private bool timecontrol;
    private float Mytime = 60;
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
        // Resets shared Boom and target state so an earlier level's values are not carried in.
        Boom.repeatboom = true;
        Boom.Myboomtime = false;
        Ifarrows = false;
        AimTargetOne.dienumber = 0;
        count19 = 5;
        yourthrow = Instantiate(throwprefab, new Vector3(-4.163636f, -1.745274f, 0), Quaternion.identity) as tk2dSpriteAnimator;
        yourarrows = Instantiate(arrowsprefab, new Vector3(-4.163636f, -1.745274f, 0), Quaternion.identity) as Transform;
        yourcolor = Instantiate(colorprefab, new Vector3(-4.163636f, -1.745274f, 0), Quaternion.identity) as tk2dClippedSprite;
        myaim1 = Instantiate(aim1prefab, new Vector3(-0.798627f, -2.644216f, 0), Quaternion.identity) as Transform;
        myaim2 = Instantiate(aim2prefab, new Vector3(3.973856f, -2.644219f, 0), Quaternion.identity) as Transform;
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

        // Each throw clears Boom.repeatboom, so the next one waits until it is true again. The
        // launch uses the strengths Update last computed.
        if (count19 > 0 && Boom.repeatboom&&timecontrol)
        {
            temp = Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity) as Rigidbody;
            // A full-power drag at 45 degrees gives strengthx 0.5 and strengthy 0.5, so the force
            // is 450 on each axis.
            temp.AddForce(strengthx * 900, strengthy * 900, 0);
            count19--;
            yourthrow.Play("throwing");
            Boom.repeatboom = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Mytime > 0 && timecontrol)
        {
            // Counts down 45 seconds from ScenesManage.Yourtime: 20 s later it reads 25.0. It
            // stops changing once it is not above zero or the level has ended.
            Mytime = 45 - (Time.time - t);
        }
        timeX.text = "time:" + Mytime.ToString("0.0");

        boomcount.text = count19.ToString();
        M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Ifarrows == true)
        {
            float distanceXY = Vector3.Distance(new Vector3(M1.x, M1.y, 0), new Vector3(M2.x, M2.y, 0));
            M = M2.y - M1.y;
            N = M2.x - M1.x;
            yourarrows.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * 180 / Mathf.PI);
            yourcolor.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * 180 / Mathf.PI);
            // A 3 unit drag gives dist 1, a full bar. Longer drags do not add strength below.
            float dist = distanceXY / 3;
            Rect nz = new Rect(0, 0, dist, 1);
            yourcolor.ClipRect = nz; //改变大小进度


            // Every branch divides by |M| + |N| with the signs kept, so the absolute strengths add
            // up to dist, capped at 1. Example: M 1, N -1 and dist 0.6 give strengthy 0.3 and
            // strengthx -0.3.
            if (dist < 1f)
            {
                // A zero drag fits no later branch, so zero strength is kept and no division by
                // zero occurs.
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
        // Two target deaths win: Next.nexttr is cleared, game_20 is set to 1 in PlayerPrefs and
        // the clock stops.
        if (AimTargetOne.dienumber == 2)
        {
            Next.nexttr = false;
            PlayerPrefs.SetInt("game_20", 1);
            timecontrol = false; 
        }
       
        // Failure starts when the bombs are gone and Boom.repeatboom is true again, or when time
        // has run out with fewer than two targets down.
        if ((count19 == 0 && Boom.repeatboom) || (Mytime <= 0 && AimTargetOne.dienumber != 2))
        {
            StartCoroutine(myfail());
            timecontrol = false;
        }
       
    }
    IEnumerator myfail()
    {
        // The 2 s delay gives a bomb still moving time to finish the second target before
        // Fail.failtr is cleared.
        yield return new WaitForSeconds(2f);
        if (AimTargetOne.dienumber != 2)
        {
            Fail.failtr = false;
        }
    }
    void GameDestroy()
    {
        // Restores normal time scale and resets the shared kill count, then destroys the thrower,
        // aim helpers, targets and the last bomb.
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
