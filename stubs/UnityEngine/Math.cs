// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Mathf, Random, Color):
// the members that src/ calls, with the engine's conventions (y up, z forward, degrees). Vector3
// and Quaternion have public fields only, so XmlSerializer writes them as the engine's do.
namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 right => new Vector2(1, 0);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

	public static float Angle(Vector2 from, Vector2 to) {
		double d = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
		if (d < 1e-15) return 0;
		return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / d, -1, 1)) * 180 / Math.PI);
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	// Equal within a small tolerance, as the engine compares.
	public static bool operator ==(Vector3 a, Vector3 b) => Magnitude(a - b) < 1e-5f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && this == v;
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");

	public static float Magnitude(Vector3 vector) => (float)Math.Sqrt(vector.x * vector.x + vector.y * vector.y + vector.z * vector.z);

	public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) {
		float m = Magnitude(vector);
		return m > maxLength ? vector * (maxLength / m) : vector;
	}

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	// Rotates about z, then x, then y, as the engine does.
	public static Quaternion Euler(float x, float y, float z) => Eje(0, 1, 0, y) * Eje(1, 0, 0, x) * Eje(0, 0, 1, z);
	public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

	static Quaternion Eje(float ax, float ay, float az, float grados) {
		double m = grados * Math.PI / 360;
		float s = (float)Math.Sin(m);
		return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(m));
	}

	public static Quaternion LookRotation(Vector3 forward) {
		float m = Vector3.Magnitude(forward);
		if (m < 1e-6f) return identity;
		double pitch = -Math.Asin(forward.y / m) * 180 / Math.PI;
		double yaw = Math.Atan2(forward.x, forward.z) * 180 / Math.PI;
		return Euler((float)pitch, (float)yaw, 0);
	}

	internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
		return new Vector3(r.x, r.y, r.z);
	}

	// Equal when the rotations are (almost) the same, as the engine compares.
	public static bool operator ==(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w > 0.999999f;
	public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
	public override bool Equals(object o) => o is Quaternion q && this == q;
	public override int GetHashCode() => HashCode.Combine(x, y, z, w);
}

public static class Mathf {
	public static float Clamp01(float t) => Math.Clamp(t, 0f, 1f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Random {
	static readonly System.Random rng = new();
	// Excludes max; gives min when max <= min.
	public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	// Includes both ends.
	public static float Range(float min, float max) => min + (max - min) * rng.Next(0, 1000001) / 1000000f;
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white => new Color(1, 1, 1, 1);
	public static Color red => new Color(1, 0, 0, 1);
}
}
