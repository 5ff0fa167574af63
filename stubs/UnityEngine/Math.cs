// Stands in for the Unity engine: vectors, quaternions, colours, rectangles, bounds and Mathf, as EGUI's scripts use them.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;

		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			return new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
		}

		public static bool operator ==(Vector2 a, Vector2 b)
		{
			// An exact comparison, unlike Unity's Vector2 ==, which allows a tiny difference.
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(Vector2 a, Vector2 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector2 v && this == v;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y);
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 forward
		{
			get { return new Vector3(0, 0, 1); }
		}

		public float magnitude
		{
			get { return Mathf.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized
		{
			// A zero vector gives NaN components here, unlike Unity, which returns the zero vector
			// when the magnitude is too small.
			get { return this * (1 / magnitude); }
		}

		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			// An exact comparison, unlike Unity, whose == treats vectors within a tiny distance of
			// each other as equal.
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 v && this == v;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z);
		}

		public override string ToString()
		{
			return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
		}
	}

	public struct Quaternion
	{
		public float x;

		public float y;

		public float z;

		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Rotates around z, then x, then y, as Unity does
		public static Quaternion Euler(Vector3 euler)
		{
			float halfX = euler.x * Mathf.Deg2Rad / 2, halfY = euler.y * Mathf.Deg2Rad / 2, halfZ = euler.z * Mathf.Deg2Rad / 2;
			return new Quaternion(0, MathF.Sin(halfY), 0, MathF.Cos(halfY)) * new Quaternion(MathF.Sin(halfX), 0, 0, MathF.Cos(halfX)) * new Quaternion(0, 0, MathF.Sin(halfZ), MathF.Cos(halfZ));
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return Euler(new Vector3(x, y, z));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public Vector3 eulerAngles
		{
			get
			{
				float pitch = MathF.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1));
				float yaw = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float roll = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Mathf.Repeat(pitch * Mathf.Rad2Deg, 360), Mathf.Repeat(yaw * Mathf.Rad2Deg, 360), Mathf.Repeat(roll * Mathf.Rad2Deg, 360));
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(turned.x, turned.y, turned.z);
		}
	}

	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get { return new Color(1, 1, 1, 1); }
		}

		public static Color red
		{
			get { return new Color(1, 0, 0, 1); }
		}

		public static Color Lerp(Color a, Color b, float t)
		{
			return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
		}

		public static bool operator ==(Color a, Color b)
		{
			return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
		}

		public static bool operator !=(Color a, Color b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Color c && this == c;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x;

		public float y;

		public float width;

		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin
		{
			get { return x; }
		}

		public float yMin
		{
			get { return y; }
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Bounds
	{
		public Vector3 center;

		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents
		{
			get { return size * 0.5f; }
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public const float Deg2Rad = MathF.PI / 180;

		public const float Rad2Deg = 180 / MathF.PI;

		public static float Clamp(float value, float min, float max)
		{
			// Math.Clamp throws ArgumentException when min is greater than max, unlike Unity's
			// Mathf.Clamp, which never throws.
			return Math.Clamp(value, min, max);
		}

		public static float Round(float f)
		{
			return MathF.Round(f);
		}

		public static float Sqrt(float f)
		{
			return MathF.Sqrt(f);
		}

		public static float Atan2(float y, float x)
		{
			return MathF.Atan2(y, x);
		}

		public static float Repeat(float t, float length)
		{
			return t - MathF.Floor(t / length) * length;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}

		// Lerps the shortest way round
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360);
			return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
		}
	}
}
