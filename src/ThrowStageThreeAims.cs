/*
 * Runs a throwing level with three targets. GameStart spawns the thrower, the aiming arrow, the
 * power bar and the targets. Pressing and dragging the mouse sets direction and power, and
 * releasing throws a bomb Rigidbody with a force built from the drag. Update counts down a 45 s
 * timer, shows the time and the bombs left, and reads AimTargetOne.dienumber to detect a win at 3
 * or to start failure when bombs or time run out. Boom.repeatboom is cleared on each throw and
 * must be true again before another throw is accepted.
 */
using UnityEngine;
using System.Collections;

public class ThrowStageThreeAims : MonoBehaviour
{
    public tk2dSpriteAnimator throwprefab;
    private tk2dSpriteAnimator yourthrow;
    public Rigidbody boomprefab;
    public Transform aim1prefab, aim2prefab;
    /// <summary>
    /// Bombs left: set to 5 in GameStart and reduced by one per throw.
    /// </summary>
    private int count16;
    public Transform arrowsprefab;
    public tk2dClippedSprite colorprefab;
    /// <summary>
    /// M and N hold the vertical and horizontal drag offsets. M1 is the press point and M2 the
    /// current pointer, both in world space.
    /// </summary>
    private float M, N;
    private Vector3 M1, M2;
    private tk2dClippedSprite yourcolor;
    public tk2dTextMesh boomcount;
    private float strengthx, strengthy;
    private Rigidbody temp;
    private Transform myaim1, myaim2, myaim3, yourarrows;
    private bool Ifarrows = false;
    bool timecontrol;
    public tk2dTextMesh timeX;
    /// <summary>
    /// The initial 60 is replaced by 45 minus the elapsed time on the first Update while the round
    /// runs.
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
        // Round start time; elapsed time is Time.time minus this value.
        t = ScenesManage.Yourtime;
        Boom.repeatboom = true;
        // Closing Myboomtime at start stops a leftover explosion from an earlier round from
        // setting off boxes.
        Boom.Myboomtime = false;
        Ifarrows = false;
        // This static target count is shared with the targets, so it must be reset for each round.
        AimTargetOne.dienumber = 0;
        count16 = 5;
        yourthrow =(tk2dSpriteAnimator) Instantiate(throwprefab, new Vector3(-4.24524f, -2.136434f, 0), Quaternion.identity);
        yourarrows =(Transform) Instantiate(arrowsprefab, new Vector3(-4.24524f, -2.136434f, 0), Quaternion.identity);
        yourcolor =(tk2dClippedSprite) Instantiate(colorprefab, new Vector3(-4.24524f, -2.136434f, 0), Quaternion.identity);
        myaim1 = (Transform)Instantiate(aim2prefab, new Vector3(0.2730371f, 1.221878f, 0), Quaternion.identity);
        myaim2 = (Transform)Instantiate(aim2prefab, new Vector3(0.2730371f, -1.144647f, 0), Quaternion.identity);
        myaim3 = (Transform)Instantiate(aim1prefab, new Vector3(4.231663f, -2.205497f, 0), Quaternion.identity);

        // The arrow and power bar stay hidden until a drag begins.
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
        // A throw needs bombs left, no pending bomb according to repeatboom, and a running round.
        if (count16 > 0 && Boom.repeatboom&&timecontrol)
        {
            temp = (Rigidbody)Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity);
            // The drag is split so that |strengthx| + |strengthy| equals the power, which is at
            // most 1. Each force component is therefore at most 900 in size.
            temp.AddForce(strengthx * 900, strengthy * 900, 0);
            count16--;
            yourthrow.Play("throwing");
            Boom.repeatboom = false;
        }
    }
    void Update()
    {
        if(Mytime>0&&timecontrol)
        {
            
            // For example, 10 s after t this gives 35. Updates stop once it reaches 0 or the round
            // ends.
            Mytime = 45 - (Time.time-t);
            
        }

        timeX.text ="time:"+ Mytime.ToString("0.0");
        boomcount.text = count16.ToString();
        M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Ifarrows)
        {
            float D = Vector3.Distance(new Vector3(M1.x, M1.y, 0), new Vector3(M2.x, M2.y, 0));
            M = M2.y - M1.y;

            N = M2.x - M1.x;

            // Atan2 turns the drag into an angle, so the arrow and the bar point along it.
            yourarrows.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * Mathf.Rad2Deg);
            yourcolor.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(M, N) * Mathf.Rad2Deg);
            // Power is drag length divided by 3, so a drag of 3 world units reaches full power.
            // The ClipRect width reveals that share of the bar.
            float d = D / 3;
            Rect testRect = new Rect(0, 0, d, 1);
            yourcolor.ClipRect = testRect;
            // Each branch divides by |M| + |N|, with the branch choosing the signs that keep the
            // denominator positive. For example, M=1, N=-1 and d=0.5 give a denominator of 2, so
            // strengthy=0.25 and strengthx=-0.25.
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
        // With three targets down, the level is marked passed through Next.nexttr, "game_17" is
        // stored in PlayerPrefs and the timer stops.
        if (AimTargetOne.dienumber == 3)
        {
            
            Next.nexttr = false;
            PlayerPrefs.SetInt("game_17", 1);
            timecontrol = false;
        }
        // Failure happens when the last bomb is used up and repeatboom is true again, or when time
        // runs out before three hits. This check runs every frame the condition holds, so myfail
        // can be started several times.
        if ((count16 == 0 && Boom.repeatboom) || (Mytime <= 0 && AimTargetOne.dienumber != 3))
        {
            StartCoroutine(myfail());
            timecontrol = false;
        }

    }
    IEnumerator myfail()
    {
        // The 2 s wait lets a final explosion still count a target before failure is signalled.
        yield return new WaitForSeconds(2);
        if ( AimTargetOne.dienumber != 3)
        {
            Fail.failtr = false;
        }

    }

    void GameDestroy()
    {
        // Restores normal time scale and resets the static target count before destroying
        // everything GameStart spawned.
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
        // Unsubscribes so the static event no longer refers to this destroyed component.
        GameEventManager.GameDestroy -= GameDestroy;
    }
}
