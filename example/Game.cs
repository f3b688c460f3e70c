using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: builds in code the scene and the twenty level prefabs that the engine's scene
/// file would hold, runs frames on the stand-in engine, plays typed commands and shows the screen
/// as text.
/// </summary>
public class Game
{
	/// <summary>Resource and controller of levels 1 to 20, in level order.</summary>
	public static readonly (string resource, Type controller)[] Levels = {
		("Prefab01", typeof(ThrowLevelOne)), ("Prefab02", typeof(ThrowLevel2)), ("Prefab06", typeof(SingleAimLevel)),
		("Prefab07", typeof(ThrowLevel7)), ("Prefab05", typeof(ThrowLevel5)), ("Prefab11", typeof(ThrowLevelEleven)),
		("Prefab03", typeof(ThrowLevel3)), ("Prefab08", typeof(ThrowLevel8)), ("Prefab09", typeof(TripleAimLevel)),
		("Prefab10", typeof(game_10)), ("Prefab18", typeof(ThrowLevel18)), ("Prefab04", typeof(ThrowLevel4)),
		("Prefab13", typeof(ThrowStageTwoAims)), ("Prefab14", typeof(ThrowLevel14)), ("Prefab15", typeof(ThrowLevel15)),
		("Prefab16", typeof(ThrowStageThreeAims)), ("Prefab17", typeof(ThrowLevel17)), ("Prefab12", typeof(ThrowLevelTwelve)),
		("Prefab19", typeof(ThrowLevel19)), ("Prefab20", typeof(ThrowLevel20)),
	};

	/// <summary>
	/// Script for each map button, indexed by level number minus one: Build adds LevelButtons[n -
	/// 1] to the button named "level" + n.
	/// </summary>
	static readonly Type[] LevelButtons = {
		typeof(tofirst), typeof(tosecond), typeof(tothird), typeof(tofourth), typeof(tofifth),
		typeof(tosixth), typeof(toseventh), typeof(toeighth), typeof(toninth), typeof(totenth),
		typeof(toeleventh), typeof(totwelfth), typeof(tothirteenth), typeof(tofourteenth), typeof(tofifteenth),
		typeof(tosixteenth), typeof(toseventeenth), typeof(toeighteenth), typeof(tonineteenth), typeof(totwentieth),
	};

	public Camera Camera { get; private set; }

	/// <summary>Called by Drag while the mouse is still held, after the move and its frame.</summary>
	public Action Held;

	/// <summary>Builds the scene on a fresh engine and runs its first frame.</summary>
	public static Game Launch (float pixelWidth = 1136f, float pixelHeight = 640f)
	{
		// Clearing first lets a host launch again in the same process, such as one test after
		// another, without objects, time or saved prefs left over from the last game.
		Driver.Reset ();
		Game game = new Game ();
		game.Build (pixelWidth, pixelHeight);
		// Scripts added in Build get no Awake or Start until a frame runs, so this frame is what
		// makes the first screen live.
		Driver.Frame ();
		return game;
	}

