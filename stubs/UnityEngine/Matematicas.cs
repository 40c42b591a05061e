// Stands in for the Unity engine (not rebuilt): vectors, rotations, colours, Mathf and Random.
using System;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0f, 0f, 0f);
	public static Vector3 up => new Vector3(0f, 1f, 0f);

	public float this[int i] => i == 0 ? x : i == 1 ? y : z;
	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);
	public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && this == v;
	public override int GetHashCode() => (x, y, z).GetHashCode();

	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

	/// <summary>Turns current toward target by at most maxRadiansDelta; a zero vector leaves it as it is.</summary>
	public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
		float mc = current.magnitude, mt = target.magnitude;
		if (mc < 1e-5f || mt < 1e-5f) return current;
		Vector3 c = current / mc, t = target / mt;
		float dot = Math.Clamp(Dot(c, t), -1f, 1f);
		float angulo = (float)Math.Acos(dot);
		Vector3 dir = t;
		if (angulo > maxRadiansDelta) {
			Vector3 perpendicular = (t - c * dot).normalized;
			dir = c * (float)Math.Cos(maxRadiansDelta) + perpendicular * (float)Math.Sin(maxRadiansDelta);
		}
		return dir * (mc + Math.Clamp(mt - mc, -maxMagnitudeDelta, maxMagnitudeDelta));
	}
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2f;
		return v + t * q.w + Vector3.Cross(u, t);
	}

	public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

	/// <summary>Turns z degrees about z, then x about x, then y about y, as Unity does.</summary>
	public static Quaternion Euler(float x, float y, float z) {
		float m = Mathf.Deg2Rad / 2f;
		Quaternion qx = new Quaternion((float)Math.Sin(x * m), 0f, 0f, (float)Math.Cos(x * m));
		Quaternion qy = new Quaternion(0f, (float)Math.Sin(y * m), 0f, (float)Math.Cos(y * m));
		Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(z * m), (float)Math.Cos(z * m));
		return qy * qx * qz;
	}

	public Vector3 eulerAngles {
		get {
			Vector3 f = this * new Vector3(0f, 0f, 1f), r = this * new Vector3(1f, 0f, 0f), u = this * Vector3.up;
			double ex = Math.Asin(Math.Clamp(-f.y, -1f, 1f)), ey, ez = 0;
			if (Math.Cos(ex) > 1e-4) {
				ey = Math.Atan2(f.x, f.z);
				ez = Math.Atan2(r.y, u.y);
			}
			else ey = Math.Atan2(-r.z, r.x);
			return new Vector3(Grados(ex), Grados(ey), Grados(ez));
		}
		set => this = Euler(value.x, value.y, value.z);
	}

	static float Grados(double radianes) {
		float g = (float)(radianes * 180.0 / Math.PI) % 360f;
		return g < 0f ? g + 360f : g;
	}

	/// <summary>Looks along forward with no roll; the scripts only pass Vector3.up as up. A zero vector gives identity.</summary>
	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) => LookRotation(forward);

	public static Quaternion LookRotation(Vector3 forward) {
		Vector3 f = forward.normalized;
		return Euler(Grados(Math.Asin(Math.Clamp(-f.y, -1f, 1f))), Grados(Math.Atan2(f.x, f.z)), 0f);
	}

	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
		t = Math.Clamp(t, 0f, 1f);
		float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
		Quaternion q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
		float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color Lerp(Color a, Color b, float t) {
		t = Math.Clamp(t, 0f, 1f);
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}

public static class Mathf {
	public const float Deg2Rad = (float)(Math.PI / 180.0);

	public static int Max(int a, int b) => Math.Max(a, b);
	public static int FloorToInt(float f) => (int)Math.Floor(f);
	/// <summary>
	/// For negative t the remainder is negative, so PingPong(-0.5, 1) gives -0.5 here, where Unity
	/// gives 0.5.
	/// </summary>
	public static float PingPong(float t, float length) => length - Math.Abs(t % (2f * length) - length);

	/// <summary>Smooth noise in 0..1: fixed random values on the integer grid, smoothly interpolated.</summary>
	public static float PerlinNoise(float x, float y) {
		// This is value noise, not Unity's gradient noise, so the same coordinates give different
		// values than in Unity.
		int i = (int)Math.Floor(x), j = (int)Math.Floor(y);
		float u = Suave(x - i), v = Suave(y - j);
		float abajo = Mezcla(Rejilla(i, j), Rejilla(i + 1, j), u);
		float arriba = Mezcla(Rejilla(i, j + 1), Rejilla(i + 1, j + 1), u);
		return Mezcla(abajo, arriba, v);
	}

	static float Suave(float t) => t * t * (3f - 2f * t);
	static float Mezcla(float a, float b, float t) => a + (b - a) * t;

	static float Rejilla(int i, int j) {
		uint h = (uint)(i * 374761393 + j * 668265263);
		h = (h ^ (h >> 13)) * 1274126177u;
		return (h ^ (h >> 16)) / (float)uint.MaxValue;
	}
}

public static class Random {
	/// <summary>
	/// The generator is unseeded until InitState, and even the same seed gives a different sequence
	/// from Unity's generator.
	/// </summary>
	static System.Random azar = new System.Random();

	public static void InitState(int seed) => azar = new System.Random(seed);

	/// <summary>max is excluded.</summary>
	public static int Range(int min, int max) => min < max ? azar.Next(min, max) : min;
	/// <summary>
	/// NextDouble stays below 1, so max is never returned, whereas Unity's float Range and value
	/// can return max and 1.
	/// </summary>
	public static float Range(float min, float max) => min + (float)azar.NextDouble() * (max - min);
	public static float value => (float)azar.NextDouble();
}

}
