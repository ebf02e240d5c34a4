// Stand-in for Unity's maths types (Vector2, Vector3, Quaternion, Rect, Mathf) and Random.
// System.Numerics does the work; only what the game's scripts call is here.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        internal N.Vector3 Num { get { return new N.Vector3(x, y, z); } }
        internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public static float Dot(Vector3 a, Vector3 b) { return N.Vector3.Dot(a.Num, b.Num); }
        public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a.Num, b.Num); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.Num - b.Num); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.Num + b.Num); }
        public static Vector3 operator *(Vector3 a, float d) { return From(a.Num * d); }
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        /// <summary>Degrees about z, then x, then y, as Unity applies them.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float r = System.MathF.PI / 180f;
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * r, x * r, z * r));
        }

        /// <summary>The rotation that turns +z to forward, keeping up as near as it can.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // A zero forward gives NaN from Normalize in this stub, where Unity logs a warning and
            // returns identity.
            N.Vector3 f = N.Vector3.Normalize(forward.Num);
            N.Vector3 right = N.Vector3.Cross(upwards.Num, f);
            if (right.LengthSquared() < 1e-8f) right = N.Vector3.UnitX;
            right = N.Vector3.Normalize(right);
            N.Vector3 u = N.Vector3.Cross(f, right);
            var m = new N.Matrix4x4(right.X, right.Y, right.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(m)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.q, b.q, System.Math.Clamp(t, 0f, 1f)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(N.Quaternion.Concatenate(b.q, a.q)); }
        public static Vector3 operator *(Quaternion a, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.Num, a.q)); }

        /// <summary>Degrees in 0..360 about x, y and z.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float x = q.X, y = q.Y, z = q.Z, w = q.W;
                float pitch = System.MathF.Asin(System.Math.Clamp(2f * (w * x - y * z), -1f, 1f));
                float yaw = System.MathF.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y));
                float roll = System.MathF.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z));
                return new Vector3(Deg(pitch), Deg(yaw), Deg(roll));
            }
        }

        static float Deg(float rad)
        {
            float d = rad * 180f / System.MathF.PI;
            return d < 0 ? d + 360f : d;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return System.Math.Abs(f); }
        public static float Clamp01(float f) { return System.Math.Clamp(f, 0f, 1f); }
    }

    /// <summary>Unity's Random: the int Range leaves out max, the float Range takes it in. seed restarts the sequence.</summary>
    public static class Random
    {
        static System.Random rng = new System.Random(0);
        static int seedValue;

        public static int seed
        {
            get { return seedValue; }
            set { seedValue = value; rng = new System.Random(value); }
        }

        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble never returns 1, so this Range never returns max and value below never
        /// returns 1, unlike Unity, where both the float Range and value can return their upper
        /// bound.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }
}
