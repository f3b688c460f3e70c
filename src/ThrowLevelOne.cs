/*
 * Runs the first throwing level: one target at the right, five bombs and a 30-second clock.
 * OnMouseDown stores the press point and shows the aim visuals. Update aims them at the pointer
 * and keeps strengthx and strengthy current, and OnMouseUp throws a bomb with them. A hit that
 * sets AimTargetOne.dienumber to 1 wins, and running out of bombs or time starts a delayed failure
 * check. GameDestroy, run through GameEventManager, removes what GameStart spawned.
 */
using UnityEngine;
using System.Collections;

public class ThrowLevelOne : MonoBehaviour {


    public tk2dSpriteAnimator throwprefab;
    public Rigidbody boomprefab;
    public Transform aim1prefab;
    private int count01 = 0;
      float M;
		float N;
		/// <summary>
		/// Direction split of the last drag: |strengthx|+|strengthy| equals the drag power, capped
		/// at 1. Both keep their values between drags.
		/// </summary>
		float strengthx;
		float strengthy;
		Vector3 M1,M2;
	
		tk2dSpriteAnimator yourthrow;
    public Transform arrowsprefab;
	public tk2dClippedSprite colorprefab;
   	Rigidbody temp;
		Transform myaim1;

		Transform yourarrows;
		tk2dClippedSprite yourcolor;

		bool timecontrol;
		bool Ifarrows=false;
		public tk2dTextMesh timeX;
		float t;
		float Mytime = 60;

	public tk2dTextMesh boomcount;



void Start()
{
GameEventManager.GameDestroy += GameDestroy;
GameStart ();
}


void Awake ()
{

}

void GameStart()
{
	timecontrol = true;
	t = ScenesManage.Yourtime;
	Boom.repeatboom=true;
	Boom.Myboomtime=false;
	Ifarrows=false;
	AimTargetOne.dienumber = 0;
	count01 = 5;
	yourthrow =(tk2dSpriteAnimator) Instantiate(throwprefab, new Vector3(-4.2f,-1.837777f,0f), Quaternion.identity);
	myaim1 = (Transform)Instantiate (aim1prefab, new Vector3(4.400965f, -1.874379f, 0f), Quaternion.identity);
	yourcolor = (tk2dClippedSprite)Instantiate(colorprefab, new Vector3(-4.2f,-1.837777f,0f), Quaternion.identity);
	yourarrows = (Transform)Instantiate (arrowsprefab, new Vector3(-4.2f,-1.837777f,0f), Quaternion.identity);
	yourcolor.gameObject.SetActive (false);
	yourarrows.gameObject.SetActive (false);
}
void OnMouseDown()
{
	// Screen point to world point, so M1 and the later M2 are compared in world units.
	M1 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	Ifarrows = true;
	yourcolor.gameObject.SetActive (true);
	yourarrows.gameObject.SetActive (true);

}
void OnMouseUp()
{
	Ifarrows = false;
	yourcolor.gameObject.SetActive (false);
	yourarrows.gameObject.SetActive (false);
	// Only the latest bomb is kept in temp, and GameDestroy removes just that one.
	if (count01 >0&&Boom.repeatboom&&timecontrol) {

		temp = (Rigidbody)Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity);
		temp.AddForce(strengthx*900,strengthy*900,0);          
		count01--;
		Boom.repeatboom=false;
				yourthrow.Play("throwing");
	}

}
	
	void Update () {



		if (Mytime > 0&&timecontrol) {

			Mytime=30-(Time.time-t);
		}
		timeX.text = "time:"+Mytime.ToString("0.0");

	boomcount.text = count01.ToString ();


		M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Ifarrows) {
			// z is dropped, so only the on-screen offset counts toward power.
			float s = Vector3.Distance (new Vector3(M1.x, M1.y, 0), new Vector3(M2.x, M2.y, 0));
			M = M2.y - M1.y;
			N = M2.x - M1.x;
		
			// Atan2 returns the drag angle, for example 45 degrees for equal right and up offsets,
			// and both sprites rotate to it.
			yourarrows.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			float h = s / 3;
			Rect r1 = new Rect (0, 0, h, 1);
			yourcolor.ClipRect = r1;
			if (h < 1) {
				if(M==0&&N==0){ strengthx=0;strengthy=0;}
				if(M>=0&&N>0||M>0&&N==0){ strengthy=h*(M)/(M+N);strengthx=h*(N)/(M+N);}
				if(M>=0&&N<0){ strengthy=h*(M)/(M-N);strengthx=h*(N)/(M-N);}
				if(M<0&&N>=0){ strengthy=h*(M)/(N-M);strengthx=h*(N)/(N-M);}
				if(M<0&&N<=0){ strengthy=h*(M)/(-M-N);strengthx=h*(N)/(-M-N);}
			}
			else if(h>=1){
					
				// A press and release at one point leaves both strengths zero, so the bomb only
				// falls.
				if(M==0&&N==0){ strengthx=0;strengthy=0;}
				if(M>=0&&N>0||M>0&&N==0){ strengthy=(M)/(M+N);strengthx=(N)/(M+N);}
				if(M>=0&&N<0){ strengthy=(M)/(M-N);strengthx=(N)/(M-N);}
				if(M<0&&N>=0){ strengthy=(M)/(N-M);strengthx=(N)/(N-M);}
				if(M<0&&N<=0){ strengthy=(M)/(-M-N);strengthx=(N)/(-M-N);}						
			}
			
		}

	// Winning stops the clock, clears Next.nexttr and stores 1 under game_2. This runs every frame
	// once dienumber is 1.
	if(AimTargetOne.dienumber==1){    Next.nexttr=false; PlayerPrefs.SetInt ("game_2",1); timecontrol=false;}
		if ((count01 == 0 && Boom.repeatboom)||(Mytime<=0&&AimTargetOne.dienumber!=1)) {
	StartCoroutine(myfail());
			timecontrol=false;
		}
	}

	/// <summary>
	/// The two-second wait lets a hit by the last bomb still count. Fail.failtr is cleared only if
	/// the target is not down by then.
	/// </summary>
	IEnumerator myfail()
	{
	yield return new WaitForSeconds(2);
		if (AimTargetOne.dienumber != 1) {
			Fail.failtr = false;

		}
	}



	void GameDestroy()
	{
		// Time.timeScale goes back to 1, and dienumber is reset before the spawned objects are
		// destroyed.
		Time.timeScale = 1;
		AimTargetOne.dienumber = 0;
		if(yourthrow!=null)
		{ 
			Destroy(yourthrow.gameObject);
		}
		
		if(yourarrows!=null)
		{ 
			Destroy(yourarrows.gameObject);
		}
		if(yourcolor!=null)
		{
			Destroy(yourcolor.gameObject);
		}
		if(myaim1!=null)
		{
			Destroy(myaim1.gameObject);
		}

		
		if(temp!=null)
		{
			Destroy(temp.gameObject);
		}    
	}



	void OnDestroy()
	{
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
