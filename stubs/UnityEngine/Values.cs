// Stand-in for Unity: vectors, colours and the engine's small static helpers.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float _r, float _g, float _b, float _a)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float value
        {
            get { return (float)random.NextDouble(); }
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        /// <summary>
        /// This value is fixed in this stub, whereas Unity reports each frame's measured duration.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// This is a fixed portrait size, whereas Unity reports the real window's pixel size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool pressed; // true in the one frame after a tap

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }
    }
}
