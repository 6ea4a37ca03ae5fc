// Stand-in for the Unity engine: the value types the scripts use (vectors, rotation about z,
// colour, rectangles, bounds and Mathf). Written from what the scripts call, nothing more.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    /// <summary>A rotation about z, the only axis the scripts turn about; angle is in degrees.</summary>
    public struct Quaternion
    {
        public readonly float angle;

        Quaternion(float angle) { this.angle = angle; }

        public static Quaternion identity { get { return new Quaternion(0); } }

        /// <summary>
        /// Only the sign of axis.z is read: a negative z flips the angle, and x and y are ignored,
        /// so AngleAxis(30, (0, 0, -1)) holds -30. Unity builds a rotation about any axis.
        /// </summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis) { return new Quaternion(axis.z < 0 ? -angle : angle); }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

        public override string ToString() { return string.Format("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        internal bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }

        public override string ToString() { return string.Format("({0}, {1}, {2}, {3})", x, y, width, height); }
    }

    public struct Bounds
    {
        public Vector3 size;

        internal Bounds(Vector3 size) { this.size = size; }

        // Sprites here are centred on their pivot.
        public Vector3 min { get { return size * -0.5f; } }
        public Vector3 max { get { return size * 0.5f; } }
    }

    public static class Mathf
    {
        /// <summary>As in Unity, the sign of zero is 1.</summary>
        public static float Sign(float f) { return f >= 0 ? 1f : -1f; }
        public static float Abs(float f) { return Math.Abs(f); }
        /// <summary>
        /// With no values these throw from LINQ, whereas Unity's Mathf.Min and Max return 0.
        /// </summary>
        public static float Min(params float[] values) { return values.Min(); }
        public static float Max(params float[] values) { return values.Max(); }
    }
}
