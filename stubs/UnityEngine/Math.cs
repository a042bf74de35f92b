// Stand-in for the Unity engine: the math types the game calls.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 left { get { return new Vector2(-1f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistance)
		{
			var delta = target - current;
			return delta.magnitude <= maxDistance ? target : current + delta * (maxDistance / delta.magnitude);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		/// <summary>
		/// Exact float comparison in this stub. Unity's Vector2 == treats vectors within about 1e-5
		/// of each other as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	[Serializable]
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>A rotation about z, all the game needs.</summary>
	public struct Quaternion
	{
		float m_degrees;

		public static Quaternion identity { get { return new Quaternion(); } }
		/// <summary>
		/// Only z is kept and x and y are ignored, unlike Unity, which builds the rotation from all
		/// three angles.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { m_degrees = z }; }

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			var radians = rotation.m_degrees * Math.PI / 180.0;
			var cos = (float)Math.Cos(radians);
			var sin = (float)Math.Sin(radians);
			return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
		}
	}

	[Serializable]
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return center + extents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			size = max - min;
			center = min + size * 0.5f;
		}

		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
		public void Encapsulate(Bounds bounds) { Encapsulate(bounds.min); Encapsulate(bounds.max); }
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }
	}

	public static class Random
	{
		static System.Random s_random = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static float value { get { return (float)(s_random.Next() / (double)(int.MaxValue - 1)); } }
	}
}
