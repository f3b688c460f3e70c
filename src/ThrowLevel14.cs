/*
 * Runs a throwing level with four targets. Start spawns the thrower, aiming arrow, power bar and
 * targets, and resets state shared through static fields. A press on this object's collider stores
 * a start point. While the button is held, Update turns the drag into the arrow angle, the bar's
 * clip width and a strength pair. Release launches one of five bombs with that strength as a
 * force. Boom.repeatboom gates each throw, AimTargetOne.dienumber decides the win, and
 * GameDestroy, hooked to GameEventManager in Start, removes what was spawned.
 */
using UnityEngine;
using System.Collections;

public class ThrowLevel14 : MonoBehaviour {
	public tk2dSpriteAnimator  throwprefab;
	tk2dSpriteAnimator yourthrow;
	public Rigidbody boomprefab;
	public Transform aim1prefab;
	public Transform aim2prefab;
	/// <summary>
	/// Bombs left: set to 5 in GameStart and shown in boomcount every frame.
	/// </summary>
	private int count14;
	public Transform arrowsprefab;
	public tk2dClippedSprite colorprefab;
	/// <summary>
	/// M and N are the drag's y and x deltas, M1 is the press point and M2 is the pointer's current
	/// world point.
	/// </summary>
	private float M;
	private float N;
	private Vector3 M1;
	private Vector3 M2;
	private tk2dClippedSprite  yourcolor;
	public tk2dTextMesh  boomcount;
	/// <summary>
	/// Drag direction scaled so that |strengthx| + |strengthy| equals the drag power, capped at 1.
	/// OnMouseUp multiplies both by 900.
	/// </summary>
	private float strengthx;
	private float strengthy;
	/// <summary>
	/// Holds only the most recent bomb, so GameDestroy can remove only that one.
	/// </summary>
	private Rigidbody temp;
	private Transform  myaim1;
	private Transform  myaim2;
	private Transform  myaim3;
	private Transform  myaim4;
	private Transform yourarrows;
	private bool Ifarrows = false;
	/// <summary>
	/// Cleared on a win or a loss, which freezes the countdown and refuses further throws.
	/// </summary>
	private bool timecontrol;
	public tk2dTextMesh timeX;
	/// <summary>
	/// Start time of the level. Mytime's initial 60 is overwritten on the first Update.
	/// </summary>
	private float t;
	private float Mytime=60;
	// Use this for initialization
	void Start () {
		GameEventManager.GameDestroy += GameDestroy;
		GameStart ();
	}
	
	void GameStart(){
		timecontrol = true;
		t = ScenesManage.Yourtime;
		Boom.repeatboom = true;
		Boom.Myboomtime = false;
		Ifarrows = false;
		AimTargetOne.dienumber = 0;
		count14 = 5;
		// The thrower, arrow and bar share one point, which is also where bombs spawn.
		yourthrow = (tk2dSpriteAnimator)Instantiate (throwprefab, new Vector3 (-4.24524f,-2.487051f,0), Quaternion.identity);	
		yourarrows = (Transform)Instantiate (arrowsprefab, new Vector3 (-4.24524f,-2.487051f,0), Quaternion.identity);
		yourcolor = (tk2dClippedSprite)Instantiate(colorprefab,new Vector3 (-4.24524f,-2.487051f,0), Quaternion.identity);
		myaim1 = (Transform)Instantiate (aim1prefab, new Vector3 (0.2225881f,0.9868497f,0), Quaternion.identity);
		myaim2 = (Transform)Instantiate (aim2prefab, new Vector3 (0.2225881f,-2.303441f,0), Quaternion.identity);
		myaim3 = (Transform)Instantiate (aim1prefab, new Vector3 (2.466702f,0.9868497f,0), Quaternion.identity);
		myaim4 = (Transform)Instantiate (aim2prefab, new Vector3 (2.466702f,-2.303441f,0), Quaternion.identity);
		// The arrow and bar stay hidden until a press starts aiming.
		yourcolor.gameObject.SetActive (false);
		yourarrows.gameObject.SetActive (false);
	}
	void OnMouseDown () {
		M1 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		Ifarrows = true;
		yourcolor.gameObject.SetActive (true);
		yourarrows.gameObject.SetActive (true);
	}
	
