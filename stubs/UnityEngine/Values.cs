// A plain stand-in for the Unity engine: the value types that the scripts use, with their real math.
using System;
using System.Globalization;

namespace UnityEngine {

    public struct Vector2 {
        public float x;
        public float y;

        public Vector2 (float x, float y) {
            this.x = x;
            this.y = y;
        }

        public override string ToString () {
            return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3 (float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero {
            get { return new Vector3 (0f, 0f, 0f); }
        }

        public Vector3 normalized {
            get {
                float length = (float)Math.Sqrt (x * x + y * y + z * z);
                // Only a zero length gives zero here; Unity also gives zero for lengths up to
                // 1e-5.
                return length > 0f ? this * (1f / length) : zero;
            }
        }

        public static Vector3 operator + (Vector3 a, Vector3 b) {
            return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator - (Vector3 a, Vector3 b) {
            return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator * (Vector3 v, float f) {
            return new Vector3 (v.x * f, v.y * f, v.z * f);
        }

        public static Vector3 operator * (float f, Vector3 v) {
            return v * f;
        }

        public override string ToString () {
            return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion (float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// Degrees; the rotation turns about z first, then x, then y.
        /// </summary>
        public static Quaternion Euler (float x, float y, float z) {
            return Product (Product (Axis (0f, 1f, 0f, y), Axis (1f, 0f, 0f, x)), Axis (0f, 0f, 1f, z));
        }

        public static Vector3 operator * (Quaternion q, Vector3 v) {
            Vector3 u = new Vector3 (q.x, q.y, q.z);
            Vector3 t = 2f * Cross (u, v);
            return v + q.w * t + Cross (u, t);
        }

        static Quaternion Axis (float x, float y, float z, float degrees) {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin (half);
            return new Quaternion (x * s, y * s, z * s, (float)Math.Cos (half));
        }

        static Quaternion Product (Quaternion a, Quaternion b) {
            return new Quaternion (
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static Vector3 Cross (Vector3 a, Vector3 b) {
            return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color (float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red {
            get { return new Color (1f, 0f, 0f, 1f); }
        }

        public static Color white {
            get { return new Color (1f, 1f, 1f, 1f); }
        }

        public static Color gray {
            get { return new Color (0.5f, 0.5f, 0.5f, 1f); }
        }

        public override string ToString () {
            return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Bounds {

        public Bounds (Vector3 center, Vector3 size) {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 center { get; set; }

        public Vector3 extents { get; set; }

        public Vector3 size {
            get { return extents * 2f; }
        }

        public Vector3 min {
            get { return center - extents; }
        }

        public Vector3 max {
            get { return center + extents; }
        }

        public bool Intersects (Bounds other) {
            return min.x <= other.max.x && max.x >= other.min.x
                && min.y <= other.max.y && max.y >= other.min.y
                && min.z <= other.max.z && max.z >= other.min.z;
        }

        public void Encapsulate (Vector3 point) {
            Vector3 low = new Vector3 (Math.Min (min.x, point.x), Math.Min (min.y, point.y), Math.Min (min.z, point.z));
            Vector3 high = new Vector3 (Math.Max (max.x, point.x), Math.Max (max.y, point.y), Math.Max (max.z, point.z));
            extents = (high - low) * 0.5f;
            center = low + extents;
        }
    }
}
