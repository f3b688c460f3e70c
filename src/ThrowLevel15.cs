/*
 * Runs a five-target throwing level with five bombs and a 45-second limit. A drag that starts on
 * this object's collider aims the throw, and the release launches a bomb from the thrower. Update
 * shows the remaining time and bombs, turns the current drag into the arrow angle, bar clip width
 * and strength, and checks for a win or a loss. Static fields in Boom, AimTargetOne, Next and Fail
 * carry the throw gate, the target tally and the end signals. GameDestroy, subscribed in Start and
 * unsubscribed in OnDestroy, clears the objects this level spawned.
 */
using UnityEngine;
using System.Collections;

public class ThrowLevel15 : MonoBehaviour {
	public tk2dSpriteAnimator  throwprefab;
	tk2dSpriteAnimator yourthrow;
	public Rigidbody boomprefab;
	public Transform aim1prefab;
	public Transform aim2prefab;
	/// <summary>
	/// Remaining bombs, which OnMouseUp reduces by one per accepted throw.
	/// </summary>
	private int count15;
	public Transform arrowsprefab;
	public tk2dClippedSprite colorprefab;
	private float M;
	private float N;
	/// <summary>
	/// M1 is fixed at the press. M2 is refreshed every frame, even when not aiming.
	/// </summary>
	private Vector3 M1;
	private Vector3 M2;
	private tk2dClippedSprite  yourcolor;
	public tk2dTextMesh  boomcount;
	/// <summary>
	/// Written only while aiming, so a release uses the values from the last aimed frame.
	/// </summary>
	private float strengthx;
	private float strengthy;
	private Rigidbody temp;
	private Transform  myaim1;
	private Transform  myaim2;
	private Transform  myaim3;
	private Transform  myaim4;
	/// <summary>
	/// The fifth target, which the earlier levels in this set do not have.
	/// </summary>
	private Transform  myaim5;
	private Transform yourarrows;
	private bool Ifarrows = false;
	/// <summary>
	/// True from GameStart until the level is won or lost.
	/// </summary>
	private bool timecontrol;
	public tk2dTextMesh timeX;
	private float t;
	/// <summary>
	/// Counts down from 45 via Update.
	/// </summary>
	private float Mytime=60;
	// Use this for initialization
	void Start () {
		GameEventManager.GameDestroy += GameDestroy;
		GameStart ();
	}
	
	void GameStart(){
		timecontrol = true;
		t = ScenesManage.Yourtime;
		// These static flags are reset here because another level may have left them changed.
		Boom.repeatboom = true;
		Boom.Myboomtime = false;
		Ifarrows = false;
		AimTargetOne.dienumber = 0;
		count15 = 5;
		yourthrow = (tk2dSpriteAnimator)Instantiate (throwprefab, new Vector3 (-4.24524f,-0.1001291f,0), Quaternion.identity);	
		yourarrows = (Transform)Instantiate (arrowsprefab, new Vector3 (-4.24524f,-0.1001291f,0), Quaternion.identity);
		yourcolor = (tk2dClippedSprite)Instantiate(colorprefab,new Vector3 (-4.24524f,-0.1001291f,0), Quaternion.identity);
		// Targets are spread over several heights, with aim2prefab used three times and aim1prefab
		// twice.
		myaim1 = (Transform)Instantiate (aim1prefab, new Vector3 (2.403265f,-0.42101f,0), Quaternion.identity);
		myaim2 = (Transform)Instantiate (aim2prefab, new Vector3 (3.577918f,-2.440717f,0), Quaternion.identity);
		myaim3 = (Transform)Instantiate (aim1prefab, new Vector3 (-2.459272f,-2.440713f,0), Quaternion.identity);
		myaim4 = (Transform)Instantiate (aim2prefab, new Vector3 (0.8161099f,-2.440717f,0), Quaternion.identity);
		myaim5 = (Transform)Instantiate (aim2prefab, new Vector3 (-0.879864f,-0.604623f,0), Quaternion.identity);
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
		// Requires a bomb in hand, the repeatboom gate open, and the level still running.
		if (count15 > 0 && Boom.repeatboom && timecontrol) {
			temp = (Rigidbody)Instantiate (boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity);	
			// The force is strength times 900, so a full-power drag straight right pushes with x =
			// 900.
			temp.AddForce (strengthx * 900, strengthy * 900, 0);				
			count15 = count15 - 1;
			yourthrow.Play ("throwing");
			Boom.repeatboom = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Mytime > 0 && timecontrol) {
			// Remaining time is 45 minus the seconds elapsed since t.
			Mytime = 45 - (Time.time - t);
		}
		timeX.text="time:"+Mytime.ToString("0.0");
		boomcount.text = count15.ToString ();
		M2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if (Ifarrows) {
			// Drag length measured in the x-y plane only.
			float q=Vector3.Distance(new Vector3(M1.x,M1.y,0),new Vector3(M2.x,M2.y,0));	
			M = M2.y - M1.y;
			N = M2.x - M1.x;
			// Atan2 takes (y, x), so the arrow and bar point from the press point toward the
			// pointer.
			yourarrows.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2 (M, N) * Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2 (M, N) * Mathf.Rad2Deg);
			float p=q/3;
			// The bar's width tracks p, where 3 units of drag gives p = 1.
			Rect rect = new Rect (0, 0, p, 1);
			yourcolor.ClipRect=rect;
			
			
			// Below full power, the direction is scaled by p. Example: (N, M) = (-1, 0.5) gives p
			// ≈ 0.37, strengthx ≈ -0.25 and strengthy ≈ 0.12.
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
		
		// A win unlocks "game_16" in PlayerPrefs and stops the clock.
		if (AimTargetOne.dienumber == 5) {//目标全部碎掉
			Next.nexttr=false;
			PlayerPrefs.SetInt ("game_16",1);
			timecontrol=false;
		}
		// A loss occurs when the bombs are spent with the gate open again, or when time is up with
		// fewer than 5 targets broken.
		if (count15 == 0 && Boom.repeatboom || Mytime<=0 && AimTargetOne.dienumber!=5) { //投誉结束 loss
			StartCoroutine(myfail());
			timecontrol=false;
		}
	}
	IEnumerator myfail(){
		// The 2-second delay lets a pending bomb finish breaking targets before the fail flag is
		// cleared.
		yield return new WaitForSeconds (2);
		if (AimTargetOne.dienumber != 5) {
			Fail.failtr=false;
		}
	}
	
	void GameDestroy(){
		// Sets the time scale back to 1 and zeroes the shared counter so the next level starts
		// clean.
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
		if (myaim5 != null) {
			Destroy (myaim5.gameObject);
		}
		// Only the most recent bomb is tracked here.
		if (temp != null) {
			Destroy (temp.gameObject);
		}
	}
	void OnDestroy() {
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
