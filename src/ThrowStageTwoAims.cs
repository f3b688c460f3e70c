/*
 * Runs a throwing level with two targets. GameStart places the thrower, the arrow, the power bar
 * and both targets. A mouse drag on this object aims and sets power, and releasing throws a bomb
 * with a force taken from the drag. Update runs a 45 s countdown, refreshes the time and bomb
 * displays, and declares a win when AimTargetOne.dienumber reaches 2. It starts the fail sequence
 * when bombs or time run out. A throw clears Boom.repeatboom, and no further throw is taken until
 * it is true again.
 */
using UnityEngine;
using System.Collections;

public class ThrowStageTwoAims : MonoBehaviour
{
    public tk2dSpriteAnimator throwprefab;
    private tk2dSpriteAnimator yourthrow;
    public Rigidbody boomprefab;
    public Transform aim1prefab, aim2prefab;
    /// <summary>
    /// Bombs remaining: starts at 5 and goes down once per accepted throw.
    /// </summary>
    private int count13;
    public Transform arrowsprefab;
    public tk2dClippedSprite colorprefab;
    /// <summary>
    /// N and M are the horizontal and vertical drag offsets from the press point M1 to the pointer
    /// M2.
    /// </summary>
    private float M, N;
    private Vector3 M1, M2;
    private tk2dClippedSprite yourcolor;
    public tk2dTextMesh boomcount;
    private float strengthx, strengthy;
    private Rigidbody temp;
    private Transform myaim1, myaim2, yourarrows;
    private bool Ifarrows = false;
    bool timecontrol;
    public tk2dTextMesh timeX;
    /// <summary>
    /// The 60 is overwritten on the first running Update with 45 minus the elapsed time.
    /// </summary>
    float Mytime=60;
    float t;
    void Start()
    {
        GameEventManager.GameDestroy += GameDestroy;
        GameStart();

    }
    void GameStart()
    {
        timecontrol = true;
        // Elapsed round time is measured as Time.time minus this start value.
        t = ScenesManage.Yourtime;
        Boom.repeatboom = true;
        // Starting with Myboomtime closed keeps a stale explosion from triggering anything.
        Boom.Myboomtime = false;
        Ifarrows = false;
        // The shared static hit count starts at zero for this round.
        AimTargetOne.dienumber = 0;
        count13 = 5;
        yourthrow=(tk2dSpriteAnimator)Instantiate(throwprefab, new Vector3(-4.163636f, -1.711812f, 0), Quaternion.identity);
        yourarrows =(Transform) Instantiate(arrowsprefab, new Vector3(-4.163636f, -1.711812f, 0), Quaternion.identity);
        yourcolor = (tk2dClippedSprite)Instantiate(colorprefab, new Vector3(-4.163636f, -1.711812f, 0), Quaternion.identity);
        myaim1 = (Transform)Instantiate(aim1prefab, new Vector3(-0.3246924f, 0.415574f, 0), Quaternion.identity);
        myaim2 =(Transform) Instantiate(aim2prefab, new Vector3(4.594978f, -2.267353f, 0), Quaternion.identity);
        // Aiming visuals appear only while the mouse is held.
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
        // Throwing requires bombs left, repeatboom set, and the timer still running.
        if (count13 > 0 && Boom.repeatboom&&timecontrol)
        {
            temp=(Rigidbody) Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity);
            // Because the absolute values of the two strengths add up to the power (at most 1),
            // neither force component exceeds 900.
            temp.AddForce(strengthx * 900, strengthy * 900, 0);
            count13--;
            yourthrow.Play("throwing");
            Boom.repeatboom = false;
        }
    }
    void Update()
    {

        if(Mytime>0&&timecontrol)
        {
            
            // For example, 20 s after t this gives 25. It stops changing at 0 or when the round
            // ends.
            Mytime = 45 - (Time.time-t);
            
        }
        timeX.text = "time:" + Mytime.ToString("0.0");
        boomcount.text = count13.ToString();
        M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Ifarrows)
        {
            float D = Vector3.Distance(new Vector3(M1.x, M1.y, 0), new Vector3(M2.x, M2.y, 0));
            M = M2.y - M1.y;
            N = M2.x - M1.x;
            yourarrows.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * Mathf.Rad2Deg);
            yourcolor.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * Mathf.Rad2Deg);
            // A drag of 3 world units gives full power (d = 1). The bar's ClipRect width follows
            // d.
            float d = D / 3;
            Rect testRect = new Rect(0, 0, d, 1);
            yourcolor.ClipRect = testRect;
            // The branches pick signs so that the divisor equals |M| + |N|. For example, M=-2, N=2
            // and d=0.5 give N-M=4, so strengthy=-0.25 and strengthx=0.25.
            if (d < 1)
            {
                if (M == 0 && N == 0)
                {
                    strengthx = 0;
                    strengthy = 0;
                }
                if (M >= 0 && N > 0 || M > 0 && N == 0)
                {
                    strengthy = d * M / (M + N);
                    strengthx = d * N / (M + N);
                }

                if (M >= 0 && N < 0)
                {
                    strengthy = d * M / (M-N);
                    strengthx = d * N /(M-N);
                }
                if (M < 0 && N >= 0)
                {
                    strengthy = d * M / (N-M);
                    strengthx = d * N /(N-M);
                }
                if (M < 0 && N <= 0)
                {
                    strengthy = d * M / (-M-N);
                    strengthx = d * N / (-M-N);
                }
            }
            else if (d >= 1)
            {
                if (M == 0 && N == 0)
                {
                    strengthx = 0;
                    strengthy = 0;
                }
                if (M >= 0 && N > 0 || M > 0 && N == 0)
                {
                    strengthy = M / (M + N);
                    strengthx = N / (M + N);
                }
                if (M >= 0 && N < 0)
                {
                    strengthy = M / (M-N);
                    strengthx = N / (M-N);
                }
                if (M < 0 && N >= 0)
                {
                    strengthy = M / (N-M) ;
                    strengthx = N / (N-M);
                }
                if (M < 0 && N <= 0)
                {
                    strengthy = M / (-M-N);
                    strengthx = N / (-M-N);
                }

            }
        }



        // With both targets hit, success is signalled, "game_14" is saved and the countdown halts.
        if (AimTargetOne.dienumber == 2)
        {
            
            Next.nexttr = false;
            PlayerPrefs.SetInt("game_14", 1);
            timecontrol = false;
        }
        // This covers running out of bombs after the last one resolves, or timing out with fewer
        // than two hits. It is re-checked each frame, so the coroutine can start repeatedly.
        if ((count13 == 0 && Boom.repeatboom)|| (Mytime <= 0 && AimTargetOne.dienumber != 2))
        {
            StartCoroutine(myfail());
            timecontrol = false;
        }

    }
    IEnumerator myfail()
    {
        // A late hit during these 2 s still prevents the failure signal.
        yield return new WaitForSeconds(2);
        if ( AimTargetOne.dienumber != 2)
        {
            Fail.failtr = false;
        }

    }

    void GameDestroy()
    {
        // Resets time scale and the static hit count, then destroys each object spawned in
        // GameStart that still exists.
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
        // Detaching from the static event stops it from calling into this destroyed component.
        GameEventManager.GameDestroy -= GameDestroy;
    }
}
