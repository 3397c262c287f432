// Part of a plain stand-in for the Unity engine, written for this project; not the engine's code.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero => new Vector2(0f, 0f);


	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
}

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0f, 0f, 0f);
	public static Vector3 one => new Vector3(1f, 1f, 1f);
	public static Vector3 up => new Vector3(0f, 1f, 0f);
	public static Vector3 forward => new Vector3(0f, 0f, 1f);
	public static Vector3 right => new Vector3(1f, 0f, 0f);

	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	public Vector3 normalized => Normalize(this);

	public static Vector3 Normalize(Vector3 v)
	{
		float m = v.magnitude;
		return m > 1e-5f ? v / m : zero;
	}

	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) =>
		new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

	public static float Angle(Vector3 from, Vector3 to)
	{
		double d = Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
		if (d < 1e-15) return 0f;
		double c = Math.Clamp(Dot(from, to) / d, -1.0, 1.0);
		return (float)(Math.Acos(c) * (180.0 / Math.PI));
	}

	public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
	{
		t = Mathf.Clamp01(t);
		float ma = a.magnitude, mb = b.magnitude;
		if (ma < 1e-5f || mb < 1e-5f) return a + (b - a) * t;
		Vector3 da = a / ma, db = b / mb;
		float dot = Mathf.Clamp(Dot(da, db), -1f, 1f);
		if (dot > 0.9999f) return a + (b - a) * t;
		Vector3 perp;
		float theta;
		if (dot < -0.9999f)
		{
			perp = Cross(da, right);
			if (perp.sqrMagnitude < 1e-6f) perp = Cross(da, up);
			perp = perp.normalized;
			theta = (float)Math.PI;
		}
		else
		{
			perp = (db - da * dot).normalized;
			theta = (float)Math.Acos(dot);
		}
		float ang = theta * t;
		Vector3 dir = da * (float)Math.Cos(ang) + perp * (float)Math.Sin(ang);
		return dir * (ma + (mb - ma) * t);
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

	public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public struct Quaternion
{
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

	public Vector3 eulerAngles
	{
		get
		{
			double n = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
			if (n < 1e-12) return Vector3.zero;
			double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
			double m00 = 1 - 2 * (qy * qy + qz * qz), m02 = 2 * (qx * qz + qw * qy);
			double m10 = 2 * (qx * qy + qw * qz), m11 = 1 - 2 * (qx * qx + qz * qz), m12 = 2 * (qy * qz - qw * qx);
			double m20 = 2 * (qx * qz - qw * qy), m22 = 1 - 2 * (qx * qx + qy * qy);
			double ex, ey, ez;
			double s = Math.Clamp(-m12, -1.0, 1.0);
			ex = Math.Asin(s);
			if (Math.Abs(s) < 0.9999999)
			{
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			}
			else
			{
				ey = Math.Atan2(-m20, m00);
				ez = 0;
			}
			return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
		}
		set { this = Euler(value); }
	}

	static float Wrap(double rad)
	{
		double d = rad * (180.0 / Math.PI) % 360.0;
		if (d < 0) d += 360.0;
		float f = (float)d;
		return f >= 360f || f == 0f ? 0f : f;
	}

	public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

	public static Quaternion Euler(float x, float y, float z)
	{
		double hx = x * (Math.PI / 360.0), hy = y * (Math.PI / 360.0), hz = z * (Math.PI / 360.0);
		var qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
		var qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
		var qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
		return qy * qx * qz;
	}

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		Vector3 n = axis.normalized;
		if (n.sqrMagnitude == 0f) return identity;
		double h = angle * (Math.PI / 360.0);
		float s = (float)Math.Sin(h);
		return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
	}

	public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
	{
		Vector3 f = forward.normalized;
		if (f.sqrMagnitude == 0f) return identity;
		Vector3 r = Vector3.Cross(upwards, f);
		if (r.sqrMagnitude < 1e-10f)
		{
			r = Vector3.Cross(f, Vector3.forward);
			if (r.sqrMagnitude < 1e-10f) r = f.z >= 0f ? Vector3.right : -Vector3.right;
		}
		r = r.normalized;
		Vector3 u = Vector3.Cross(f, r);
		double m00 = r.x, m01 = u.x, m02 = f.x;
		double m10 = r.y, m11 = u.y, m12 = f.y;
		double m20 = r.z, m21 = u.z, m22 = f.z;
		double tr = m00 + m11 + m22, qx, qy, qz, qw;
		if (tr > 0)
		{
			double s = Math.Sqrt(tr + 1.0) * 2;
			qw = 0.25 * s; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s;
		}
		else if (m00 > m11 && m00 > m22)
		{
			double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
			qw = (m21 - m12) / s; qx = 0.25 * s; qy = (m01 + m10) / s; qz = (m02 + m20) / s;
		}
		else if (m11 > m22)
		{
			double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
			qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = 0.25 * s; qz = (m12 + m21) / s;
		}
		else
		{
			double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
			qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = 0.25 * s;
		}
		return Normalized(qx, qy, qz, qw);
	}

	static Quaternion Normalized(double qx, double qy, double qz, double qw)
	{
		double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
		if (n < 1e-12) return identity;
		return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
	}

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
	{
		t = Mathf.Clamp01(t);
		a = Normalized(a.x, a.y, a.z, a.w);
		b = Normalized(b.x, b.y, b.z, b.w);
		double dot = Dot(a, b);
		double bx = b.x, by = b.y, bz = b.z, bw = b.w;
		if (dot < 0) { dot = -dot; bx = -bx; by = -by; bz = -bz; bw = -bw; }
		double wa, wb;
		if (dot > 0.9995)
		{
			wa = 1 - t; wb = t;
		}
		else
		{
			double th = Math.Acos(Math.Min(dot, 1.0)), sn = Math.Sin(th);
			wa = Math.Sin((1 - t) * th) / sn;
			wb = Math.Sin(t * th) / sn;
		}
		return Normalized(a.x * wa + bx * wb, a.y * wa + by * wb, a.z * wa + bz * wb, a.w * wa + bw * wb);
	}

	public static Quaternion Inverse(Quaternion q)
	{
		float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
		if (n == 0f) return new Quaternion(-q.x, -q.y, -q.z, q.w);
		return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
	}

	public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		var u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2f;
		return v + t * q.w + Vector3.Cross(u, t);
	}

	/// <summary>
	/// The absolute value makes q and -q, which give the same rotation, compare equal here; Unity
	/// compares the signed dot product against the same 0.999999 threshold, so there q == -q is
	/// false.
	/// </summary>
	public static bool operator ==(Quaternion a, Quaternion b) => Math.Abs(Dot(a, b)) > 0.999999f;
	public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

	public override bool Equals(object other) =>
		other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
	public override int GetHashCode() => HashCode.Combine(x, y, z, w);
	public override string ToString() =>
		string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
}

public static class Mathf
{
	public const float PI = (float)Math.PI;
	public const float Infinity = float.PositiveInfinity;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 1f / Deg2Rad;

	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Abs(float f) => Math.Abs(f);
	public static float Min(float a, float b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b;
	public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Floor(float f) => (float)Math.Floor(f);
	public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
	public static float Sign(float f) => f >= 0f ? 1f : -1f;
	/// <summary>
	/// Unity clamps this result to the range 0 to length and the stub does not, so for a negative
	/// length the two differ: t = 1 and length = -2 give -1 here, where Unity gives 0.
	/// </summary>
	public static float Repeat(float t, float length) => t - Floor(t / length) * length;
}

public struct Rect
{
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

	public float xMin => x;
	public float yMin => y;
	public float xMax => x + width;
	public float yMax => y + height;

	public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
}

public struct Color
{
	public float r, g, b, a;

	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color green => new Color(0f, 1f, 0f, 1f);
	public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
	public static Color cyan => new Color(0f, 1f, 1f, 1f);
}
