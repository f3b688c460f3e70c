/*
 * Runs a throwing level with two targets stacked at the right, five bombs and a 45-second clock.
 * The press, drag and release steps match the single-target levels. OnMouseDown marks the start,
 * Update aims the arrow and bar and sets the strength pair, and OnMouseUp spawns a bomb. The level
 * is won only when AimTargetOne.dienumber reaches 2. A loss comes when bombs run out with
 * Boom.repeatboom set again, or when time ends with fewer than two hits. GameDestroy clears both
 * targets along with the thrower, aim visuals and latest bomb.
 */
using UnityEngine;
using System.Collections;

public class ThrowLevelTwelve : MonoBehaviour {


	public tk2dSpriteAnimator throwprefab;
	private  tk2dSpriteAnimator yourthrow;
	public Rigidbody boomprefab;
	public Transform aim1prefab;
	/// <summary>
	/// Second target, placed below the first. The win count of 2 depends on both.
	/// </summary>
	public Transform aim2prefab;
	private int count12 = 0;
	float M;
	float N;
	Vector3 M1,M2;
	tk2dClippedSprite yourcolor;
	public Transform arrowsprefab;
	public tk2dClippedSprite colorprefab;
	Rigidbody temp;
	Transform myaim1,myaim2;

	Transform yourarrows;

	bool Ifarrows;
	bool timecontrol;
	public tk2dTextMesh timeX;
	public tk2dTextMesh boomcount;
	float t;
	float Mytime = 60;
	float strengthx;
	float strengthy;
void Start()
{
GameEventManager.GameDestroy += GameDestroy;
GameStart ();
}


void GameStart()
{
	timecontrol = true;
	t = ScenesManage.Yourtime;
	Boom.repeatboom=true;
	Boom.Myboomtime=false;
	Ifarrows=false;
	AimTargetOne.dienumber = 0;
	// Five bombs for two targets. count12 drops by one per accepted throw and is shown on
	// boomcount.
	count12 = 5;
			yourthrow =(tk2dSpriteAnimator) Instantiate(throwprefab, new Vector3(-4.244806f,-1.632521f,0f), Quaternion.identity);
	     yourarrows = (Transform)Instantiate (arrowsprefab, new Vector3(-4.244806f,-1.632521f,0f), Quaternion.identity);
	yourcolor = (tk2dClippedSprite)Instantiate(colorprefab, new Vector3(-4.244806f,-1.632521f,0f), Quaternion.identity);
	myaim1 = (Transform)Instantiate (aim1prefab, new Vector3(4.115235f, 1.591964f, 0f), Quaternion.identity);
	myaim2 = (Transform)Instantiate (aim2prefab, new Vector3(4.115235f, -0.9565618f, 0f), Quaternion.identity);
	// The arrow and bar stay hidden until a press starts aiming.
	yourcolor.gameObject.SetActive (false);
	yourarrows.gameObject.SetActive (false);
}
void OnMouseDown()
{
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
	// The throw is skipped, but the visuals are already hidden, when bombs are gone, a bomb is
	// still flagged or time has stopped.
	if (count12 >0&&Boom.repeatboom&&timecontrol) {
			
		temp = (Rigidbody)Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity);
		temp.AddForce(strengthx*900,strengthy*900,0);          
		count12--;  
			yourthrow.Play("throwing");
		Boom.repeatboom=false; 
	}

}
	
void Update () {
	
		if (Mytime > 0&&timecontrol) {
			
			// Forty-five seconds from ScenesManage.Yourtime. For example, 20 seconds in shows
			// "time:25.0".
			Mytime=45-(Time.time-t);
		}
		timeX.text = "time:"+Mytime.ToString("0.0");
	boomcount.text = count12.ToString ();
	M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	if (Ifarrows) {

			float s = Vector3.Distance (new Vector3(M1.x, M1.y, 0), new Vector3(M2.x, M2.y, 0));
			M = M2.y - M1.y;
			N = M2.x - M1.x;
		
			yourarrows.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			// A drag of 1.5 units gives h 0.5, which shows half the bar and half power.
			float h = s / 3;
			Rect r1 = new Rect (0, 0, h, 1);
			yourcolor.ClipRect = r1;
			if (h < 1) {
				if(M==0&&N==0){ strengthx=0;strengthy=0;}
				// The split keeps |x|+|y| at h, for example M=2, N=2 at h 0.8 gives x 0.4, y 0.4.
				// A pure vertical drag (N=0, M>0) takes the first branch and throws straight up.
				if(M>=0&&N>0||M>0&&N==0){ strengthy=h*(M)/(M+N);strengthx=h*(N)/(M+N);}
				if(M>=0&&N<0){ strengthy=h*(M)/(M-N);strengthx=h*(N)/(M-N);}
				if(M<0&&N>=0){ strengthy=h*(M)/(N-M);strengthx=h*(N)/(N-M);}
				if(M<0&&N<=0){ strengthy=h*(M)/(-M-N);strengthx=h*(N)/(-M-N);}
			}
			else if(h>=1){
				
				// From h 1 up, the split drops h, so longer drags add no power.
				if(M==0&&N==0){ strengthx=0;strengthy=0;}
				if(M>=0&&N>0||M>0&&N==0){ strengthy=(M)/(M+N);strengthx=(N)/(M+N);}
				if(M>=0&&N<0){ strengthy=(M)/(M-N);strengthx=(N)/(M-N);}
				if(M<0&&N>=0){ strengthy=(M)/(N-M);strengthx=(N)/(N-M);}
				if(M<0&&N<=0){ strengthy=(M)/(-M-N);strengthx=(N)/(-M-N);}	
			}
			
		}
		// Both targets must be down. One hit alone neither wins nor stops the clock.
		if(AimTargetOne.dienumber==2){ Next.nexttr=false;PlayerPrefs.SetInt ("game_19",1);timecontrol=false;}
		// After the clock stops, this still holds on later frames, so myfail is started again each
		// frame.
		if ((count12 == 0 && Boom.repeatboom)||(Mytime<=0&&AimTargetOne.dienumber!=2)) {
			StartCoroutine(myfail());
			timecontrol=false;
		}
	}

	IEnumerator myfail()
	{
	// The wait gives the last bomb time to take the second target before the loss flag is cleared.
	yield return new WaitForSeconds(2);
		if (AimTargetOne.dienumber != 2) {
			Fail.failtr = false;

		}
	}
	
	void GameDestroy()
	{
		// Time.timeScale returns to 1 and the shared hit count is reset for the next level.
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
if(myaim2!=null)
{
	Destroy(myaim2.gameObject);
}
		
		// Only the most recent bomb is tracked, so earlier bombs are not destroyed here.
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
