/*
 * Kills a target whose live sprite is 5 when a bomb blast is in range, it falls below y = -3 or
 * BlockFive.secondkillaim2 is raised; kills add to AimTargetOne.dienumber.
 */
using UnityEngine;

public class AimTargetTwo : MonoBehaviour {

	private Transform Myaim2;
	private tk2dSprite Myso;
	private float aim2X;
	private float aim2Y;
	
	void Start () 
	{
		BlockFive.secondkillaim2 = false;
		GameEventManager.GameDestroy += GameDestroy;
		Myaim2 = GetComponent <Transform>();
		Myso = GetComponent <tk2dSprite>();
		
	}
	
	private void Update () 
	{
		if ((Boom.boomX-aim2X)*(Boom.boomX-aim2X)+(Boom.boomY-aim2Y)*(Boom.boomY-aim2Y) < 1.8f && Boom.Myboomtime && Myso.spriteId == 5)
		{
			Myso.spriteId = 4;
			Destroy(Myso.boxCollider);
			Destroy(Myso.rigidbody);
			AimTargetOne.dienumber ++;
			// Clearing Myboomtime spends the blast, so objects that check after this one in the
			// same frame no longer see it.
			Boom.Myboomtime = false;
		}
		if (aim2Y < -3 && Myso.spriteId == 5 || (BlockFive.secondkillaim2 && Myso.spriteId == 5))
		{
			Myso.spriteId = 4;
			AimTargetOne.dienumber ++;
			Destroy (Myso.boxCollider);
			Destroy(Myso.rigidbody);
			BlockFive.secondkillaim2 = false;
			Boom.Myboomtime = false;

		}
		if (Myso.spriteId == 4) 
		{
			transform.Translate (Vector3.up*3*Time.deltaTime);
		}
		aim2X = Myaim2.transform.position.x;
		aim2Y = Myaim2.transform.position.y;
		
	}
	private void GameDestroy()
	{
		
	}
	private void OnDestroy()
	{
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
