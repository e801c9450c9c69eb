// Stand-in for the Unity engine's value types and settings (UnityEngine) that the scripts call:
// vectors, rotations, time, application and physics settings, the player log and JsonUtility
// (handed on to Newtonsoft.Json). A rotation is kept as its Euler angles, in Unity's order: about z,
// then x, then y.
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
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

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###})");
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(Vector3 euler) =>
            new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };

        static float Wrap(float angle) => (angle % 360 + 360) % 360;

        /// <summary>Turns by t of the shorter arc between the two, through unit quaternions; at a pitch of ±90° z reads back as 0.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            double[] p = Unit(a.eulerAngles), q = Unit(b.eulerAngles), r = new double[4];
            var dot = p[0] * q[0] + p[1] * q[1] + p[2] * q[2] + p[3] * q[3];
            // q and -q are one rotation: the sign picks the shorter arc.
            double angle = Math.Acos(Math.Min(Math.Abs(dot), 1)), sign = dot < 0 ? -1 : 1;
            double wp = 1 - t, wq = sign * t;
            if (angle > 1e-9)
            {
                wp = Math.Sin((1 - t) * angle) / Math.Sin(angle);
                wq = sign * Math.Sin(t * angle) / Math.Sin(angle);
            }
            for (var i = 0; i < 4; i++)
                r[i] = wp * p[i] + wq * q[i];
            double m12 = 2 * (r[1] * r[2] - r[3] * r[0]), m00 = 1 - 2 * (r[1] * r[1] + r[2] * r[2]), m20 = 2 * (r[0] * r[2] - r[3] * r[1]);
            var locked = Math.Abs(m12) > 0.999999;
            return Euler(new Vector3(Degrees(Math.Asin(Math.Clamp(-m12, -1, 1))),
                Degrees(locked ? Math.Atan2(-m20, m00) : Math.Atan2(2 * (r[0] * r[2] + r[3] * r[1]), 1 - 2 * (r[0] * r[0] + r[1] * r[1]))),
                locked ? 0 : Degrees(Math.Atan2(2 * (r[0] * r[1] + r[3] * r[2]), 1 - 2 * (r[0] * r[0] + r[2] * r[2])))));
        }

        /// <summary>(x, y, z, w) of the rotation about z, then x, then y.</summary>
        static double[] Unit(Vector3 e)
        {
            double hx = e.x * Math.PI / 360, hy = e.y * Math.PI / 360, hz = e.z * Math.PI / 360;
            double sx = Math.Sin(hx), cx = Math.Cos(hx), sy = Math.Sin(hy), cy = Math.Cos(hy), sz = Math.Sin(hz), cz = Math.Cos(hz);
            return new[] { cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz, cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz };
        }

        static float Degrees(double radians) => (float)(radians * 180 / Math.PI);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Time
    {
        internal static double time;
        public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() => Environment.Exit(0);
    }

    public static class Physics
    {
        public static bool autoSimulation { get; set; } = true;
    }

    /// <summary>The player log, on standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        readonly Task task;
        internal AsyncOperation(Task task) => this.task = task;
        public bool isDone => task.IsCompleted;
    }
}
