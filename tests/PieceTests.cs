/*
 * Builds level pieces by hand next to a loaded level's targets and drops that level's own bomb on
 * them. Then, at set times after the blast, it checks which pieces go off, which targets die and
 * which objects are removed. Explode runs frames until the bomb blows up, so the waits that follow
 * count from the blast. TornDown checks that objects made by a test are still cleared when the map
 * button tears the level down.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 13: level pieces placed beside a level's targets and set off by a bomb.</summary>
public class PieceTests
{
	/// <summary>A piece with the components its script looks up, resting on the level's ground when it has a body.</summary>
	static T Piece<T> (string name, float x, float y, float mass = 0f) where T : MonoBehaviour, new()
	{
		// With a mass, the piece gets a Rigidbody and a 0.4-wide collider, so the stub physics
		// drops it onto the ground. Without one, it has no body to move. T is added last, after
		// the components it looks up.
		GameObject piece = new GameObject (name);
		piece.transform.position = new Vector3 (x, y, 0f);
		piece.AddComponent<tk2dSpriteAnimator> ();
		if (mass > 0f) {
			piece.AddComponent<Rigidbody> ().mass = mass;
			piece.AddComponent<BoxCollider> ().size = new Vector3 (0.4f, 0.4f, 0.4f);
		}
		return piece.AddComponent<T> ();
	}

	/// <summary>Drops the level's own bomb at a point; it comes to rest on the ground and explodes.</summary>
	static void Bomb (int level, float x, float y)
	{
		// The controller type is known only at run time, so Live<T> is bound by reflection. The
		// bomb is a copy of the controller's public boomprefab field.
		object controller = typeof(Play).GetMethod ("Live").MakeGenericMethod (Game.Levels [level - 1].controller).Invoke (null, null);
		var template = (Rigidbody)controller.GetType ().GetField ("boomprefab").GetValue (controller);
		// The copy falls under the stub gravity from just above the piece and comes to rest before
		// it explodes.
		UnityEngine.Object.Instantiate (template, new Vector3 (x, y, 0f), Quaternion.identity);
	}

	/// <summary>Runs frames until the dropped bomb has exploded.</summary>
	static void Explode ()
	{
		tk2dSpriteAnimator bomb = Play.Live<Boom> ().GetComponent<tk2dSpriteAnimator> ();
		// Stops at the first clip the bomb's animator plays, or after 150 frames, and then
		// requires that clip to be the blast.
		for (int frame = 0; frame < 150 && bomb.CurrentClip == null; frame++)
			Driver.Frame ();
		Assert.Equal ("boom", bomb.CurrentClip);
	}

	static int Sprite (string name)
	{
		// spriteId 4 marks a killed target and 7 a live one. A target is also seen showing 5
		// before it shows 4.
		return Driver.Objects.First (o => o.name == name).GetComponent<tk2dSprite> ().spriteId;
	}

	static void TornDown (Game game, params string[] names)
	{
		game.Click ("map");
		foreach (string name in names)
			Assert.Equal (0, Play.Count (name));
	}

	static tk2dSpriteAnimator Side (string name, float x, float y)
	{
		// A bare animator object stands in for a side box, and the test wires it into the piece's
		// field.
		GameObject side = new GameObject (name);
		side.transform.position = new Vector3 (x, y, 0f);
		return side.AddComponent<tk2dSpriteAnimator> ();
	}

	[Fact]
	public void BlockFiveAndBigBlockFourKillBothTargetsInTheirOrder ()
	{
		Game game = Play.Level (5);
		BlockFive block = Piece<BlockFive> ("block5", -2f, -2.6f);
		block.sideBoxRight = Side ("right", -1.5f, -2.6f);
		block.sideBoxLeft = Side ("left", -2.5f, -2.6f);
		Bomb (5, -2f, -2f);
		Explode ();
		// 0.8 s after the blast the left side box has gone off but no target is dead yet. By 1.2 s
		// both targets are dead, the block and left box are removed and the level is won.
		game.Wait (0.8f);
		Assert.Equal ("boom", block.sideBoxLeft.CurrentClip);
		Assert.Equal (0, AimTargetOne.dienumber);
		game.Wait (0.4f);
		Assert.Equal (new[] { 4, 4 }, new[] { Sprite ("target(Clone)"), Sprite ("target2(Clone)") });
		Assert.Null (game.Find ("block5"));
		Assert.Null (game.Find ("left"));
		Assert.True (Play.Shown (game, "nextpanel"));
		TornDown (game, "block5");

		game = Play.Level (5);
		BigBlockFour big = Piece<BigBlockFour> ("block4", -2f, -2.6f);
		big.SideBlock = Side ("side", -1.5f, -2.6f);
		Bomb (5, -2f, -2f);
		Explode ();
		// The big block kills in order: at 0.3 s only the first target is dead and the second
		// shows 5. By 0.9 s both are dead and the side block is removed.
		game.Wait (0.3f);
		Assert.Equal (new[] { 4, 5 }, new[] { Sprite ("target(Clone)"), Sprite ("target2(Clone)") });
		game.Wait (0.6f);
		Assert.Equal (new[] { 4, 4 }, new[] { Sprite ("target(Clone)"), Sprite ("target2(Clone)") });
		Assert.Null (game.Find ("side"));
		TornDown (game, "block4", "side");
	}

	[Fact]
	public void MoversAndBigboxEachKillTheirOneTarget ()
	{
		// Each factory is paired with the one target its piece must kill; the rest of each run is
		// the same.
		foreach (var (make, killed) in new (System.Func<MonoBehaviour>, string)[] {
			(() => Piece<BoomTriggeredMover> ("crate", -2f, -2.6f), "target(Clone)"),
			(() => Piece<BoomTriggeredMoverAlt> ("crate", -2f, -2.6f), "target2(Clone)"),
			(() => Piece<bigbox> ("crate", -2f, -2.6f), "target(Clone)"),
		}) {
			Game game = Play.Level (5);
			make ();
			Bomb (5, -2f, -2f);
			Explode ();
			game.Wait (1f);
			Assert.Equal (1, AimTargetOne.dienumber);
			Assert.Equal (4, Sprite (killed));
			Assert.Null (game.Find ("crate"));
			TornDown (game, "crate");
		}
	}

	[Fact]
	public void ChainResponderGoesOffOnlyAfterTheTrigger ()
	{
		Game game = Play.Level (5);
		// A responder alone ignores the blast: 1.5 s later nothing is dead and it is still there.
		Piece<ChainBoomResponder> ("responder", -2f, -2.6f);
		Bomb (5, -2f, -2f);
		Explode ();
		game.Wait (1.5f);
		Assert.Equal (0, AimTargetOne.dienumber);
		Assert.NotNull (game.Find ("responder"));

		game = Play.Level (5);
		// With a trigger under the bomb, ChainBoomTrigger.chainTriggered is set within 0.3 s. The
		// responder a unit away then kills the second target, and both pieces are removed.
		Piece<ChainBoomTrigger> ("trigger", -2f, -2.6f);
		Piece<ChainBoomResponder> ("responder", -3f, -1.6f);
		Bomb (5, -2f, -2f);
		Explode ();
		game.Wait (0.3f);
		Assert.True (ChainBoomTrigger.chainTriggered);
		Assert.Equal (5, Sprite ("target2(Clone)"));
		game.Wait (1f);
		Assert.Equal (4, Sprite ("target2(Clone)"));
		Assert.Equal (1, AimTargetOne.dienumber);
		Assert.Null (game.Find ("trigger"));
		Assert.Null (game.Find ("responder"));
		TornDown (game, "trigger", "responder");
	}

	[Fact]
	public void HeavyMovingAndSelfDestructBoxesOpenABlastWindowForTheNextPiece ()
	{
		Game game = Play.Level (5);
		// The heavy box (mass 4) goes within 1 s, while the ice survives and the moving box has
		// moved. By 1.7 s the moving box and the ice are gone too.
		Piece<HeavyBox> ("heavy", -1.6f, -2.7f, 4f);
		Piece<MovingBox> ("moving", -0.8f, -0.3f);
		Piece<ice> ("ice", -2.6f, -2.6f);
		Bomb (5, -2.2f, -2f);
		Explode ();
		game.Wait (1f);
		Assert.Null (game.Find ("heavy"));
		Assert.NotNull (game.Find ("ice"));
		Assert.NotEqual (-0.3f, game.Find ("moving").transform.position.y);
		game.Wait (0.7f);
		Assert.Null (game.Find ("moving"));
		Assert.Null (game.Find ("ice"));

		game = Play.Level (5);
		// With the self-destruct box alone, the ice goes between 0.5 and 1.1 s along with the box,
		// and no target dies.
		Piece<BoomSelfDestructBox> ("selfdestruct", -1.6f, -2.6f);
		Piece<ice> ("ice", -2.6f, -2.6f);
		Bomb (5, -2.2f, -2f);
		Explode ();
		game.Wait (0.5f);
		Assert.NotNull (game.Find ("ice"));
		game.Wait (0.6f);
		Assert.Null (game.Find ("ice"));
		Assert.Null (game.Find ("selfdestruct"));
		Assert.Equal (0, AimTargetOne.dienumber);
	}

	[Fact]
	public void FallingBoxBlastKillsATargetWithinItsReach ()
	{
		Game game = Play.Level (1);
		// A mass-2 box sits 0.8 right of the bomb in level 1. The target is alive at 0.5 s and
		// dead at 1 s, which wins the level.
		Piece<FallingBox> ("falling", 3.3f, -2.7f, 2f);
		Bomb (1, 2.5f, -2f);
		Explode ();
		game.Wait (0.5f);
		Assert.Equal (7, Sprite ("target(Clone)"));
		game.Wait (0.5f);
		Assert.Equal (4, Sprite ("target(Clone)"));
		Assert.True (Play.Shown (game, "nextpanel"));
		TornDown (game, "falling");
	}

	[Fact]
	public void IceChainsRemoveTheIce ()
	{
		Game game = Play.Level (1);
		// ice9 and ice10 form a chain. The loose ice goes between 0.4 and 0.9 s together with
		// ice9, and ice10 goes by 1.2 s.
		Piece<IceBlockNine> ("ice9", -2f, -2.6f);
		Piece<IceBlockTen> ("ice10", 2f, 1f);
		Piece<ice> ("ice", 3f, 2f);
		Bomb (1, -2f, -2f);
		Explode ();
		game.Wait (0.4f);
		Assert.NotNull (game.Find ("ice"));
		game.Wait (0.5f);
		Assert.Null (game.Find ("ice"));
		Assert.Null (game.Find ("ice9"));
		game.Wait (0.3f);
		Assert.Null (game.Find ("ice10"));
		TornDown (game, "ice9", "ice10");

		game = Play.Level (1);
		// ice11 removes the loose ice by itself, within 0.6 s.
		Piece<IceBlockEleven> ("ice11", -2f, -2.6f);
		Piece<ice> ("ice", 3f, 2f);
		Bomb (1, -2f, -2f);
		Explode ();
		game.Wait (0.6f);
		Assert.Null (game.Find ("ice"));
		Assert.Null (game.Find ("ice11"));

		// IceBlockHundred signals only when its push carries it to y 1.65 or higher.
		foreach (var (mass, signals) in new[] { (10f, false), (1f, true) }) {
			game = Play.Level (1);
			Piece<IceBlockHundred> ("ice100", -2f, -2.7f, mass);
			Piece<ice> ("ice", 3f, 2f);
			Bomb (1, -2.4f, -2f);
			Explode ();
			game.Wait (0.8f);
			Assert.Null (game.Find ("ice100"));
			Assert.Equal (signals, game.Find ("ice") == null);
			TornDown (game, "ice100", "ice");
		}
	}
}
