/*
 * Runs a single-target throwing level with five bombs and a 30-second limit. A press on the
 * collider records where aiming starts. Each frame while the button is held, the drag sets the
 * arrow and bar rotation, the bar width and the strength pair. The release turns that pair into a
 * force on a new bomb. Breaking the one target sets Next.nexttr false and unlocks "game_3".
 * Running out of bombs or time triggers the delayed fail check. GameDestroy is called through
 * GameEventManager and clears the spawned objects.
 */
using UnityEngine;
using System.Collections;

public class ThrowLevel2 : MonoBehaviour {
	public tk2dSpriteAnimator  throwprefab;
	tk2dSpriteAnimator yourthrow;
	public Transform aim1prefab;
	public Rigidbody boomprefab;
	/// <summary>
	/// Bomb count, starting at 5.
	/// </summary>
	private int count02;
	public Transform arrowsprefab;
	public tk2dClippedSprite colorprefab;
	private float M;
	private float N;
	private Vector3 M1;
	private Vector3 M2;
	private tk2dClippedSprite  yourcolor;
	private float strengthx;
	private float strengthy;
	/// <summary>
	/// The latest bomb only. Earlier bombs are not referenced here.
	/// </summary>
	private Rigidbody temp;
	private Transform  myaim1;
	private Transform yourarrows;
	/// <summary>
	/// Set by OnMouseDown and cleared by OnMouseUp. Update reads it to decide whether to aim.
	/// </summary>
	private bool Ifarrows = false;
	public tk2dTextMesh  boomcount;
	private bool timecontrol;
	public tk2dTextMesh timeX;
	private float t;
	private float Mytime=60;
	// Use this for initialization
	void Start () {
		GameEventManager.GameDestroy += GameDestroy;
		GameStart ();
	}
	
	void GameStart(){
		timecontrol = true;
		// Countdown origin comes from ScenesManage.Yourtime, not from Time.time at this call.
		t = ScenesManage.Yourtime;
		Boom.repeatboom = true;
		Boom.Myboomtime = false;
		Ifarrows = false;
		AimTargetOne.dienumber = 0;
		count02 = 5;
		yourthrow = (tk2dSpriteAnimator)Instantiate (throwprefab, new Vector3 (-3.382898f, 0.3053279f,0), Quaternion.identity);	
		yourcolor = (tk2dClippedSprite)Instantiate(colorprefab,new Vector3 (-3.382898f, 0.3053279f,0), Quaternion.identity);
		yourarrows = (Transform)Instantiate (arrowsprefab, new Vector3  (-3.382898f, 0.3053279f,0), Quaternion.identity);
		// The level's only target.
		myaim1 = (Transform)Instantiate (aim1prefab, new Vector3 (2.450203f,-1.973201f,0), Quaternion.identity);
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
		// Checks the remaining bombs, the shared throw gate and the running clock before spawning.
		if (count02 > 0 && Boom.repeatboom && timecontrol) {
			temp = (Rigidbody)Instantiate (boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity);	
			temp.AddForce (strengthx * 900, strengthy * 900, 0);				
			count02 = count02 - 1;
			yourthrow.Play ("throwing");
			// Closes the gate so a second release cannot throw until repeatboom is true again.
			Boom.repeatboom = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Mytime > 0 && timecontrol) {
			// Example: 12 seconds after t, Mytime = 30 - 12 = 18.
			Mytime = 30 - (Time.time - t);
		}
		timeX.text="time:"+Mytime.ToString("0.0");
		boomcount.text = count02.ToString ();
		M2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if (Ifarrows) {
			float q=Vector3.Distance(new Vector3(M1.x,M1.y,0),new Vector3(M2.x,M2.y,0));	
			M = M2.y - M1.y;
			N = M2.x - M1.x;
			yourarrows.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2 (M, N) * Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles = new Vector3 (0, 0, Mathf.Atan2 (M, N) * Mathf.Rad2Deg);
			// Power is the drag length over 3, so a 1.5-unit drag gives p = 0.5.
			float p=q/3;

			Rect rect = new Rect (0, 0, p, 1);
			yourcolor.ClipRect=rect;

			// Dividing by |M| + |N| keeps the drag direction and makes |strengthx| + |strengthy| =
			// p.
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
		
		// One broken target is enough to win.
		if (AimTargetOne.dienumber == 1) {//目标全部碎掉
			Next.nexttr=false;
			PlayerPrefs.SetInt ("game_3",1);
			timecontrol=false;
		}
		// This condition holds on every later frame, so the clock stays frozen.
		if (count02 == 0 && Boom.repeatboom || Mytime<=0 && AimTargetOne.dienumber!=1) {//投誉结束 loss
			StartCoroutine(myfail());
			timecontrol=false;
		}
	}
	IEnumerator myfail(){
		// Clears Fail.failtr only if the target still stands after 2 seconds.
		yield return new WaitForSeconds (2);
		if (AimTargetOne.dienumber != 1) {
			Fail.failtr=false;
		}
	}
	
	void GameDestroy(){
		// The time scale is reset because another scene may have changed it.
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
		if (temp != null) {
			Destroy (temp.gameObject);
		}
	}
	void OnDestroy() {
		// Detaches from the static event when this component is destroyed.
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
