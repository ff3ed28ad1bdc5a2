// Stand-in for the Unity engine, which can't run here: its vectors, rotations and rects.
// System.Numerics does the rotation math; angles are in degrees, as in the engine.
using System;
using N = System.Numerics;

#pragma warning disable 660, 661
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) {}
		
		internal N.Vector3 n {
			get { return new N.Vector3(x, y, z); }
		}
		
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		
		public float magnitude {
			get { return n.Length(); }
		}
		
		// Too short a vector becomes zero.
		public void Normalize() {
			float m = magnitude;
			this = m > 1e-5f ? this / m : zero;
		}
		
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return new Vector3(N.Vector3.Lerp(a.n, b.n, Math.Clamp(t, 0, 1)));
		}
		
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.n + b.n); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.n - b.n); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.n * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.n / f); }
		
		// Equal within the engine's tolerance, so a fading vector reaches zero.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	}
	
	public struct Vector2 {
		public float x, y;
		
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}
	
	public struct Quaternion {
		// All zeros, as new Quaternion() gives, counts as no rotation.
		N.Quaternion value;
		
		internal Quaternion(N.Quaternion value) {
			this.value = value;
		}
		
		N.Quaternion q {
			get { return value == default(N.Quaternion) ? N.Quaternion.Identity : value; }
		}
		
		/// <summary>
		/// Internal here, unlike Unity's public Quaternion.Euler, so code outside reaches it only
		/// through Transform.eulerAngles.
		/// </summary>
		internal static Quaternion Euler(Vector3 e) {
			float d = MathF.PI / 180;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * d, e.x * d, e.z * d));
		}
		
		// Turned about z, then x, then y, each from 0 to 360.
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward;
				Vector3 right = this * new Vector3(1, 0, 0);
				Vector3 up = this * Vector3.up;
				Vector3 e = new Vector3(MathF.Asin(Math.Clamp(-f.y, -1, 1)), MathF.Atan2(f.x, f.z), MathF.Atan2(right.y, up.y));
				return new Vector3(Degrees(e.x), Degrees(e.y), Degrees(e.z));
			}
		}
		
		static float Degrees(float radians) {
			return (radians * 180 / MathF.PI % 360 + 360) % 360;
		}
		
		// No rotation for a zero direction.
		public static Quaternion LookRotation(Vector3 forward) {
			if(forward == Vector3.zero)
				return new Quaternion();
			float flat = MathF.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(forward.x, forward.z), MathF.Atan2(-forward.y, flat), 0));
		}
		
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		}
		
		/// <summary>
		/// An internal instance method here; Unity offers it as the public static
		/// Quaternion.Inverse.
		/// </summary>
		internal Quaternion Inverse() {
			return new Quaternion(N.Quaternion.Inverse(q));
		}
		
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.q * b.q);
		}
		
		public static Vector3 operator *(Quaternion r, Vector3 v) {
			return new Vector3(N.Vector3.Transform(v.n, r.q));
		}
	}
	
	/// <summary>
	/// Only Sin is given here, of Unity's Mathf members.
	/// </summary>
	public static class Mathf {
		public static float Sin(float f) {
			return MathF.Sin(f);
		}
	}
	
	public struct Rect {
		public float x, y, width, height;
		
		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
