// Stand-in for the Unity engine's math types: Mathf, Vector2/3/4, Quaternion, Color, Rect, Random.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static int Abs(int value) { return Math.Abs(value); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object o) { return o is Vector2 v && x.Equals(v.x) && y.Equals(v.y); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override bool Equals(object o) { return o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Unity's order: rotate about z, then x, then y (degrees).
		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion qx = Axis(x, 1, 0, 0), qy = Axis(y, 0, 1, 0), qz = Axis(z, 0, 0, 1);
			return qy * qx * qz;
		}

		static Quaternion Axis(float deg, float ax, float ay, float az)
		{
			double h = deg * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0f) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			float wa = 1f - t, wb = t;
			if (dot < 0.9995f)
			{
				double th = Math.Acos(dot), s = Math.Sin(th);
				wa = (float)(Math.Sin((1 - t) * th) / s);
				wb = (float)(Math.Sin(t * th) / s);
			}
			var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.9215686f, 0.01568628f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }

		public override bool Equals(object o) { return o is Color c && c == this; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }

		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public static class Random
	{
		static System.Random s_Rng = new System.Random(0);

		internal static void Reset() { s_Rng = new System.Random(0); }

		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }
		public static float value { get { return (float)s_Rng.NextDouble(); } }
	}
}
