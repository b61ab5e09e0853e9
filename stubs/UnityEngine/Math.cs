// Stands in for the Unity engine: vectors, rotations, colours, Mathf, Random and Time (UnityEngine namespace).
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero vector gives NaN components here, unlike Unity, which returns the zero vector
        /// when the magnitude is very small.
        /// </summary>
        public Vector3 normalized => this / magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        // Equal within Unity's tolerance.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: roll about z, then pitch about x, then yaw about y; in degrees.
        public static Quaternion Euler(float x, float y, float z)
        {
            float h = MathF.PI / 360;
            return new Quaternion(0, MathF.Sin(y * h), 0, MathF.Cos(y * h))
                * new Quaternion(MathF.Sin(x * h), 0, 0, MathF.Cos(x * h))
                * new Quaternion(0, 0, MathF.Sin(z * h), MathF.Cos(z * h));
        }

        public Vector3 eulerAngles
        {
            get
            {
                float pitch = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
                float yaw = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float roll = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
        }

        // In 0..360, as Unity gives them.
        static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        // With the world's up; a zero direction gives identity.
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward == Vector3.zero) return identity;
            var f = forward.normalized;
            return Euler(-Degrees(MathF.Asin(f.y)), Degrees(MathF.Atan2(f.x, f.z)), 0);
        }

        // Along the shorter way, normalised.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            var q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
            float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color clear => new Color(0, 0, 0, 0);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float t) => Math.Clamp(t, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Min(float a, float b) => MathF.Min(a, b);
        public static int RoundToInt(float f) => (int)MathF.Round(f);

        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp01(t);
            t = -2 * t * t * t + 3 * t * t;
            return to * t + from * (1 - t);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is excluded.
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    // One frame is 0.02 s of unscaled time; deltaTime and time follow timeScale.
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This stub fixes the value at 0.02 and makes it read-only, unlike Unity, where
        /// fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }
}
