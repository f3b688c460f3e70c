/*
 * Runs a single-target throwing level with five bombs and a 30 second clock. GameStart spawns the
 * thrower, target, power bar and arrow. Mouse-down starts a drag, Update converts it into a throw
 * strength each frame, and mouse-up launches a bomb with that strength. Update also watches
 * AimTargetOne.dienumber to decide a win, and starts a delayed failure when bombs or time run out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThrowLevel18 : MonoBehaviour
{
    public tk2dSpriteAnimator throwprefab;
    public Rigidbody boomprefab;
    public Transform aim1prefab;
    private int count18;
    public Transform arrowsprefab;
    public tk2dClippedSprite colorprefab;
    /// <summary>
    /// Vertical (M) and horizontal (N) offset of the cursor from the press point.
    /// </summary>
    private float M = 0;
    private float N = 0;
    private Vector3 M1;
    private Vector3 M2;
    private tk2dClippedSprite yourcolor;
    public tk2dTextMesh boomcount;
    private float strengthx;
    private float strengthy;
    private tk2dSpriteAnimator yourthrow;
    private Rigidbody temp;
    private Transform myaim1;
    private Transform yourarrows;
    /// <summary>
    /// Set on mouse-down and cleared on mouse-up; Update only recomputes the aim while it is set.
    /// </summary>
    private bool Ifarrows;
    /// <summary>
    /// Cleared on a win or a failure, which stops the clock and disables throwing.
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
    void Awake()
    {
    }
    void GameStart()
    {
        timecontrol = true;
        t = ScenesManage.Yourtime;
        // Resets shared Boom and target state so that nothing left from a previous level affects
        // this one.
        Boom.repeatboom = true;
        Boom.Myboomtime = false;
        Ifarrows = false;
        AimTargetOne.dienumber = 0;
        count18 = 5;

        yourthrow = Instantiate(throwprefab, new Vector3(-4.2f, 0.0114857f, 0), Quaternion.identity) as tk2dSpriteAnimator;
        myaim1 = Instantiate(aim1prefab, new Vector3(3.527312f, 0.536859f, 0), Quaternion.identity) as Transform;

        yourcolor = Instantiate(colorprefab, new Vector3(-4.2f, 0.0114857f, 0), Quaternion.identity) as tk2dClippedSprite;
        yourarrows = Instantiate(arrowsprefab, new Vector3(-4.2f, 0.0114857f, 0), Quaternion.identity) as Transform;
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

        // A new bomb needs ammunition left, the clock running and Boom.repeatboom back to true,
        // because each throw clears it. The force uses the strength from the latest Update.
        if (count18 > 0 && Boom.repeatboom&&timecontrol)
        {
            temp = Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity) as Rigidbody;
            // Example: a drag straight up at full power (strengthx 0, strengthy 1) pushes with 900
            // along y.
            temp.AddForce(strengthx * 900, strengthy * 900, 0);
            count18--;         
            Boom.repeatboom = false;
            yourthrow.Play("throwing");
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Mytime > 0 && timecontrol)
        {
            // Counts down 30 seconds from ScenesManage.Yourtime: 12 s later it shows 18.0. It
            // freezes once it is not above zero or timecontrol is cleared.
            Mytime = 30 - (Time.time - t);
        }
        timeX.text = "time:" + Mytime.ToString("0.0");

        boomcount.text = count18.ToString();
        M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Ifarrows == true)
        {
            float distanceXY = Vector3.Distance(new Vector3(M1.x, M1.y, 0), new Vector3(M2.x, M2.y, 0));
            M = M2.y - M1.y;
            N = M2.x - M1.x;
            yourarrows.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * 180 / Mathf.PI);
            yourcolor.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * 180 / Mathf.PI);
            // Dividing by 3 means a 3 unit drag reaches dist 1. The clip rect shows that fraction
            // of the bar.
            float dist = distanceXY / 3;
            Rect nz = new Rect(0, 0, dist, 1);
            yourcolor.ClipRect = nz; //改变大小进度


            // Both branches divide the offsets by |M| + |N|, keeping the sign of each axis, so the
            // absolute strengths add up to dist below 1 and to 1 above it. Example: M -1, N 3 and
            // dist 0.4 give strengthy -0.1 and strengthx 0.3.
            if (dist < 1f)
            {
                // A zero drag matches none of the later branches, so the strengths stay at zero.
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
        // One target death wins: Next.nexttr is cleared, game_12 is stored as 1 in PlayerPrefs and
        // the clock stops.
        if (AimTargetOne.dienumber == 1)
        {
            Next.nexttr = false;
            PlayerPrefs.SetInt("game_12", 1);
            timecontrol = false;
        }
     
        // Failure starts once all bombs are used and Boom.repeatboom is true again after the last
        // throw, or once time is up with the target still alive.
        if ((count18 == 0 && Boom.repeatboom)||  (Mytime <= 0 && AimTargetOne.dienumber != 1))
        {
            StartCoroutine(myfail());
            timecontrol = false;
        }
       
    }
    IEnumerator myfail()
    {
        // Re-checks after 2 s so a bomb still in flight can still hit the target before
        // Fail.failtr is cleared.
        yield return new WaitForSeconds(2f);
        if (AimTargetOne.dienumber != 1)
        {
            Fail.failtr = false;
        }
    }
    void GameDestroy()
    {
        // Restores time speed and clears the shared kill count, then destroys each spawned object
        // and the last bomb.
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
        GameEventManager.GameDestroy -= GameDestroy;
    }
}
