/*
 * Ice destroyed when a bomb blast, FallingBox, MovingBox or BoomSelfDestructBox comes within range
 * while Boom.Myboomtime is set, when IceBlockTen.second10ice is raised, or on the GameDestroy
 * event.
 */
using UnityEngine;

public class ice : MonoBehaviour {

	private float iceX;
	private float iceY;
	
	void Start () 
	{
		IceBlockTen.second10ice = false;
		GameEventManager.GameDestroy += GameDestroy;	
	}
	
	private void Update () 
	{
		iceX = transform.position.x;
		iceY = transform.position.y;
		if ((Boom.boomX-iceX)*(Boom.boomX-iceX)+(Boom.boomY-iceY)*(Boom.boomY-iceY) < 1.8f && Boom.Myboomtime)
		{
			Destroy(gameObject);
			Boom.Myboomtime = false;
		}
		// The box checks also require Boom.Myboomtime, and the first hit clears it, so at most one
		// of the four range checks fires per frame.
		if ((FallingBox.boxX-iceX)*(FallingBox.boxX-iceX)+(FallingBox.boxY-iceY)*(FallingBox.boxY-iceY) < 2.5f && Boom.Myboomtime)
		{
			Destroy(gameObject);
			Boom.Myboomtime = false;
		}
		if ((MovingBox.box2X-iceX)*(MovingBox.box2X-iceX)+(MovingBox.box2Y-iceY)*(MovingBox.box2Y-iceY) < 2.5f && Boom.Myboomtime)
		{
			Destroy(gameObject);
			Boom.Myboomtime = false;
		}
		if ((BoomSelfDestructBox.box8X-iceX)*(BoomSelfDestructBox.box8X-iceX)+(BoomSelfDestructBox.box8Y-iceY)*(BoomSelfDestructBox.box8Y-iceY) < 2.5f && Boom.Myboomtime)
		{
			Destroy(gameObject);
			Boom.Myboomtime = false;
		}
		// The first ice to see this flag clears it, so each raise destroys one ice object.
		if (IceBlockTen.second10ice)
		{
			Destroy(gameObject);
			IceBlockTen.second10ice = false;
		}
	}
	private void GameDestroy()
	{
		if (this != null) 
		{
			Destroy (gameObject);
		}
	}
	private void OnDestroy()
	{
		GameEventManager.GameDestroy -= GameDestroy;
	}
}