	void Build (float pixelWidth, float pixelHeight)
	{
		GameObject eye = new GameObject ("camera");
		eye.transform.position = new Vector3 (0f, 0f, -10f);
		Camera = eye.AddComponent<Camera> ();
		Camera.pixelWidth = pixelWidth;
		Camera.pixelHeight = pixelHeight;
		// With the default 640 pixels this gives 3.2, so the camera maps one world unit to 100
		// pixels, and the view spans x from -5.68 to 5.68 and y from -3.2 to 3.2 while the camera
		// sits at the origin.
		Camera.orthographicSize = pixelHeight / 200f;
		eye.AddComponent<tk2dCamera> ();
		eye.AddComponent<CameraController> ();

		GameObject start = new GameObject ("startscreen");
		Button ("start", start, 0f, 0.5f).AddComponent<Startbutton> ();
		Button ("help", start, 0f, -0.7f).AddComponent<Helpbutton> ();
		GameObject music = Button ("music", start, 4.8f, 2.6f);
		music.AddComponent<musicopen> ();
		tk2dSprite icon = music.AddComponent<tk2dSprite> ();

		GameObject map = new GameObject ("mapscreen");
		LevelMap levelMap = map.AddComponent<LevelMap> ();
		for (int n = 1; n <= 20; n++) {
			// Five buttons a row, left to right and then downward. Level 7 is column 1, row 1, so
			// x = -4 + 2 = -2 and y = 2 - 1.3 = 0.7; the rows sit at y 2, 0.7, -0.6 and -1.9.
			float x = -4f + 2f * ((n - 1) % 5), y = 2f - 1.3f * ((n - 1) / 5);
			Button ("level" + n, map, x, y).AddComponent (LevelButtons [n - 1]);
			if (n > 1) {
				GameObject marker = Child ("marker" + n, map, x + 0.6f, y + 0.4f);
				marker.AddComponent<tk2dSprite> ();
				// Level 1 gets no marker. LevelMap must declare a public field Level<n>Marker for
				// each level from 2 to 20, because GetField gives null for a missing name and
				// SetValue on that null throws.
				typeof(LevelMap).GetField ("Level" + n + "Marker").SetValue (levelMap, marker);
			}
		}
		GameObject guide = Child ("guide", map, -4.5f, -2.8f);
		guide.AddComponent<tk2dSpriteAnimator> ();
		guide.AddComponent<Guide> ();

		GameObject help = new GameObject ("helpscreen");
		Button ("back", help, -3f, -2.5f).AddComponent<BacktoStart> ();
		Button ("tomap", help, 3f, -2.5f).AddComponent<Backtomap> ();

		ScenesManage scenes = new GameObject ("scenes").AddComponent<ScenesManage> ();
		scenes.Mystart = start;
		scenes.Myguide = map;
		scenes.Myhelp = help;

		GameObject levels = new GameObject ("levels");
		levels.AddComponent<Createthings> ();
		levels.AddComponent<things> ();

		GameObject sound = new GameObject ("audio");
		audiocontrol control = sound.AddComponent<audiocontrol> ();
		sound.AddComponent<AudioSource> ();
		control.music = Child ("bgm", sound, 0f, 0f).AddComponent<AudioSource> ();
		// AudioSource.PlayOneShot records the clip's name, so playing this clip shows as "sound:
		// boom" in Screen.
		control.a = new AudioClip { name = "boom" };
		control.mymusic = icon;

		GameObject nextPanel = new GameObject ("nextpanel");
		nextPanel.AddComponent<tk2dSprite> ();
		Button ("next", nextPanel, 0f, -1f).AddComponent<Next> ().yournext = nextPanel.transform;

		GameObject failPanel = new GameObject ("failpanel");
		failPanel.AddComponent<tk2dSprite> ();
		failPanel.AddComponent<Fail> ();
		Button ("retry", failPanel, 0f, -1f).AddComponent<Resume> ();

		GameObject overlay = new GameObject ("black");
		overlay.AddComponent<tk2dSprite> ();
		overlay.AddComponent<black> ();

		// Placed at y 6, above the 3.2 edge of the view, so Click cannot reach it and Screen
		// leaves it out for as long as it stays there.
		GameObject shareButton = Button ("sharebutton", null, 3f, 6f);
		shareButton.AddComponent<share> ();
		shareButton.AddComponent<myshare> ().btn_Share = shareButton.AddComponent<tk2dUIItem> ();

		BuildLevels ();
	}

