/*
 * Handles a drag-and-release throwing level with a 30-second limit and five throws. A mouse press
 * stores the drag origin, Update maps the drag to an aim angle, a power bar width and a force
 * split, and the release spawns a projectile with that force. Shared statics tie it to the rest of
 * the game: Boom.repeatboom allows one throw at a time, and AimTargetOne.dienumber reaching 2
 * means a win and sets the game_6 flag. Cleanup runs through the GameEventManager.GameDestroy
 * event.
 */
using UnityEngine;
using System.Collections;
public class ThrowLevel5 : MonoBehaviour {
	public tk2dSpriteAnimator throwprefab;
	private tk2dSpriteAnimator yourthrow;
	public Rigidbody boomprefab;
	public Transform aim1prefab;
	public Transform aim2prefab;
	private int count05;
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
	/// Resets the shared statics first so the win and fail checks in Update start clean, then
	/// spawns the thrower, aim visuals and two targets for this layout.
	/// </summary>
	private void GameStart(){//数据初始化
		timecontrol=true;
		t=ScenesManage.Yourtime;
		Boom.repeatboom=true;
		Boom.Myboomtime=false;
		Ifarrows=false;
		AimTargetOne.dienumber=0;
		count05=5;
		yourthrow=(tk2dSpriteAnimator)Instantiate(throwprefab,new Vector3(-4.504835f,-0.9744009f,0),Quaternion.identity);
		yourarrows=(Transform)Instantiate(arrowsprefab,new Vector3(-4.504835f,-0.9744009f,0),Quaternion.identity);
		yourcolor=(tk2dClippedSprite)Instantiate(colorprefab,new Vector3(-4.504835f,-0.9744009f,0),Quaternion.identity);
		myaim1=(Transform)Instantiate(aim1prefab,new Vector3(0.5672308f,-1.8693f,0),Quaternion.identity);
		myaim2=(Transform)Instantiate(aim2prefab,new Vector3(2.666565f,-1.869304f,0),Quaternion.identity);
		yourcolor.gameObject.SetActive(false);
		yourarrows.gameObject.SetActive(false);
	}
	void OnMouseDown(){//鼠标左键按住事件
		M1=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Ifarrows=true;
		yourcolor.gameObject.SetActive(true);
		yourarrows.gameObject.SetActive(true);
	}
	/// <summary>
	/// The visuals are hidden on every release; a projectile is launched only while throws remain,
	/// Boom.repeatboom allows it and the round has not ended.
	/// </summary>
	void OnMouseUp(){//鼠标左键弹起事件
		Ifarrows=false;
		yourcolor.gameObject.SetActive(false);
		yourarrows.gameObject.SetActive(false);
		if(count05>0&&Boom.repeatboom&&timecontrol){
			temp=(Rigidbody)Instantiate(boomprefab,new Vector3(yourthrow.transform.position.x,yourthrow.transform.position.y,0),Quaternion.identity);
			// The largest possible force is 900 in summed magnitude; strengthx -0.2 and strengthy
			// 0.8 give (-180,720).
			temp.AddForce(strengthx*900,strengthy*900,0);
			count05--;
			yourthrow.Play("throwing");
			Boom.repeatboom=false;
		}
	}
	// Update is called once per frame
	void Update () {
		if(Mytime>0&&timecontrol) {
			// The limit is 30 seconds from ScenesManage.Yourtime; the initial 60 is shown only
			// until the first Update overwrites it.
			Mytime=30-(Time.time-t);
		}
		timeX.text="time:"+Mytime.ToString("0.0");
		boomcount.text=count05.ToString();
		M2=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(Ifarrows){
			float D=Vector3.Distance(new Vector3(M1.x,M1.y,0),new Vector3(M2.x,M2.y,0));
			M=M2.y-M1.y;
			N=M2.x-M1.x;
			yourarrows.transform.eulerAngles=new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			yourcolor.transform.eulerAngles=new Vector3(0,0,Mathf.Atan2(M,N)*Mathf.Rad2Deg);
			// Dividing by three maps drag length to power: a 0.9-unit drag gives x=0.3.
			float x=D/3;//如果数大于1就为1，小于1等于几就为几
			Rect wantedRect=new Rect(0,0,x,1);//设置图片可以显示范围
			yourcolor.ClipRect=wantedRect;//按照范围显示图片
			// Each case normalizes by |M|+|N| so the sign follows the drag: M=-1, N=-1 and x=0.3
			// give -0.15 for both components.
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
		if(AimTargetOne.dienumber==2){//胜利
			Next.nexttr=false;//next按钮弹出事件
			PlayerPrefs.SetInt("game_6",1);
			timecontrol=false;
		}
		// Because && binds first, a loss requires either no throws left with Boom.repeatboom true
		// again, or a timeout without two hits; setting timecontrol false also stops the
		// countdown.
		if(count05==0&&Boom.repeatboom||Mytime<=0&&AimTargetOne.dienumber!=2){//失败
			StartCoroutine(myfail());
			timecontrol=false;
		}
	}
	/// <summary>
	/// The recheck after two seconds keeps a last-moment hit from being reported as a loss.
	/// </summary>
	IEnumerator myfail(){
		yield return new WaitForSeconds(2);
		if(AimTargetOne.dienumber!=2){
			Fail.failtr=false;
		}
	}
	/// <summary>
	/// Resets time scale and the hit count, then destroys the spawned objects and the last
	/// projectile if they still exist.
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
	/// Detaches from the static event so it does not call back into a destroyed component.
	/// </summary>
	private void OnDestroy() {
		GameEventManager.GameDestroy-=GameDestroy;
	}
}
