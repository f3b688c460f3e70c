// Stand-in for the Unity engine's Camera (orthographic, Unity 4's float pixelWidth and
// pixelHeight) and its AudioSource and AudioClip: no picture is drawn and no sound is made;
// PlayOneShot records the clip's name in Driver.Sounds for the host to show.
namespace UnityEngine
{
	public class Camera : Component
	{
		public float pixelWidth = 1136f;
		public float pixelHeight = 640f;
		/// <summary>Half the view's height in world units.</summary>
		public float orthographicSize = 3.2f;

		/// <summary>The first live camera of the scene.</summary>
		public static Camera main {
			get {
				foreach (GameObject gameObject in Driver.objects) {
					Camera camera = gameObject.GetComponent<Camera> ();
					if (camera != null)
						return camera;
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3 (eye.x + (position.x - pixelWidth / 2f) * UnitsPerPixel, eye.y + (position.y - pixelHeight / 2f) * UnitsPerPixel, position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3 ((position.x - eye.x) / UnitsPerPixel + pixelWidth / 2f, (position.y - eye.y) / UnitsPerPixel + pixelHeight / 2f, position.z);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public float volume = 1f;

		public void PlayOneShot (AudioClip clip)
		{
			Driver.Sounds.Add (clip.name);
		}
	}
}
