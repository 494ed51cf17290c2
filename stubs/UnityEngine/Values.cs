// Stand-in for the Unity engine's value types and static helpers (Vector2/3, Quaternion, Rect, Ray,
// Mathf, Random, Time, Debug, yield instructions): plain, with only what the game's scripts call.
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 to = target - current;
            float distance = to.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + to * (maxDistanceDelta / distance);
        }

        public override string ToString() => "(" + Engine.Num(x) + ", " + Engine.Num(y) + ", " + Engine.Num(z) + ")";
    }

    /// <summary>A rotation, kept as its Euler angles: the scripts only copy rotations around.</summary>
    public struct Quaternion
    {
        internal Vector3 euler;

        internal Quaternion(Vector3 euler)
        {
            this.euler = euler;
        }

        public static Quaternion identity => new Quaternion(Vector3.zero);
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

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        /// <summary>
        /// With no collider this stub throws a NullReferenceException, where Unity returns null; it
        /// also skips the Rigidbody, whose transform Unity gives first when the hit collider has
        /// one.
        /// </summary>
        public Transform transform => collider.transform;
    }

    public enum Space
    {
        World,
        Self
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp01(float value) => Math.Max(0f, Math.Min(1f, value));
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>The int version excludes max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>
        /// This float version never returns max, since NextDouble stays below 1, while Unity's
        /// float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        internal static float scale = 1;

        public static float deltaTime { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            // This stub takes any value, where Unity rejects a scale below 0 or above 100 with an
            // error.
            set
            {
                if (scale == value)
                    return;
                scale = value;
                Engine.Print("timescale: " + Engine.Num(value));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);

        public static void LogError(object message) => Engine.Print("error: " + message);
    }

    public class Coroutine
    {
    }

    /// <summary>Waits in scaled time: frozen while Time.timeScale is 0.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
