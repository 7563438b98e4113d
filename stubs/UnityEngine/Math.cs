// Stand-in for the engine's value types and maths (not the engine): only what the game's scripts call.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		// Equal when closer than the engine's tolerance, as the engine compares vectors.
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
		/// <summary>
		/// Prints every digit, e.g. (0.5, 25), where Unity rounds each part to a fixed number of
		/// decimals.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		/// <summary>
		/// Also prints every digit, unlike Unity's fixed decimals, as in show's camera position.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		internal static Quaternion multiply(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Degrees about z, then x, then y, the engine's order.
		internal static Quaternion euler(Vector3 e)
		{
			return multiply(multiply(axis(0, e.y, 0), axis(e.x, 0, 0)), axis(0, 0, e.z));
		}

		static Quaternion axis(float ax, float ay, float az)
		{
			double half = (ax + ay + az) * System.Math.PI / 360;
			float s = (float)System.Math.Sin(half);
			return new Quaternion(ax != 0 ? s : 0, ay != 0 ? s : 0, az != 0 ? s : 0, (float)System.Math.Cos(half));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Epsilon = float.Epsilon;

		public static float Floor(float f) { return (float)System.Math.Floor(f); }
		public static float Abs(float f) { return System.Math.Abs(f); }
	}

	// One generator for the whole game; setting seed starts it again.
	public static class Random
	{
		static int seedValue = System.Environment.TickCount;
		static System.Random generator = new System.Random(seedValue);

		public static int seed
		{
			get { return seedValue; }
			set { seedValue = value; generator = new System.Random(value); }
		}

		// max is excluded.
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

		// Both ends can come out.
		public static float Range(float min, float max)
		{
			return min + (float)(generator.Next() / (double)(int.MaxValue - 1)) * (max - min);
		}
	}
}
