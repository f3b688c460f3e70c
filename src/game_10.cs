/*
 * Runs one level. Start subscribes to GameDestroy and spawns a thrower, an arrow, a power gauge
 * and two targets. Pressing on this object records a start point, and each frame of the drag turns
 * the arrow and gauge and converts the drag into a throw strength. Releasing fires a bomb if bombs
 * remain, time is left and Boom.repeatboom allows it. Update counts AimTargetOne.dienumber
 * reaching 2 as a win and running out of bombs or time as a fail, and GameDestroy removes
 * everything the level spawned.
 */
using UnityEngine;
using System.Collections;

public class game_10 : MonoBehaviour
{
	public tk2dSpriteAnimator throwprefab;
	private tk2dSpriteAnimator yourthrow;
	public Rigidbody boomprefab;
	public Transform aim1prefab;
	public Transform aim2prefab;
	private int count10;
	public Transform arrowsprefab;
	public tk2dClippedSprite colorprefab;
	private float M;
	private float N;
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
	private bool Ifarrows;
	private bool timecontrol;
	public tk2dTextMesh timeX;
	private float t;
	/// <summary>
	/// Shown only until the first Update, which recomputes it as 30 minus the seconds since t.
	/// </summary>
	private float Mytime = 60f;

	void Start ()
	{
		GameEventManager.GameDestroy += GameDestroy;
		GameStart ();
	}
	
	/// <summary>
	/// Resets the shared Boom and AimTargetOne state. The thrower, arrow and gauge spawn at one
	/// point, and the two targets at mirrored x positions. The arrow and gauge stay hidden until a
	/// drag starts.
	/// </summary>
	void GameStart ()
	{
		timecontrol = true;
		t=ScenesManage.Yourtime;
		Boom.repeatboom = true;
		Boom.Myboomtime = false;
		Ifarrows = false;
		AimTargetOne.dienumber = 0;
		count10 = 5;
		yourthrow = (tk2dSpriteAnimator)Instantiate (throwprefab, new Vector3 (-4.815331f, -2.318837f, 0f), Quaternion.identity);
		yourarrows = (Transform)Instantiate (arrowsprefab, new Vector3 (-4.815331f, -2.318837f, 0f), Quaternion.identity);
		yourcolor = (tk2dClippedSprite)Instantiate (colorprefab, new Vector3 (-4.815331f, -2.318837f, 0f), Quaternion.identity);
		myaim1 = (Transform)Instantiate (aim1prefab, new Vector3 (4.496286f, 0.6372591f, 0f), Quaternion.identity);
		myaim2 = (Transform)Instantiate (aim2prefab, new Vector3 (-4.496286f, 0.6372591f, 0f), Quaternion.identity);
		yourcolor.gameObject.SetActive (false);
		yourarrows.gameObject.SetActive (false);
	}
	
	void OnMouseDown ()
	{
		M1 = Camera.main.ScreenToWorldPoint (Input.mousePosition); //when press mouse，press location is M1
		Ifarrows = true;  
		yourcolor.gameObject.SetActive (true);
		yourarrows.gameObject.SetActive (true);
	}
	
