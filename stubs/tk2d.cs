// Stand-in for 2D Toolkit (tk2d): sprites, clipped sprite, animator, text mesh, camera resolution
// override and UI item, with only the members the scripts in src/ use. Nothing is drawn: the host
// reads these values to show the screen as text.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;

	/// <summary>The sprite's own BoxCollider.</summary>
	public BoxCollider boxCollider { get { return GetComponent<BoxCollider> (); } }
}

public class tk2dClippedSprite : MonoBehaviour
{
	/// <summary>The visible part of the sprite, 0 to 1 on each axis.</summary>
	public Rect ClipRect = new Rect (0f, 0f, 1f, 1f);
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>The clip last played.</summary>
	public string CurrentClip { get; private set; }

	public void Play (string name)
	{
		CurrentClip = name;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode
	{
		None,
		FitWidth,
		FitHeight
	}

	public AutoScaleMode autoScaleMode;
}

public class tk2dCamera : MonoBehaviour
{
	public tk2dCameraResolutionOverride[] resolutionOverride = { new tk2dCameraResolutionOverride () };
}

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action<tk2dUIItem> OnClickUIItem;

	/// <summary>A press and release on the item is a click.</summary>
	void OnMouseUpAsButton ()
	{
		if (OnClickUIItem != null)
			OnClickUIItem (this);
	}
}
