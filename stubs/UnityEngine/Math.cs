// Stand-in for the Unity engine's math types (Vector3, Quaternion, Rect, Mathf): only what the
// scripts in src/ and the physics stand-in use.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0f)
		{
		}

		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)System.Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y);
		}
	}

	/// <summary>Rotations are not simulated: the scripts only pass identity.</summary>
	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		// The value that scripts built against the engine inline (180f / PI is one step lower).
		public const float Rad2Deg = 57.29578f;

		public static float Atan2 (float y, float x)
		{
			return (float)System.Math.Atan2 (y, x);
		}
	}
}
