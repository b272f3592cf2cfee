// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Color, Mathf, Random), with the
// engine's conventions: degrees, Euler angles applied z, then x, then y. System.Numerics does the arithmetic.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        /// <summary>
        /// Prints up to four decimals and drops trailing zeros, unlike Unity, which prints a fixed
        /// number of decimals; Vector3 below does the same.
        /// </summary>
        public override string ToString() => $"({x:0.####}, {y:0.####})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        internal Num.Vector3 N => new(x, y, z);
        internal static Vector3 Of(Num.Vector3 v) => new(v.X, v.Y, v.Z);
        public override string ToString() => $"({x:0.####}, {y:0.####}, {z:0.####})";
    }

    public struct Quaternion
    {
        internal const float Deg = 180 / MathF.PI;
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new(0, 0, 0, 1);
        Num.Quaternion N => new(x, y, z, w);
        static Quaternion Of(Num.Quaternion q) => new(q.X, q.Y, q.Z, q.W);

        public static Quaternion Euler(float x, float y, float z) => Of(Num.Quaternion.CreateFromYawPitchRoll(y / Deg, x / Deg, z / Deg));

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            var from = Num.Vector3.Normalize(fromDirection.N);
            var to = Num.Vector3.Normalize(toDirection.N);
            var dot = Num.Vector3.Dot(from, to);
            if (dot < -0.999999f) // opposite: half a turn about any axis square to from
            {
                var axis = Num.Vector3.Cross(from, MathF.Abs(from.X) < 0.9f ? Num.Vector3.UnitX : Num.Vector3.UnitY);
                return Of(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis), MathF.PI));
            }
            return Of(Num.Quaternion.Normalize(new Num.Quaternion(Num.Vector3.Cross(from, to), 1 + dot)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => Of(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.Of(Num.Vector3.Transform(v.N, q.N));

        public Quaternion normalized => N.Length() > 0 ? Of(Num.Quaternion.Normalize(N)) : identity;

        // Each angle in [0, 360), read back in the order Euler applies them.
        public Vector3 eulerAngles
        {
            get
            {
                float ex = MathF.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1));
                float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                static float Wrap(float radians) => (radians * Deg % 360 + 360) % 360;
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        // Turns the short way round.
        public static float LerpAngle(float a, float b, float t) => a + (((b - a) % 360 + 540) % 360 - 180) * Math.Clamp(t, 0, 1);

        public static float Floor(float f) => MathF.Floor(f);
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new();

        // max excluded
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        // max included
        public static float Range(float min, float max) => min + random.Next(int.MaxValue) / (float)(int.MaxValue - 1) * (max - min);
    }
}
