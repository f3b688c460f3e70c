/*
 * Runs a drag-and-release throwing level with one target, five bombs and a 30-second clock. A
 * press on this object's collider records the start point and shows the aim arrow and power bar.
 * While the drag lasts, Update turns the pointer offset into an angle and a strength pair, and a
 * release spawns a bomb pushed by that pair. Update also shows time and bombs left and checks
 * shared Boom and AimTargetOne statics for a win or a loss. Start hooks GameDestroy to
 * GameEventManager and OnDestroy unhooks it.
 */
using UnityEngine;
using System.Collections;

public class ThrowLevelEleven : MonoBehaviour {


	public tk2dSpriteAnimator throwprefab;
	public Rigidbody boomprefab;
	public Transform aim1prefab;
	private int count11 = 0;
	float M;
	float N;
	Vector3 M1,M2;
	tk2dClippedSprite yourcolor;

	tk2dSpriteAnimator yourthrow;
	public Transform arrowsprefab;
	public tk2dClippedSprite colorprefab;
	Rigidbody temp;
	Transform myaim1;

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
	count11 = 5;
	yourthrow =(tk2dSpriteAnimator) Instantiate(throwprefab, new Vector3(-4.2f,-1.655869f,0f), Quaternion.identity);
	myaim1 = (Transform)Instantiate (aim1prefab, new Vector3(3.901849f, -1.840076f, 0f), Quaternion.identity);
	yourcolor = (tk2dClippedSprite)Instantiate(colorprefab, new Vector3(-4.2f,-1.655869f,0f), Quaternion.identity);
	yourarrows = (Transform)Instantiate (arrowsprefab, new Vector3(-4.2f,-1.655869f,0f), Quaternion.identity);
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
	// A throw needs bombs left, Boom.repeatboom true and a running clock. Setting repeatboom false
	// below blocks further throws, and nothing in this class sets it true again after GameStart.
	if (count11 >0&&Boom.repeatboom&&timecontrol) {

			
		temp = (Rigidbody)Instantiate(boomprefab, new Vector3(yourthrow.transform.position.x, yourthrow.transform.position.y, 0), Quaternion.identity);
		// The strength pair is at most 1 in summed size, so a throw with strengths 0.25 and -0.75
		// pushes (225, -675, 0).
		temp.AddForce(strengthx*900,strengthy*900,0);          
		count11--; 
				yourthrow.Play("throwing");
		Boom.repeatboom=false; 
	}

}
	
void Update () {
		if (Mytime > 0&&timecontrol) {
			
			// Time counts from ScenesManage.Yourtime, so 12.5 seconds after t it reads 17.5.
			// Updates stop at the first value at or below zero, which then stays on screen.
			Mytime=30-(Time.time-t);
		}
		timeX.text = "time:"+Mytime.ToString("0.0");
	
	boomcount.text = count11.ToString ();

	M2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	if (Ifarrows) {

			float s = Vector3.Distance (new Vector3(M1.x, M1.y, 0), new Vector3(M2.x, M2.y, 0));
			M = M2.y - M1.y;
			N = M2.x - M1.x;
		
			yourarrows.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			// A drag of three world units or more gives full power. h also sets the visible width
			// of the clipped bar.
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
				
				// Past full power, each branch divides the offset by |M|+|N|. For example, M=-3
				// and N=1 give y -0.75 and x 0.25.
				if(M==0&&N==0){ strengthx=0;strengthy=0;}
				if(M>=0&&N>0||M>0&&N==0){ strengthy=(M)/(M+N);strengthx=(N)/(M+N);}
				if(M>=0&&N<0){ strengthy=(M)/(M-N);strengthx=(N)/(M-N);}
				if(M<0&&N>=0){ strengthy=(M)/(N-M);strengthx=(N)/(N-M);}
				if(M<0&&N<=0){ strengthy=(M)/(-M-N);strengthx=(N)/(-M-N);}	
			}
			
		}
		if(AimTargetOne.dienumber==1){    Next.nexttr=false; PlayerPrefs.SetInt ("game_7",1); timecontrol=false;   		}
		// This check still passes on later frames, so myfail is started again each frame while it
		// holds.
		if ((count11 == 0 && Boom.repeatboom)||(Mytime<=0&&AimTargetOne.dienumber!=1)) {
		
			StartCoroutine(myfail());
			timecontrol=false;
		}
	}

	IEnumerator myfail()
	{
	yield return new WaitForSeconds(2);
		if (AimTargetOne.dienumber != 1) {
			Fail.failtr = false;

		}
	}


	void GameDestroy()
	{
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
