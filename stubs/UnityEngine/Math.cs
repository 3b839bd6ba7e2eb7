// Stand-in for the Unity engine's maths types; the vector and quaternion work is System.Numerics'.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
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

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		/// <summary>
		/// Normalizing a zero vector gives NaN parts here, whereas Unity returns the zero vector
		/// for very short vectors.
		/// </summary>
		public Vector3 normalized { get { return Num.Vector3.Normalize(this); } }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return Num.Vector3.Distance(a, b);
		}

		public static implicit operator Num.Vector3(Vector3 v)
		{
			return new Num.Vector3(v.x, v.y, v.z);
		}

		public static implicit operator Vector3(Num.Vector3 v)
		{
			return new Vector3(v.X, v.Y, v.Z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return Num.Vector3.Add(a, b); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return Num.Vector3.Subtract(a, b); }
		public static Vector3 operator *(Vector3 a, float d) { return (Num.Vector3)a * d; }
		public static Vector3 operator *(float d, Vector3 a) { return (Num.Vector3)a * d; }
	}

	/// <summary>
	/// Rotations as in the editor: y is up, z forward, and Euler angles apply z, then x, then y.
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { return Num.Quaternion.Identity; } }

		public static implicit operator Num.Quaternion(Quaternion q)
		{
			return new Num.Quaternion(q.x, q.y, q.z, q.w);
		}

		public static implicit operator Quaternion(Num.Quaternion q)
		{
			return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return Num.Quaternion.Multiply(a, b); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Num.Vector3.Transform(v, q); }

		public static Quaternion Inverse(Quaternion q)
		{
			return Num.Quaternion.Inverse(q);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return Num.Quaternion.Slerp(a, b, Math.Clamp(t, 0, 1));
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			if (((Num.Vector3)forward).LengthSquared() == 0)
				return identity;
			Vector3 f = forward.normalized;
			return Euler(-MathF.Asin(f.y) / Mathf.Deg2Rad, MathF.Atan2(f.x, f.z) / Mathf.Deg2Rad, 0);
		}

		/// <summary>
		/// Pitch and yaw in degrees from 0 to 360, read off the rotated forward; roll is taken as 0.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward;
				float pitch = -MathF.Asin(Math.Clamp(f.y, -1, 1)) / Mathf.Deg2Rad;
				float yaw = MathF.Atan2(f.x, f.z) / Mathf.Deg2Rad;
				return new Vector3((pitch + 360) % 360, (yaw + 360) % 360, 0);
			}
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static int FloorToInt(float f)
		{
			return (int)MathF.Floor(f);
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1, so every run draws the same numbers, unlike Unity, whose generator is
		/// seeded differently at each start.
		/// </summary>
		private static System.Random numbers = new System.Random(1);

		public static float Range(float min, float max)
		{
			return min + (float)numbers.NextDouble() * (max - min);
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
	}
}
