/*
 * Runs a one-target level: it spawns a thrower, an aiming arrow, a power bar and one target, then
 * turns a mouse drag into a bomb throw. A press on this object anchors the drag. Update turns the
 * drag into the arrow angle, the bar fill and strengthx/strengthy, and the release spawns a bomb
 * pushed by that strength. Up to five bombs can be thrown, one at a time, because Boom.repeatboom
 * stays false until the previous bomb is gone. One kill saves game_4 and sets Next.nexttr false;
 * running out of bombs or time sets Fail.failtr false after 2 s.
 */
using UnityEngine;
using System.Collections;

public class SingleAimLevel : MonoBehaviour {

	public tk2dSpriteAnimator throwprefab;
	private tk2dSpriteAnimator yourthrow;

	public Transform aim1prefab;
	public Rigidbody boomprefab;

	private int count06;

	public Transform arrowsprefab;
	public tk2dClippedSprite colorprefab;
	private float M;
	private float N;
	private Vector3 M1;
	private	Vector3 M2;
	private tk2dClippedSprite yourcolor;

	public tk2dTextMesh boomcount;

	private float strengthx;
	private float strengthy;

	private Rigidbody temp;
	private Transform myaim1;

	private Transform yourarrows;
	private bool Ifarrows;
	
	private void Start () 
	{
		GameEventManager.GameDestroy += GameDestroy;
		GameStart ();

	}
	private bool timecontrol;
	private void GameStart()
	{
		timecontrol = true;
		t = ScenesManage.Yourtime;
		Boom.repeatboom = true;
		Boom.Myboomtime = false;
		Ifarrows = false;
		// dienumber is static, so it is zeroed here before this level's target can add to it.
		AimTargetOne.dienumber = 0;
		count06 = 5;
		
		yourthrow = Instantiate(throwprefab,new Vector3(-3.218539f,1f,0), Quaternion.identity) as tk2dSpriteAnimator;
		yourcolor = Instantiate (colorprefab, new Vector3 (-3.218539f, 1f, 0), Quaternion.identity)as tk2dClippedSprite;
		yourarrows = Instantiate (arrowsprefab, new Vector3 (-3.218539f, 1f), Quaternion.identity)as Transform;
		myaim1 = Instantiate(aim1prefab, new Vector3(-2.120482f, -2.113649f, 0) , Quaternion.identity)as Transform;

		yourcolor.gameObject.SetActive (false);
		yourarrows.gameObject.SetActive (false);
		

	}
	/// <summary>
	/// Unity calls this only when the press lands on this object's collider; M1 is the drag anchor.
	/// </summary>
	private void OnMouseDown()
	{
		M1 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		Ifarrows = true;
		yourcolor.gameObject.SetActive (true);
		yourarrows.gameObject.SetActive (true);
	}
	private void OnMouseUp()
	{
		Ifarrows = false;
		yourcolor.gameObject.SetActive (false);
		yourarrows.gameObject.SetActive (false);
		if (count06 > 0 && Boom.repeatboom && timecontrol) 
		{
			temp = Instantiate (boomprefab, new Vector3(yourthrow.transform.position.x,yourthrow.transform.position.y,0),Quaternion.identity) as Rigidbody;
			temp.AddForce (strengthx*900,strengthy*900,0);
			count06 -= 1;
			yourthrow.Play("throwing");
			Boom.repeatboom = false;
		}
	}
	private float Mytime = 60;
	public tk2dTextMesh timeX;
	private float t;
	private void Update()
	{
		if (Mytime > 0 && timecontrol) 
		{
			// Counts down from 30 s after ScenesManage.Yourtime: with t = 10 and Time.time = 25 it
			// shows 15.0. Once timecontrol is false or Mytime reaches 0, the value freezes and may
			// read slightly below 0.
			Mytime = 30-(Time.time-t);
		}
		timeX.text = "time:" + Mytime.ToString("0.0");

		boomcount.text = count06.ToString ();
		M2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if (Ifarrows)
		{
			float s = Vector3.Distance (new Vector3 (M1.x,M1.y,0),new Vector3 (M2.x,M2.y,0));
			M = M2.y - M1.y;
			N = M2.x - M1.x;
			yourarrows.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			float power;
			// A 3-unit drag fills the bar completely; power is used as the bar's clip width.
			power = (float)(s/3.0);

			Rect d = new Rect (0, 0, power, 1);
			yourcolor.ClipRect = d;
			if (power < 1)
			{
				if (M == 0 && N == 0) {
					strengthx = 0;
					strengthy = 0;
				}
				// Each branch divides by |M| + |N|, so |strengthx| + |strengthy| equals power and
				// the force points along the drag. E.g. M = N = 1.5 gives power ≈ 0.707, each
				// strength ≈ 0.354, and a force of about (318, 318).
				if (M >= 0 && N > 0 || M > 0 && N == 0) {
					strengthy = power*M/(M+N);
					strengthx = power*N/(M+N);
				}
				if (M >= 0 && N < 0) {
					strengthy = power*M/(M-N);
					strengthx = power*N/(M-N);
				}
				if (M < 0 && N >= 0) {
					strengthy = power*M/(N-M);
					strengthx = power*N/(N-M);
				}	
				if (M < 0 && N <= 0) {
					strengthy = power*M/(-M-N);
					strengthx = power*N/(-M-N);
				}
			}
			else if(power >= 1)
			{
				if (M == 0 && N == 0) {
					strengthx = 0;
					strengthy = 0;
				}
				if (M >= 0 && N > 0 || M > 0 && N == 0) {
					strengthy = M/(M+N);
					strengthx = N/(M+N);
				}
				if (M >= 0 && N < 0) {
					strengthy = M/(M-N);
					strengthx = N/(M-N);
				}
				if (M < 0 && N >= 0) {
					strengthy = M/(N-M);
					strengthx = N/(N-M);
				}	
				if (M < 0 && N <= 0) {
					strengthy = M/(-M-N);
					strengthx = N/(-M-N);
				}		
			}

		}
		if (AimTargetOne.dienumber == 1) 
		{
			Next.nexttr = false;
			PlayerPrefs.SetInt("game_4",1);
			timecontrol = false;
		}
		// myfail rechecks dienumber after 2 s, so a kill that lands in that window stops the fail.
		if ((count06==0 && Boom.repeatboom) || Mytime <= 0 && AimTargetOne.dienumber != 1) 
		{
			StartCoroutine(myfail());
			timecontrol = false;
		}


	}
	private IEnumerator myfail(){
		yield return new WaitForSeconds(2);
		if(AimTargetOne.dienumber != 1){
			Fail.failtr = false;
		}

	}
	private void GameDestroy()
	{
		Time.timeScale = 1;
		AimTargetOne.dienumber = 0;
		if (yourthrow != null)
		{
			Destroy(yourthrow.gameObject);
		}
		if(yourarrows != null)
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
	private void OnDestroy()
	{
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