	/// <summary>The level prefabs and the templates their controllers copy, none of them live.</summary>
	static void BuildLevels ()
	{
		// Driver.Asset takes these templates out of the live scene, so their scripts get no
		// frames; a controller's Instantiate of one makes the live copy, and passing bombBody
		// returns the copy's Rigidbody.
		GameObject thrower = Driver.Asset (new GameObject ("thrower"));
		thrower.AddComponent<tk2dSpriteAnimator> ();

		GameObject bomb = Driver.Asset (new GameObject ("bomb"));
		Rigidbody bombBody = bomb.AddComponent<Rigidbody> ();
		bomb.AddComponent<BoxCollider> ().size = new Vector3 (0.3f, 0.3f, 0.3f);
		bomb.AddComponent<tk2dSpriteAnimator> ();
		bomb.AddComponent<Boom> ();

		Transform target = Target ("target", 7).AddComponent<AimTargetOne> ().transform;
		Transform target2 = Target ("target2", 5).AddComponent<AimTargetTwo> ().transform;

		GameObject arrow = Driver.Asset (new GameObject ("arrow"));
		arrow.AddComponent<tk2dSprite> ();
		GameObject bar = Driver.Asset (new GameObject ("powerbar"));
		tk2dClippedSprite power = bar.AddComponent<tk2dClippedSprite> ();

		foreach (var level in Levels) {
			GameObject root = new GameObject (level.resource);
			Component controller = root.AddComponent (level.controller);
			BoxCollider area = root.AddComponent<BoxCollider> ();
			// The same 11.36 by 6.4 as the default view, so a press anywhere on screen lands on
			// the level root unless a button is in front of it there.
			area.size = new Vector3 (11.36f, 6.4f, 1f);
			area.isTrigger = true;
			tk2dTextMesh time = Child ("time", root, -4.6f, 2.9f).AddComponent<tk2dTextMesh> ();
			tk2dTextMesh count = Child ("bombs", root, -2.8f, 2.9f).AddComponent<tk2dTextMesh> ();
			Button ("map", root, 5.1f, 2.8f).AddComponent<destroy_1> ().goal_1 = root;
			Child ("ground", root, 0f, -3.4f).AddComponent<BoxCollider> ().size = new Vector3 (12f, 1f, 1f);
			if (level.controller == typeof(game_10)) {
				// Level 10's piece: the block whose side boxes fly to its two targets.
				GameObject block = Child ("block5", root, 0f, -2.6f);
				block.AddComponent<tk2dSpriteAnimator> ();
				BlockFive five = block.AddComponent<BlockFive> ();
				five.sideBoxRight = Child ("sideboxright", root, 0.5f, -2.6f).AddComponent<tk2dSpriteAnimator> ();
				five.sideBoxLeft = Child ("sideboxleft", root, -0.5f, -2.6f).AddComponent<tk2dSpriteAnimator> ();
			}
			// One table serves all twenty controllers, as pairs of a field name and the value for
			// that field. The three aim1 fields all get the same target template.
			object[,] fields = {
				{ "throwprefab", thrower.GetComponent<tk2dSpriteAnimator> () }, { "boomprefab", bombBody },
				{ "aim1prefab", target }, { "aim1_1prefab", target }, { "aim1_2prefab", target }, { "aim2prefab", target2 },
				{ "arrowsprefab", arrow.transform }, { "colorprefab", power }, { "timeX", time }, { "boomcount", count },
			};
			for (int i = 0; i < fields.GetLength (0); i++) {
				// GetField finds only public fields here, and a name the controller lacks is
				// skipped. A field whose type cannot hold the value makes SetValue throw
				// ArgumentException during Launch.
				FieldInfo field = level.controller.GetField ((string)fields [i, 0]);
				if (field != null)
					field.SetValue (controller, fields [i, 1]);
			}
			// Files the root under its resource name. The index in Levels, not the number in that
			// name, is the level number, so level 3 is Prefab06.
			Resources.Register (level.resource, root);
		}
	}

	static GameObject Target (string name, int sprite)
	{
		GameObject target = Driver.Asset (new GameObject (name));
		target.AddComponent<Rigidbody> ().isKinematic = true;
		// The sprite id is what tells the two target kinds apart in Screen's output.
		target.AddComponent<tk2dSprite> ().spriteId = sprite;
		target.AddComponent<BoxCollider> ().size = new Vector3 (0.6f, 0.6f, 0.6f);
		return target;
	}

	static GameObject Child (string name, GameObject parent, float x, float y)
	{
		GameObject child = new GameObject (name);
		// A null parent leaves the object at the scene's root, where localPosition is also its
		// world position.
		if (parent != null)
			child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3 (x, y, 0f);
		return child;
	}

	/// <summary>A clickable object, in front of the play area.</summary>
	static GameObject Button (string name, GameObject parent, float x, float y)
	{
		GameObject button = Child (name, parent, x, y);
		BoxCollider collider = button.AddComponent<BoxCollider> ();
		collider.size = new Vector3 (1.2f, 0.8f, 0.1f);
		// The centre is pulled toward the camera at z -10. Where a button overlaps a level's play
		// area, Driver.Press therefore picks the button as the nearest collider.
		collider.center = new Vector3 (0f, 0f, -2f);
		collider.isTrigger = true;
		return button;
	}

	/// <summary>Plays one typed command; unknown ones throw ArgumentException.</summary>
	public void Do (string command)
	{
		// Runs of spaces give no empty words. A blank command has no words and falls through to
		// the throw, since each test checks words.Length before it reads words[0].
		string[] words = command.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Holds one entry per word after the command, with NaN where a word is not an
		// invariant-culture number: "drag 1 2 x 4" gives [1, 2, NaN, 4] and is refused. Because
		// the length is tested first, "wait" alone never indexes the empty array.
		float[] numbers = words.Skip (1).Select (w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray ();
		if (words.Length == 2 && words [0] == "click")
			Click (words [1]);
		else if (words.Length == 5 && words [0] == "drag" && !numbers.Any (float.IsNaN))
			Drag (numbers [0], numbers [1], numbers [2], numbers [3]);
		else if (words.Length == 2 && words [0] == "wait" && !float.IsNaN (numbers [0]))
			Wait (numbers [0]);
		else if (words.Length == 2 && words [0] == "key" && words [1] == "escape") {
			// PressKey only arms the key for the next frame, and that frame clears it again, so
			// exactly one frame sees GetKeyDown.
			Driver.PressKey (KeyCode.Escape);
			Driver.Frame ();
		} else
			throw new ArgumentException ("unknown command: " + command.Trim ());
	}

	/// <summary>
	/// Presses and releases the mouse on the active, on-screen object of that name, then lets 0.1 s
	/// run so that the screen shows what the click started.
	/// </summary>
	public void Click (string name)
	{
		// Driver.Objects is in creation order, so among several objects of one name the earliest
		// made wins. The press itself goes to whatever collider is nearest at that point, which
		// need not be the named object.
		GameObject target = Driver.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy && InView (o.transform.position));
		if (target == null)
			throw new ArgumentException ("nothing on screen is named " + name);
		Vector3 point = Camera.WorldToScreenPoint (target.transform.position);
		Driver.Press (point);
		Driver.Release ();
		Wait (0.1f);
	}

