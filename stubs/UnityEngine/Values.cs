// Stand-in for the Unity engine's value types and static services (vectors, rotations, colours,
// Mathf, Random, Time, Screen, Application, Debug). Not the real engine: plain versions of what the
// game's scripts call.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Turns z degrees about z, then x about x, then y about y.
        public static Quaternion Euler(Vector3 e) => Axis(0, 1, 0, e.y) * Axis(1, 0, 0, e.x) * Axis(0, 0, 1, e.z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color yellow => new Color(1, 1, 0, 1);
    }

    // Nothing reads a rectangle's values here: the blank screen has no pixels to pick from.
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // max is excluded; with max below min the result lies in (max, min].
        public static int Range(int min, int max) => max >= min ? min + rng.Next(max - min) : max + 1 + rng.Next(min - max);
    }

    public static class Time
    {
        /// <summary>
        /// Time.time follows the host's simulated clock, not real seconds since start as in Unity.
        /// </summary>
        public static float time => (float)Host.now;
        /// <summary>
        /// Every frame counts as one sixtieth of a second scaled by timeScale, where Unity measures
        /// the real time of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60 * timeScale;
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public static class Application
    {
        public static bool isPlaying => true;
        /// <summary>
        /// The path lies in the system temp folder and is created on each read, unlike Unity's
        /// fixed per-app folder.
        /// </summary>
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "kite-game", "files")).FullName;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }
}
