// Engine stand-in: the engine's maths types, computed as the engine defines them (left-handed, y up,
// Euler angles in degrees applied z, then x, then y).
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public void Normalize () {
			float m = magnitude;
			this = m > 1e-5f ? this / m : zero;
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		internal static float dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static Vector3 cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static Vector3 scale (Vector3 a, Vector3 b) {
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion Euler (float x, float y, float z) {
			return axis (Vector3.up, y) * axis (Vector3.right, x) * axis (Vector3.forward, z);
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler (euler.x, euler.y, euler.z);
		}

		static Quaternion axis (Vector3 a, float degrees) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (a.x * s, a.y * s, a.z * s, (float)Math.Cos (half));
		}

		// The angles that Euler turns back into q: z first, then x, then y.
		internal static Vector3 angles (Quaternion q) {
			// Results lie between -180 and 180, with x between -90 and 90, so eulerAngles can be
			// negative here, unlike Unity, which gives each angle from 0 to 360.
			double x = Math.Asin (Mathf.Clamp (2 * (q.w * q.x - q.y * q.z), -1, 1));
			double y = Math.Atan2 (2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
			double z = Math.Atan2 (2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
			return new Vector3 ((float)(x * 180 / Math.PI), (float)(y * 180 / Math.PI), (float)(z * 180 / Math.PI));
		}

		internal static Quaternion inverse (Quaternion q) {
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		static Quaternion normal (Quaternion q) {
			float m = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		// With y up: the yaw and pitch that turn forward onto the given direction.
		public static Quaternion LookRotation (Vector3 forward) {
			float m = forward.magnitude;
			if (m < 1e-5f) {
				return identity;
			}
			double pitch = -Math.Asin (forward.y / m), yaw = Math.Atan2 (forward.x, forward.z);
			return Euler ((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
		}

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection) {
			fromDirection.Normalize ();
			toDirection.Normalize ();
			float d = Vector3.dot (fromDirection, toDirection);
			if (d > 0.999999f) {
				return identity;
			}
			if (d < -0.999999f) {
				// Half a turn about any axis square to the direction.
				Vector3 a = Vector3.cross (fromDirection, Vector3.right);
				if (a.magnitude < 1e-3f) {
					a = Vector3.cross (fromDirection, Vector3.up);
				}
				a.Normalize ();
				return new Quaternion (a.x, a.y, a.z, 0);
			}
			Vector3 c = Vector3.cross (fromDirection, toDirection);
			return normal (new Quaternion (c.x, c.y, c.z, 1 + d));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp (t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (d < 0) {
				d = -d;
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			}
			float p = 1 - t, q = t;
			if (d < 0.9995f) {
				double angle = Math.Acos (d), s = Math.Sin (angle);
				p = (float)(Math.Sin ((1 - t) * angle) / s);
				q = (float)(Math.Sin (t * angle) / s);
			}
			return normal (new Quaternion (a.x * p + b.x * q, a.y * p + b.y * q, a.z * p + b.z * q, a.w * p + b.w * q));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.cross (u, v) * 2;
			return v + t * q.w + Vector3.cross (u, t);
		}
	}

	public struct Matrix4x4 {
		/// <summary>
		/// A default Matrix4x4 has no array, so inverse or MultiplyVector on it throws
		/// NullReferenceException here, unlike Unity, whose default matrix is all zeros.
		/// </summary>
		float[] m;

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) {
			Vector3 a = q * new Vector3 (s.x, 0, 0), b = q * new Vector3 (0, s.y, 0), c = q * new Vector3 (0, 0, s.z);
			return new Matrix4x4 { m = new [] { a.x, b.x, c.x, pos.x, a.y, b.y, c.y, pos.y, a.z, b.z, c.z, pos.z, 0, 0, 0, 1f } };
		}

		// Gauss-Jordan elimination with partial pivoting.
		public Matrix4x4 inverse {
			get {
				double[,] a = new double [4, 8];
				for (int r = 0; r < 4; r++) {
					for (int c = 0; c < 4; c++) {
						a [r, c] = m [r * 4 + c];
					}
					a [r, r + 4] = 1;
				}
				for (int c = 0; c < 4; c++) {
					int p = c;
					for (int r = c + 1; r < 4; r++) {
						if (Math.Abs (a [r, c]) > Math.Abs (a [p, c])) {
							p = r;
						}
					}
					for (int k = 0; k < 8; k++) {
						(a [c, k], a [p, k]) = (a [p, k], a [c, k]);
					}
					double d = a [c, c];
					for (int k = 0; k < 8; k++) {
						a [c, k] /= d;
					}
					for (int r = 0; r < 4; r++) {
						if (r != c) {
							double f = a [r, c];
							for (int k = 0; k < 8; k++) {
								a [r, k] -= f * a [c, k];
							}
						}
					}
				}
				float[] o = new float [16];
				for (int i = 0; i < 16; i++) {
					o [i] = (float)a [i / 4, i % 4 + 4];
				}
				return new Matrix4x4 { m = o };
			}
		}

		public Vector3 MultiplyVector (Vector3 v) {
			return new Vector3 (m [0] * v.x + m [1] * v.y + m [2] * v.z, m [4] * v.x + m [5] * v.y + m [6] * v.z, m [8] * v.x + m [9] * v.y + m [10] * v.z);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random {
		static System.Random source = new System.Random ();

		public static void InitState (int seed) {
			source = new System.Random (seed);
		}

		// Both 0 and 1 included.
		public static float value { get { return source.Next (0x1000001) / (float)0x1000000; } }

		public static float Range (float minInclusive, float maxInclusive) {
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		public static int Range (int minInclusive, int maxExclusive) {
			return maxExclusive > minInclusive ? source.Next (minInclusive, maxExclusive) : minInclusive;
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				} while (v.magnitude > 1);
				return v;
			}
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color clear { get { return new Color (0, 0, 0, 0); } }

		public static Color Lerp (Color a, Color b, float t) {
			t = Mathf.Clamp (t, 0, 1);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}
}
