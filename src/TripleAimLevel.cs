/*
 * Runs a three-target level the same way as SingleAimLevel. Start spawns the thrower, arrow, power
 * bar and three targets; a mouse drag on this object aims, and the release throws a bomb. Five
 * bombs are allowed, and a new one only after Boom.repeatboom reports that the last one is gone.
 * The level is won when AimTargetOne.dienumber reaches 3, which saves game_10 and sets Next.nexttr
 * false. Spending all bombs or the 30 s timer sets Fail.failtr false after 2 s unless three kills
 * are in by then.
 */
using UnityEngine;
using System.Collections;

public class TripleAimLevel : MonoBehaviour {

	public tk2dSpriteAnimator throwprefab;
	private tk2dSpriteAnimator yourthrow;
	public Rigidbody boomprefab;

	public Transform aim1prefab;
	public Transform aim1_1prefab;
	public Transform aim1_2prefab;

	/// <summary>
	/// Bombs left: starts at 5, drops on each throw and is shown in boomcount.
	/// </summary>
	private int count09;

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
	private Transform myaim2;
	private Transform myaim3;

	private Transform yourarrows;
	private bool Ifarrows;
	
	private void Start () 
	{
		GameEventManager.GameDestroy += GameDestroy;
		timecontrol = true;
		t = ScenesManage.Yourtime;
		Boom.repeatboom = true;
		Boom.Myboomtime = false;
		Ifarrows = false;
		// Every target prefab must add to this shared counter for the win check to reach 3.
		AimTargetOne.dienumber = 0;
		count09 = 5;
		
		yourthrow = Instantiate (throwprefab, new Vector3(-3.404481f,-1.258756f,0), Quaternion.identity) as tk2dSpriteAnimator;
		yourarrows = Instantiate (arrowsprefab, new Vector3(-3.404481f,-1.258756f), Quaternion.identity)as Transform;
		yourcolor = Instantiate (colorprefab, new Vector3 (-3.404481f, -1.258756f, 0), Quaternion.identity)as tk2dClippedSprite;

		myaim1 = Instantiate(aim1prefab, new Vector3(-0.09403853f, 0.3303698f, 0) , Quaternion.identity)as Transform;
		myaim2 = Instantiate(aim1_1prefab, new Vector3(1.281305f, 1.044172f, 0) , Quaternion.identity)as Transform;
		myaim3 = Instantiate(aim1_2prefab, new Vector3(3.001684f, 1.856245f, 0) , Quaternion.identity)as Transform;

		yourcolor.gameObject.SetActive (false);
		yourarrows.gameObject.SetActive (false);
		

	}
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
		// A throw needs bombs left, the previous bomb finished, and a level not yet ended by a
		// win, a loss or a time-out.
		if (count09 > 0 && Boom.repeatboom && timecontrol) 
		{
			temp = Instantiate (boomprefab, new Vector3(yourthrow.transform.position.x,yourthrow.transform.position.y,0),Quaternion.identity) as Rigidbody;
			// |strengthx| + |strengthy| is at most 1, so neither force component exceeds 900.
			temp.AddForce (strengthx*900,strengthy*900,0);
			count09 -= 1;
			yourthrow.Play("throwing");
			Boom.repeatboom = false;
		}
	}
	private float Mytime = 60;
	public tk2dTextMesh timeX;
	private float t;
	private bool timecontrol;
	private void Update()
	{
		if (Mytime > 0 && timecontrol) 
		{
			Mytime = 30-(Time.time-t);
		}
		timeX.text = "time:" + Mytime.ToString("0.0");
		boomcount.text = count09.ToString ();
		M2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if (Ifarrows)
		{
			float s = Vector3.Distance (new Vector3 (M1.x,M1.y,0),new Vector3 (M2.x,M2.y,0));
			M = M2.y - M1.y;
			N = M2.x - M1.x;
			yourarrows.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			float power;
			power = (float)(s/3.0);

			Rect d = new Rect (0, 0, power, 1);
			yourcolor.ClipRect = d;
			if (power < 1)
			{
				if (M == 0 && N == 0) {
					strengthx = 0;
					strengthy = 0;
				}
				if (M >= 0 && N > 0 || M > 0 && N == 0) {
					strengthy = power*M/(M+N);
					strengthx = power*N/(M+N);
				}
				if (M >= 0 && N < 0) {
					strengthy = power*M/(M-N);
					strengthx = power*N/(M-N);
				}
				// Dragging down-right, e.g. M = -1, N = 2: s ≈ 2.236, power ≈ 0.745 and N - M = 3,
				// so strengthy ≈ -0.248, strengthx ≈ 0.497 and the force is about (447, -224).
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
				// At full bar the same split is unscaled: M = 3, N = -3 gives strengthy 0.5,
				// strengthx -0.5 and a force of (-450, 450). A zero-length drag leaves both at 0.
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
		if (AimTargetOne.dienumber == 3) 
		{
			Next.nexttr = false;
			PlayerPrefs.SetInt("game_10",1);
			timecontrol = false; 
		}
		// Either the bombs are spent and the last one has finished, or time ran out without three
		// kills. Setting timecontrol false stops the clock and blocks further throws.
		if ((count09==0 && Boom.repeatboom) || (Mytime <= 0 && AimTargetOne.dienumber != 3)) 
		{
			StartCoroutine(myfail());
			timecontrol = false;
		}
		
		
	}
	private IEnumerator myfail()
	{
		yield return new WaitForSeconds(2);
		if(AimTargetOne.dienumber != 3)
		{
			Fail.failtr = false;
		}
	}
	/// <summary>
	/// Restores the normal time scale, zeroes the kill counter and destroys each spawned object
	/// still alive; the null checks skip objects already gone, such as a bomb that destroyed
	/// itself.
	/// </summary>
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
			Destroy (yourcolor.gameObject);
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
			Destroy (temp.gameObject);
		}
	}
	private void OnDestroy()
	{
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
