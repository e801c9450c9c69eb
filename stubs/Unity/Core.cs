// Stand-in for the Unity engine's value types and settings (UnityEngine) that the scripts call:
// vectors, rotations, time, application and physics settings, the player log and JsonUtility
// (handed on to Newtonsoft.Json). A rotation is kept as its Euler angles.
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

        /// <summary>The direction turned by t of the angle between a and b; the length interpolated.</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float la = a.magnitude, lb = b.magnitude;
            if (la < 1e-6f || lb < 1e-6f)
                return a + (b - a) * t;
            Vector3 from = a / la, to = b / lb;
            var cos = Math.Clamp(from.x * to.x + from.y * to.y + from.z * to.z, -1, 1);
            var across = to - from * cos;
            var turned = across.magnitude < 1e-6f ? from
                : from * (float)Math.Cos(Math.Acos(cos) * t) + across / across.magnitude * (float)Math.Sin(Math.Acos(cos) * t);
            return turned * (la + (lb - la) * t);
        }

        public override string ToString() => FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###})");
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(Vector3 euler) =>
            new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };

        static float Wrap(float angle) => (angle % 360 + 360) % 360;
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
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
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