	void OnMouseUp ()
	{
		Ifarrows = false;
		yourcolor.gameObject.SetActive (false);
		yourarrows.gameObject.SetActive (false);
		// Boom.repeatboom is cleared after each throw, so a second bomb waits until it is set true
		// again.
		if (count10 > 0 && Boom.repeatboom && timecontrol) {
			temp = (Rigidbody)Instantiate (boomprefab, new Vector3 (yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity);
			// Each strength is at most 1 in size, so either force component is at most 900.
			temp.AddForce (strengthx * 900, strengthy * 900, 0);
			count10--;
			yourthrow.Play ("throwing");
			Boom.repeatboom = false;
		}
	}
	
	void Update ()
	{
		if (Mytime > 0f && timecontrol) {
			// Stops updating once timecontrol is cleared by a win or a fail, which freezes the
			// displayed time.
			Mytime = 30f-(Time.time - t);
		}
		timeX.text = "time:" + Mytime.ToString ("0.0");
		boomcount.text = count10.ToString ();//boom count
		M2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);//when press mouse，mouse press location changed with mouse press location
		if (Ifarrows) {
			float c = Vector3.Distance (new Vector3 (M1.x, M1.y, 0), new Vector3 (M2.x, M2.y, 0));
			M = M2.y - M1.y;
			N = M2.x - M1.x;
			// Atan2 gives radians; Rad2Deg converts them to degrees.
			yourarrows.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2 (M, N) * Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2 (M, N) * Mathf.Rad2Deg);
			// Drag length divided by 3 sets both the gauge clip width and the power. For example,
			// a drag of 1.5 world units gives w = 0.5.
			float w = c / 3;
			Rect rect = new Rect (0f, 0f, w, 1f);
			yourcolor.ClipRect = rect;
			// Each sign case divides by |M| + |N|, so the signs are kept and |strengthx| +
			// |strengthy| equals w, capped at 1. For example, M = 1 and N = 1 give c ≈ 1.414 and w
			// ≈ 0.471, so each strength is about 0.236 and the force is about 212 on x and 212 on
			// y.
			if (w < 1) {
				if (M == 0 && N == 0) {
					strengthx = 0;
					strengthy = 0;}
				if (M >= 0 && N > 0 || M > 0 && N == 0) {
					strengthy = w * M / (M + N);
					strengthx = w * N / (M + N);
				}
				if (M >= 0 && N < 0) {
					strengthy = w * M / (M - N);
					strengthx = w * N / (M - N);
				}
				if (M < 0 && N >= 0) {
					strengthy = w * M / (N - M);
					strengthx = w * N / (N - M);
				}
				if (M < 0 && N <= 0) {
					strengthy = w * M / (-M - N);
					strengthx = w * N / (-M - N);
				}
			} else if (w >= 1) {
				if (M == 0 && N == 0) {
					strengthx = 0;
					strengthy = 0;}
				if (M >= 0 && N > 0 || M > 0 && N == 0) {
					strengthy = M / (M + N);
					strengthx = N / (M + N);
				}
				if (M >= 0 && N < 0) {
					strengthy = M / (M - N);
					strengthx = N / (M - N);
				}
				if (M < 0 && N >= 0) {
					strengthy = M / (N - M);
					strengthx = N / (N - M);
				}
				if (M < 0 && N <= 0) {
					strengthy = M / (-M - N);
					strengthx = N / (-M - N);
				}
			}
		}
		// A win shows Next, stores game_11 as 1 in PlayerPrefs and stops the timer.
		if (AimTargetOne.dienumber == 2) {
			Next.nexttr = false;
			PlayerPrefs.SetInt ("game_11",1);
			timecontrol = false;
		}
		// Fails when no bombs remain and none is pending (repeatboom is true), or when time is up
		// without both targets down.
		if ((count10 == 0 && Boom.repeatboom)||(Mytime <= 0f && AimTargetOne.dienumber!=2)) {
			StartCoroutine (myfail ());
			timecontrol = false;
		}
	}
	IEnumerator myfail () {
		yield return new WaitForSeconds (2f);
		// Checked again after the 2-second wait, so a target hit during that time prevents the
		// fail panel.
		if (AimTargetOne.dienumber!=2) {
			Fail.failtr = false;
		}
	}	
	/// <summary>
	/// Each reference is null-checked because the object may already be gone. temp holds only the
	/// most recent bomb.
	/// </summary>
	void GameDestroy ()
	{
		Time.timeScale = 1;// When back map , aim1 is normal(it might be in bomb).
		AimTargetOne.dienumber = 0;
		if (yourthrow != null) {
			Destroy (yourthrow.gameObject);
		}
		if (yourarrows != null) {
			Destroy (yourarrows.gameObject);
		}
		if (yourcolor != null) {
			Destroy (yourcolor.gameObject);
		}
		if (myaim1 != null) {
			Destroy (myaim1.gameObject);
		}
		if (myaim2 != null) {
			Destroy (myaim2.gameObject);
		}
		if (temp != null) {
			Destroy (temp.gameObject);
		}
	
	}
	void OnDestroy ()
	{
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
