/*
 * Kills a target when a live bomb blast or a FallingBox comes within range, when it drops below y
 * = -3, or when BlockFive.secondkillaim1 is raised. A kill swaps live sprite 7 for sprite 4,
 * removes collider and rigidbody, bumps dienumber and lets the dead target drift upward.
 */
using UnityEngine;

public class AimTargetOne : MonoBehaviour {

	private Transform Myaim1;
	private tk2dSprite Myso;
	private float aim1X;
	private float aim1Y;

	/// <summary>
	/// Shared kill count: AimTargetTwo also increments it, and level scripts reset it to 0 and
	/// compare it with their target count.
	/// </summary>
	public static int dienumber;

	void Start () 
	{
		BlockFive.secondkillaim1 = false;
		GameEventManager.GameDestroy += GameDestroy;
		Myaim1 = GetComponent <Transform>();
		Myso = GetComponent <tk2dSprite>();
		Myso.spriteId = 7;
		
	}

	private void Update () 
	{
		// Distances are squared, so blast reach is about 1.34 units (√1.8) and box reach about
		// 1.58 (√2.5), measured from last frame's stored position.
		if ((Boom.boomX-aim1X)*(Boom.boomX-aim1X)+(Boom.boomY-aim1Y)*(Boom.boomY-aim1Y) < 1.8f && Boom.Myboomtime && Myso.spriteId == 7 || ((FallingBox.boxX - aim1X)*(FallingBox.boxX - aim1X) + (FallingBox.boxY-aim1Y)*(FallingBox.boxY-aim1Y)<2.5f && FallingBox.boxtime) && Myso.spriteId == 7)
		{
			Myso.spriteId = 4;
			Destroy(Myso.boxCollider);
			Destroy(Myso.rigidbody);
			dienumber ++;
			Boom.Myboomtime = false;
			FallingBox.boxtime = false;

		}
		if (aim1Y < -3 && Myso.spriteId == 7 || (BlockFive.secondkillaim1 && Myso.spriteId == 7))
		{
			Myso.spriteId = 4;
			dienumber ++;
			Destroy (Myso.boxCollider);
			Destroy(Myso.rigidbody);
			BlockFive.secondkillaim1 = false;
			Boom.Myboomtime = false;

		}
		if (Myso.spriteId == 4) 
		{
			transform.Translate (Vector3.up*3*Time.deltaTime);
		}
		aim1X = Myaim1.transform.position.x;
		aim1Y = Myaim1.transform.position.y;
	
	}
	private void GameDestroy()
	{

	}
	private void OnDestroy()
	{
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
