/*
 * Runs one drag-to-throw level. Pressing the mouse on this object records a start point, and each
 * Update turns the current drag into an aim angle, a clipped power bar and a force split.
 * Releasing the mouse spawns a projectile pushed by that force. Throws and the outcome are shared
 * with other classes through statics: Boom.repeatboom gates each throw, AimTargetOne.dienumber
 * counts hit targets, and Next.nexttr or Fail.failtr are cleared on a win or a loss. GameDestroy,
 * hooked to GameEventManager in Start, removes everything GameStart spawned.
 */
using UnityEngine;
using System.Collections;
public class ThrowLevel3 : MonoBehaviour {
	public tk2dSpriteAnimator throwprefab;
	private tk2dSpriteAnimator yourthrow;
	public Rigidbody boomprefab;
	public Transform aim1prefab;
	public Transform aim2prefab;
	private int count03;
	public Transform arrowsprefab;
	public tk2dClippedSprite colorprefab;
	private float M,N,strengthx,strengthy;
	private Vector3 M1,M2;
	public tk2dTextMesh boomcount;
	private tk2dClippedSprite yourcolor;
	private Rigidbody temp; //临时
	private Transform myaim1,myaim2,yourarrows;
	private bool Ifarrows=false;
	private bool timecontrol;//时间控制
	public tk2dTextMesh timeX;//时间
	private float t;//开始时间
	private float Mytime=60;//记录时间
	// Use this for initialization
	void Start () {
		GameEventManager.GameDestroy+=GameDestroy;
		GameStart();
	}
	/// <summary>
	/// Resets the statics shared with Boom and AimTargetOne before anything is spawned, so state
	/// left by an earlier level cannot end this one at once. The player gets five throws, and the
	/// arrow and power bar stay hidden until a drag begins.
	/// </summary>
	private void GameStart(){//数据初始化
		timecontrol=true;
		t=ScenesManage.Yourtime;
		Boom.repeatboom=true;
		Boom.Myboomtime=false;
		Ifarrows=false;
		AimTargetOne.dienumber=0;
		count03=5;
		yourthrow=(tk2dSpriteAnimator)Instantiate(throwprefab,new Vector3(-4.163636f,-0.2069135f,0),Quaternion.identity);
		yourarrows=(Transform)Instantiate(arrowsprefab,new Vector3(-4.163636f,-0.2069135f,0),Quaternion.identity);
		yourcolor=(tk2dClippedSprite)Instantiate(colorprefab,new Vector3(-4.163636f,-0.2069135f,0),Quaternion.identity);
		myaim1=(Transform)Instantiate(aim1prefab,new Vector3(1.671889f,-0.2645933f,0),Quaternion.identity);
		myaim2=(Transform)Instantiate(aim2prefab,new Vector3(2.460022f,-2.468142f,0),Quaternion.identity);
		yourcolor.gameObject.SetActive(false);
		yourarrows.gameObject.SetActive(false);
	}
	/// <summary>
	/// Fixes the drag origin in world space; while Ifarrows is set, Update compares the live mouse
	/// position against it every frame.
	/// </summary>
	void OnMouseDown(){//鼠标左键按住事件
		M1=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Ifarrows=true;
		yourcolor.gameObject.SetActive(true);
		yourarrows.gameObject.SetActive(true);
	}
	void OnMouseUp(){//鼠标左键弹起事件
		Ifarrows=false;
		yourcolor.gameObject.SetActive(false);
		yourarrows.gameObject.SetActive(false);
		// A throw needs a throw left, Boom.repeatboom still true and the round still running.
		// Boom.repeatboom is set false right after a throw, so a second throw waits until it is
		// true again; otherwise the release only hides the aim visuals.
		if(count03>0&&Boom.repeatboom&&timecontrol){
			temp=(Rigidbody)Instantiate(boomprefab,new Vector3(yourthrow.transform.position.x,yourthrow.transform.position.y,0),Quaternion.identity);
			// The strengths stay in [-1,1] with |strengthx|+|strengthy| at most 1, so the summed
			// force magnitude is at most 900; strengthx 0.5 and strengthy 0.5 give (450,450).
			temp.AddForce(strengthx*900,strengthy*900,0);
			count03--;
			yourthrow.Play("throwing");
			Boom.repeatboom=false;
		}
	}
	// Update is called once per frame
	void Update () {
		// Counts down 30 seconds from ScenesManage.Yourtime; with t=10 and Time.time=25 the
		// display shows 15.0. Once the value reaches zero or the round stops, it is no longer
		// recomputed and the display freezes.
		if(Mytime>0&&timecontrol) {
			Mytime=30-(Time.time-t);
		}
		timeX.text="time:"+Mytime.ToString("0.0");
		boomcount.text=count03.ToString();
		M2=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(Ifarrows){
			float D=Vector3.Distance(new Vector3(M1.x,M1.y,0),new Vector3(M2.x,M2.y,0));
			M=M2.y-M1.y;
			N=M2.x-M1.x;
			yourarrows.transform.eulerAngles=new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles=new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			// Three world units of drag give full power; a 1.5-unit drag gives x=0.5 and shows
			// half the bar.
			float x=D/3;//如果数大于1就为1，小于1等于几就为几
			Rect wantedRect=new Rect(0,0,x,1);//设置图片可以显示范围
			yourcolor.ClipRect=wantedRect;//按照范围显示图片
			// Each branch divides by |M|+|N|, which splits the drag direction into parts whose
			// absolute values sum to x while keeping the sign of each axis. For example, M=1 and
			// N=-3 with x=0.5 give strengthy 0.125 and strengthx -0.375.
			if(x<1){//M,N与小球坐标比例问题
				if(M==0&&N==0){
					strengthx=0;
					strengthy=0;
				}
				if(M>=0&&N>0||M>0&&N==0){
					strengthy=x*M/(M+N);
					strengthx=x*N/(M+N);
				}
				if(M>=0&&N<0){
					strengthy=x*M/(M-N);
					strengthx=x*N/(M-N);
				}
				if(M<0&&N>=0){
					strengthy=x*M/(N-M);
					strengthx=x*N/(N-M);
				}
				if(M<0&&N<=0){
					strengthy=x*M/(-M-N);
					strengthx=x*N/(-M-N);
				}
			}else if(x>=1){
				if(M==0&&N==0){
					strengthx=0;
					strengthy=0;
				}
				if(M>=0&&N>0||M>0&&N==0){
					strengthy=M/(M+N);
					strengthx=N/(M+N);
				}
				if(M>=0&&N<0){
					strengthy=M/(M-N);
					strengthx=N/(M-N);
				}
				if(M<0&&N>=0){
					strengthy=M/(N-M);
					strengthx=N/(N-M);
				}
				if(M<0&&N<=0){
					strengthy=M/(-M-N);
					strengthx=N/(-M-N);
				}
			}
		}
		if(AimTargetOne.dienumber==2){//胜利1
			Next.nexttr=false;//next按钮弹出事件
			PlayerPrefs.SetInt("game_8",1);
			timecontrol=false;
		}
		// && binds before ||, so this fails when the last throw is spent and Boom.repeatboom is
		// true again, or when time has run out without both targets hit.
		if(count03==0&&Boom.repeatboom||Mytime<=0&&AimTargetOne.dienumber!=2){//失败
			StartCoroutine(myfail());
			timecontrol=false;
		}
	}
	/// <summary>
	/// Waits two seconds and checks again, so a projectile still in flight can hit the second
	/// target and turn the loss into a win.
	/// </summary>
	IEnumerator myfail(){
		yield return new WaitForSeconds(2);
		if(AimTargetOne.dienumber!=2){
			Fail.failtr=false;
		}
	}
	/// <summary>
	/// Restores normal time scale, clears the hit count and destroys what this level spawned; temp
	/// holds only the most recent projectile. The null checks skip objects that are already gone.
	/// </summary>
	private void GameDestroy(){//清空数据
		Time.timeScale=1;
		AimTargetOne.dienumber=0;
		if(yourthrow!=null){
			Destroy(yourthrow.gameObject);
		}
		if(yourarrows!=null){
			Destroy(yourarrows.gameObject);
		}
		if(yourcolor!=null){
			Destroy(yourcolor.gameObject);
		}
		if(myaim1!=null){
			Destroy(myaim1.gameObject);
		}
		if(myaim2!=null){
			Destroy(myaim2.gameObject);
		}
		if(temp!=null){
			Destroy(temp.gameObject);
		}
	}
	/// <summary>
	/// Unsubscribes from the static event so a later GameDestroy does not call into this destroyed
	/// component.
	/// </summary>
	private void OnDestroy() {
		GameEventManager.GameDestroy-=GameDestroy;
	}
}
