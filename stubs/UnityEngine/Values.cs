// A stand-in for the Unity engine: the values, maths and random numbers that src/ uses.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator /(Vector2 v, float d) => new Vector2(v.x / d, v.y / d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        // Degrees about z, then x, then y, in Unity's order.
        public static Quaternion Euler(Vector3 euler)
        {
            float half = MathF.PI / 360;
            float cx = MathF.Cos(euler.x * half), sx = MathF.Sin(euler.x * half);
            float cy = MathF.Cos(euler.y * half), sy = MathF.Sin(euler.y * half);
            float cz = MathF.Cos(euler.z * half), sz = MathF.Sin(euler.z * half);
            return new Quaternion
            {
                x = cy * sx * cz + sy * cx * sz,
                y = sy * cx * cz - cy * sx * sz,
                z = cy * cx * sz - sy * sx * cz,
                w = cy * cx * cz + sy * sx * sz
            };
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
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

        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Random
    {
        /// <summary>
        /// This is an unseeded System.Random with no InitState, so unlike Unity's Random a run's
        /// draws cannot be repeated from a seed.
        /// </summary>
        static readonly System.Random generator = new System.Random();

        // Both ends can come out, as in Unity.
        public static float Range(float min, float max) => min + (max - min) * generator.Next(int.MaxValue) / (int.MaxValue - 1f);

        // The top end is left out, as in Unity.
        public static int Range(int min, int max) => generator.Next(min, max);
    }
}