	void OnMouseUp () {
		Ifarrows = false;
		yourcolor.gameObject.SetActive (false);
		yourarrows.gameObject.SetActive (false);
		// A release that fails any of these checks only hides the aim.
		if (count14 > 0 && Boom.repeatboom && timecontrol) {
			temp = (Rigidbody)Instantiate (boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity);	
			temp.AddForce (strengthx * 900, strengthy * 900, 0);				
			count14 = count14 - 1;
			yourthrow.Play ("throwing");
			// No further throw is accepted while this flag stays false.
			Boom.repeatboom = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Mytime > 0 && timecontrol) {
			// Example: with t = 10 and Time.time = 25, Mytime = 30 - 15 = 15, shown as
			// "time:15.0". It stops changing once it reaches 0 or below, or once timecontrol is
			// false.
			Mytime = 30 - (Time.time - t);
		}
		timeX.text="time:"+Mytime.ToString("0.0");
		boomcount.text = count14.ToString ();
		M2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if (Ifarrows) {
			// Both z values are dropped, so only the drag length in the x-y plane counts.
			float q=Vector3.Distance(new Vector3(M1.x,M1.y,0),new Vector3(M2.x,M2.y,0));	
			M = M2.y - M1.y;
			N = M2.x - M1.x;
			yourarrows.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2 (M, N) * Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2 (M, N) * Mathf.Rad2Deg);
			// A drag of 3 world units gives p = 1. The bar's clip width follows p with no cap.
			float p=q/3;
			Rect rect = new Rect (0, 0, p, 1);
			yourcolor.ClipRect=rect;
			
			
			// Each sign case divides by |M| + |N|, so the pair keeps the drag direction with |x| +
			// |y| = p. The zero drag is caught first so no branch divides by 0. Example: (N, M) =
			// (1.5, 0) gives p = 0.5, strengthx = 0.5 and strengthy = 0.
			if (p < 1) {
				if (M == 0 && N == 0) {
					strengthx = 0;
					strengthy = 0;
				}
				if (M >= 0 && N > 0 || M > 0 && N == 0) {
					strengthy = p * M / (M + N);
					strengthx = p * N / (M + N);
				}
				if (M>=0 && N<0) {
					strengthy = p * M / (M - N);
					strengthx = p * N / (M - N);
				}
				if (M<0 && N>=0) {
					strengthy = p * M / (N - M);
					strengthx = p * N / (N - M);
				}
				// With M < 0 and N == 0, this branch and the previous one both match, and both
				// yield the same values.
				if (M < 0 && N <=0) {
					strengthy = p * M /(-M-N);
					strengthx = p * N /(-M-N);
				}	
			} else if (p >= 1) {
				if (M == 0 && N == 0) {
					strengthx = 0;
					strengthy = 0;
				}
				if (M >= 0 && N > 0 || M > 0 && N == 0) {
					strengthy = M /( M + N);
					strengthx = N / (M + N);
				}
				if (M>=0 && N<0) {
					strengthy = M / (M - N);
					strengthx = N / (M - N);
				}
				if (M<0 && N>=0) {
					strengthy = M / (N - M);
					strengthx = N / (N - M);
				}
				if (M < 0 && N <=0) {
					strengthy = M /(-M - N);
					strengthx = N /(-M - N);
				}	
			}	
		}
		
		if (AimTargetOne.dienumber == 4) {//目标全部碎掉
			Next.nexttr=false;
			PlayerPrefs.SetInt ("game_15",1);
			timecontrol=false;
		}
		// Because && binds tighter than ||, this is a loss when no bombs remain and repeatboom is
		// true, or when time runs out before all four targets break. The check is re-run every
		// frame.
		if (count14 == 0 && Boom.repeatboom || Mytime<=0 && AimTargetOne.dienumber!=4) { //投誉结束 loss
			StartCoroutine(myfail());
			timecontrol=false;
		}
	}
	/// <summary>
	/// Rechecks after 2 seconds, so a target broken by the last bomb during that wait still avoids
	/// the fail signal.
	/// </summary>
	IEnumerator myfail(){
		yield return new WaitForSeconds (2);
		if (AimTargetOne.dienumber != 4) {
			Fail.failtr=false;
		}
	}
	
	void GameDestroy(){
		// Restores the normal time scale and the shared counter. The null checks skip objects that
		// are already gone.
		Time.timeScale = 1;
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
		if (myaim3 != null) {
			Destroy (myaim3.gameObject);
		}
		if (myaim4 != null) {
			Destroy (myaim4.gameObject);
		}
		if (temp != null) {
			Destroy (temp.gameObject);
		}
	}
	void OnDestroy() {
		// Unhooks from the static event so it no longer calls into this destroyed component.
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
