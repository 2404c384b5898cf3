// Stand-in for part of Unity: vectors, rotations about the axes, colours, Mathf and Random.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 normalized
        {
            get
            {
                float length = (float)System.Math.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? this / length : new Vector3(0, 0, 0);
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    /// <summary>
    /// Holds the rotation as Euler angles in degrees (z, then x, then y, as Unity applies them).
    /// </summary>
    public struct Quaternion
    {
        /// <summary>
        /// Unity's Quaternion stores x, y, z and w components; this one keeps only the angles
        /// given, so eulerAngles just wraps them into 0 to 360, and there is no multiplication with
        /// a vector.
        /// </summary>
        private Vector3 euler;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { euler = new Vector3(x, y, z) };
        }

        public Vector3 eulerAngles => new Vector3(Degrees(euler.x), Degrees(euler.y), Degrees(euler.z));

        internal Vector3 Forward()
        {
            double x = euler.x * System.Math.PI / 180, y = euler.y * System.Math.PI / 180;
            return new Vector3((float)(System.Math.Cos(x) * System.Math.Sin(y)), (float)-System.Math.Sin(x), (float)(System.Math.Cos(x) * System.Math.Cos(y)));
        }

        private static float Degrees(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Sin(float f) => (float)System.Math.Sin(f);
        public static float Cos(float f) => (float)System.Math.Cos(f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The max is exclusive.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>
        /// The max is inclusive.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * random.Next(int.MaxValue) / (float)(int.MaxValue - 1);
    }
}
