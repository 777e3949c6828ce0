// Stand-in for the Unity engine: the vector and rotation math that the scripts call, done with System.Numerics.
using System;
using Num = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal Num.Vector3 N => new Num.Vector3(x, y, z);
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
		public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.N, b.N);
		public static float Angle(Vector3 a, Vector3 b) {
			float d = a.N.Length() * b.N.Length();
			return d == 0 ? 0 : MathF.Acos(Math.Clamp(Num.Vector3.Dot(a.N, b.N) / d, -1, 1)) * 180 / MathF.PI;
		}
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {
		internal Num.Quaternion q;
		internal Quaternion(Num.Quaternion q) { this.q = q; }
		public static Quaternion identity => new Quaternion(Num.Quaternion.Identity);
		static Num.Quaternion Axis(Num.Vector3 axis, float degrees) => Num.Quaternion.CreateFromAxisAngle(axis, degrees * MathF.PI / 180);
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion(Axis(Num.Vector3.UnitY, y) * Axis(Num.Vector3.UnitX, x) * Axis(Num.Vector3.UnitZ, z));
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, new Vector3(0, 1, 0));
		public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
			if (forward.N.LengthSquared() == 0) return identity;
			var z = Num.Vector3.Normalize(forward.N);
			var x = Num.Vector3.Cross(up.N, z);
			x = x.LengthSquared() < 1e-9f ? Num.Vector3.UnitX : Num.Vector3.Normalize(x);
			var y = Num.Vector3.Cross(z, x);
			return new Quaternion(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(Num.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		internal Quaternion Inverse => new Quaternion(Num.Quaternion.Inverse(q));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(Num.Vector3.Transform(v.N, a.q));
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