	/// <summary>Presses on the level at a world point, moves to another, lets a frame run, calls Held, releases.</summary>
	public void Drag (float x1, float y1, float x2, float y2)
	{
		Driver.Press (Camera.WorldToScreenPoint (new Vector3 (x1, y1, 0f)));
		Driver.Move (Camera.WorldToScreenPoint (new Vector3 (x2, y2, 0f)));
		// This frame lets Update code read the new Input.mousePosition while the button is still
		// down, and Held then sees that state.
		Driver.Frame ();
		Held?.Invoke ();
		Driver.Release ();
		// The closing frame runs what the release set off before the host's next Screen.
		Driver.Frame ();
	}

	public void Wait (float seconds)
	{
		// Stops at the first frame whose time reaches end, and taking half a step off keeps float
		// drift from adding a frame. Starting at 0.02 s, wait 0.1 sets end to 0.11 and runs frames
		// to 0.04, 0.06, 0.08, 0.10 and 0.12, five in all; a wait of 0 or less runs no frame.
		for (float end = Time.time + seconds - Driver.Step / 2f; Time.time < end;)
			Driver.Frame ();
	}

	/// <summary>The first live, active object of that name, or null.</summary>
	public GameObject Find (string name)
	{
		return Driver.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
	}

	public bool InView (Vector3 point)
	{
		// The screen's top-right corner in world units, 5.68 and 3.2 at the default size. The test
		// mirrors it about the origin, and the 0.001 lets objects lying exactly on the edge count.
		Vector3 corner = Camera.ScreenToWorldPoint (new Vector3 (Camera.pixelWidth, Camera.pixelHeight, 0f));
		return Math.Abs (point.x) <= corner.x + 0.001f && Math.Abs (point.y) <= corner.y + 0.001f;
	}

	/// <summary>Each active object in view and what it shows, then the sounds played since the last call.</summary>
	public string Screen ()
	{
		var text = new StringBuilder (string.Format (CultureInfo.InvariantCulture, "-- screen at {0:0.00} s\n", Time.time));
		foreach (GameObject shown in Driver.Objects.Where (o => o.activeInHierarchy && InView (o.transform.position))) {
			var line = new StringBuilder ();
			tk2dSprite sprite = shown.GetComponent<tk2dSprite> ();
			tk2dSpriteAnimator animator = shown.GetComponent<tk2dSpriteAnimator> ();
			tk2dTextMesh mesh = shown.GetComponent<tk2dTextMesh> ();
			tk2dClippedSprite bar = shown.GetComponent<tk2dClippedSprite> ();
			if (sprite != null)
				line.Append (" sprite " + sprite.spriteId);
			if (animator != null)
				line.Append (" anim " + (animator.CurrentClip ?? "-"));
			if (mesh != null)
				line.Append (" text \"" + mesh.text + "\"");
			if (bar != null)
				line.AppendFormat (CultureInfo.InvariantCulture, " bar {0:0.00}", bar.ClipRect.width);
			if (shown.transform.eulerAngles.z != 0f)
				line.AppendFormat (CultureInfo.InvariantCulture, " angle {0:0.0}", shown.transform.eulerAngles.z);
			// Objects with nothing to show are listed only if they carry a BoxCollider. This keeps
			// buttons and hit areas in the text and leaves bare holder objects out.
			if (line.Length > 0 || shown.GetComponent<BoxCollider> () != null)
				text.Append ("  " + shown.name + " " + shown.transform.position + line + "\n");
		}
		foreach (string sound in Driver.Sounds)
			text.Append ("  sound: " + sound + "\n");
		// Clearing here makes each sound appear in one Screen only.
		Driver.Sounds.Clear ();
		return text.ToString ();
	}
}
