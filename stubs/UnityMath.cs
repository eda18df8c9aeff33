// Stand-in for Unity's math types: vectors, rotations, colours and random numbers, worked out with
// System.Numerics. Not Unity's code.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        internal Num.Vector3 N => new Num.Vector3(x, y, z);
        internal static Vector3 V(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => V(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => V(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => V(a.N * d);
        public static Vector3 operator *(float d, Vector3 a) => V(a.N * d);
        /// <summary>Equal within the length below which a difference has no direction.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude <= 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        /// <summary>
        /// Internal here, whereas Unity's magnitude is public.
        /// </summary>
        internal float magnitude => N.Length();
        public Vector3 normalized => magnitude > 1e-5f ? V(Num.Vector3.Normalize(N)) : new Vector3();

        public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.N, b.N);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => V(Num.Vector3.Lerp(a.N, b.N, Math.Clamp(t, 0, 1)));

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
        }

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        internal Num.Quaternion N => new Num.Quaternion(x, y, z, w);
        internal static Quaternion Q(Num.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion operator *(Quaternion a, Quaternion b) => Q(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.V(Num.Vector3.Transform(v.N, q.N));
        public static Quaternion Inverse(Quaternion q) => Q(Num.Quaternion.Inverse(q.N));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Q(Num.Quaternion.Slerp(a.N, b.N, Math.Clamp(t, 0, 1)));
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => Q(Num.Quaternion.Lerp(a.N, b.N, Math.Clamp(t, 0, 1)));

        /// <summary>Turns +z to forward with y up; a zero forward gives identity.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized.N;
            if (f == Num.Vector3.Zero) return identity;
            var r = Num.Vector3.Cross(Num.Vector3.UnitY, f);
            r = r.Length() < 1e-5f ? Num.Vector3.UnitX : Num.Vector3.Normalize(r);
            var u = Num.Vector3.Cross(f, r);
            return Q(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        /// <summary>Degrees 0 to 360, in Unity's order: z, then x, then y.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float ex = MathF.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1));
                float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                float Deg(float a) => (a * 180 / MathF.PI + 360) % 360;
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>The top is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>The top is included.</summary>
        public static float Range(float min, float max) => min + random.Next(int.MaxValue) / (float)(int.MaxValue - 1) * (max - min);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.magnitude > 1);
                return v;
            }
        }
    }
}
