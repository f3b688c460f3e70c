/*
 * A thrown bomb publishes its position in boomX/boomY each frame and samples it every 0.5 s. Once
 * two samples differ by under 0.08 on both axes, it plays "boom", raises Myboomtime for 0.3 s,
 * then destroys itself and sets repeatboom so the level allows another throw. Leaving the play
 * area ends it the same way, without exploding.
 */
using UnityEngine;
using System.Collections;

public class Boom : MonoBehaviour {

	public static float boomX = 0;
	public static float boomY;
	private  float bigX;
	private  float bigY;
	private float smallX = 100;
	private float smallY = 100;
	private tk2dSpriteAnimator BZ;
	private Transform BZlocaltion;
	public static bool Myboomtime;
	public static bool readyboom;
	public static bool repeatboom;
	public static bool boommusic;
	private void Start () 
	{
		GameEventManager.GameDestroy += GameDestroy;
		BZ = GetComponent <tk2dSpriteAnimator>();
		BZlocaltion = GetComponent <Transform>();
		InvokeRepeating ("boomrepeat",0.5f,0.5f);
	}
	private void Baozha()
	{
		BZ.Play ("boom");
	}
	private void boomrepeat()
	{
		// E.g. last sample (1.00, -2.00) and now (1.05, -2.03): both gaps are under 0.08, so the
		// bomb is treated as at rest and explodes.
		if (boomX-smallX >-0.08f && boomX-smallX <0.08f && boomY-smallY < 0.08f && boomY-smallY >-0.08f)
		{
			readyboom = true;
		}
		else
		{
			smallX = boomX;
			smallY = boomY;		
		}
	}
	private IEnumerator Myboom()
	{
		yield return new WaitForSeconds (0.3f);
		if (BZ != null)
		{
			Myboomtime = false;
			Destroy (BZ.gameObject);
		}
		repeatboom = true;
	}
	private void Update () 
	{
		boomX = BZlocaltion.transform.position.x;
		boomY = BZlocaltion.transform.position.y;
		if (readyboom)
		{
			CancelInvoke("boomrepeat");
			boommusic = true;
			BZ.Play ("boom");
			Myboomtime = true;
			readyboom = false;
			StartCoroutine (Myboom ());
		}
		if (BZlocaltion.position.y <= -3.2f || (BZlocaltion.position.x > 5.8f || BZlocaltion.position.x < -5.8f))
		{
			if (BZ != null)
			{
				Destroy (BZ.gameObject);
			}
			Myboomtime = false;
			repeatboom = true;
		}
	}
	private void GameReStart()
	{

	}
	private void GameDestroy()
	{
		boommusic = false;
		repeatboom = true;
		if (BZ != null)
		{
			Destroy (BZ.gameObject);
		}
	}
}
