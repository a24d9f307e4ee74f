// Stand-in for the engine (UnityEngine), which no registry serves and which is not rebuilt:
// its vector and matrix maths and its geometry, with only the members that the scripts call.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero => new Vector2();
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3();
		public static Vector3 up => new Vector3(0, 1, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public void Normalize() => this = this / MathF.Sqrt(Dot(this, this));

		internal N.Vector3 n => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
		public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
	}

	/// <summary>Column vectors: this[row + 4 * column].</summary>
	public struct Matrix4x4
	{
		internal N.Matrix4x4 m; // m[row, column]

		public float this[int index]
		{
			get => m[index % 4, index / 4];
			set => m[index % 4, index / 4] = value;
		}

		public Matrix4x4 inverse
		{
			get
			{
				N.Matrix4x4.Invert(m, out var r);
				return new Matrix4x4 { m = r };
			}
		}

		float Row(int r, Vector4 v) => m[r, 0] * v.x + m[r, 1] * v.y + m[r, 2] * v.z + m[r, 3] * v.w;

		public static Vector4 operator *(Matrix4x4 a, Vector4 v) => new Vector4(a.Row(0, v), a.Row(1, v), a.Row(2, v), a.Row(3, v));

		public Vector3 MultiplyPoint(Vector3 p)
		{
			var v = this * new Vector4(p.x, p.y, p.z, 1);
			return new Vector3(v.x, v.y, v.z) / v.w;
		}

		public Vector3 MultiplyVector(Vector3 d)
		{
			var v = this * d;
			return new Vector3(v.x, v.y, v.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			direction.Normalize();
			this.direction = direction;
		}

		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct Plane
	{
		Vector3 normal;
		float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			inNormal.Normalize();
			normal = inNormal;
			distance = -Vector3.Dot(inNormal, inPoint);
		}

		/// <summary>False for a ray parallel to the plane or pointing away from it.</summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float a = Vector3.Dot(ray.direction, normal);
			enter = a == 0 ? 0 : -(Vector3.Dot(normal, ray.origin) + distance) / a;
			return enter > 0;
		}
	}

	public struct Bounds
	{
		internal Vector3 center;
		public Vector3 extents;
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;
		public static float Floor(float f) => MathF.Floor(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>From min up to max, max excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
