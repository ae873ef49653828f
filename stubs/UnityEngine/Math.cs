// Stand-in for the Unity engine (no registry serves one that runs outside Unity): vectors,
// rotations, colours, bounds, Mathf and Random.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }
		public static Vector2 one { get { return new Vector2 (1f, 1f); } }
		public static Vector2 up { get { return new Vector2 (0f, 1f); } }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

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

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		// Divides by each axis of the scale; a zero axis gives zero.
		internal static Vector3 Unscale (Vector3 a, Vector3 scale)
		{
			return new Vector3 (scale.x == 0f ? 0f : a.x / scale.x, scale.y == 0f ? 0f : a.y / scale.y, scale.z == 0f ? 0f : a.z / scale.z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			float length = Mathf.Sqrt (Vector3.Dot (axis, axis));
			float half = angle * Mathf.Deg2Rad / 2f;
			Vector3 v = axis * (Mathf.Sin (half) / length);
			return new Quaternion (v.x, v.y, v.z, Mathf.Cos (half));
		}

		internal static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Rotates a vector: q * v * q^-1.
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0f) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f)
		{
		}

		public static Color black { get { return new Color (0f, 0f, 0f); } }
		public static Color grey { get { return new Color (0.5f, 0.5f, 0.5f); } }
		public static Color red { get { return new Color (1f, 0f, 0f); } }
		internal static Color white { get { return new Color (1f, 1f, 1f); } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin (float f) { return (float)System.Math.Sin (f); }
		public static float Cos (float f) { return (float)System.Math.Cos (f); }
		public static float Acos (float f) { return (float)System.Math.Acos (f); }
		public static float Atan2 (float y, float x) { return (float)System.Math.Atan2 (y, x); }
		public static float Abs (float f) { return System.Math.Abs (f); }
		public static float Pow (float f, float p) { return (float)System.Math.Pow (f, p); }
		public static float Clamp (float value, float min, float max) { return System.Math.Clamp (value, min, max); }
		public static int RoundToInt (float f) { return (int)System.Math.Round (f); }
		public static int CeilToInt (float f) { return (int)System.Math.Ceiling (f); }
		public static int FloorToInt (float f) { return (int)System.Math.Floor (f); }
		internal static float Sqrt (float f) { return (float)System.Math.Sqrt (f); }

		/// <summary>
		/// Eases toward the target as a critically damped spring over about smoothTime seconds;
		/// the velocity is carried between calls.
		/// </summary>
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime)
		{
			float omega = 2f / System.Math.Max (0.0001f, smoothTime);
			float offset = current - target;
			float decay = (float)System.Math.Exp (-omega * Time.deltaTime);
			float temp = (currentVelocity + omega * offset) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			return target + (offset + temp) * decay;
		}
	}

	public static class Random
	{
		static int _seed = System.Environment.TickCount;
		static System.Random _random = new System.Random (_seed);

		public static int seed {
			get { return _seed; }
			set { _seed = value; _random = new System.Random (value); }
		}

		/// <summary>
		/// Both ends included.
		/// </summary>
		public static float Range (float min, float max)
		{
			return min + (max - min) * (float)(_random.Next () / (double)(int.MaxValue - 1));
		}

		/// <summary>
		/// Max excluded; min when the range is empty.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : _random.Next (min, max);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				} while (Vector3.Dot (v, v) > 1f);
				return v;
			}
		}
	}
}
