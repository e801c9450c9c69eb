// Stand-in for the Unity player's loop: the host side, called by the start (example/) and the tests
// only. It runs the scripts' messages and coroutines frame by frame at Application.targetFrameRate,
// in real time, clears the scene, and draws the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>(), scripts = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static long frame;

        /// <summary>An object that is not part of the scene, to be instantiated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>As a scene load does, null List and array fields that the script serializes get an empty one.</summary>
        internal static void Added(MonoBehaviour script)
        {
            foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var type = field.FieldType;
                var list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && (list || type.IsArray) && field.GetValue(script) == null)
                    field.SetValue(script, list ? Activator.CreateInstance(type) : Array.CreateInstance(type.GetElementType(), 0));
            }
            fresh.Add(script);
        }

        /// <summary>One frame: Awake then Start for new scripts, Update, coroutines, LateUpdate.</summary>
        public static void Frame()
        {
            var clock = Stopwatch.StartNew();
            var starting = fresh.ToList();
            fresh.Clear();
            starting.ForEach(s => Send(s, "Awake"));
            starting.ForEach(s => Send(s, "Start"));
            scripts.AddRange(starting);
            Send("Update");
            foreach (var routine in routines.ToList())
                if (routine.Ready() && routine.Advance())
                    routines.Remove(routine);
            Send("LateUpdate");
            frame++;
            Time.time += Time.deltaTime;
            var rest = TimeSpan.FromSeconds(Time.deltaTime) - clock.Elapsed;
            if (rest > TimeSpan.Zero)
                Thread.Sleep(rest);
        }

        /// <summary>Runs frames until that much game time has gone by.</summary>
        public static void Run(float seconds)
        {
            for (var end = Time.time + seconds - Time.deltaTime / 2; Time.time < end;)
                Frame();
        }

        public static void Clear()
        {
            roots.Clear();
            fresh.Clear();
            scripts.Clear();
            routines.Clear();
        }

        static void Send(string message)
        {
            foreach (var script in scripts.ToList())
                if (script.enabled && script.gameObject.activeInHierarchy)
                    Send(script, message);
        }

        static void Send(MonoBehaviour script, string message)
        {
            try
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>The active ones of these objects, each followed by its active descendants.</summary>
        internal static IEnumerable<GameObject> Walk(IEnumerable<GameObject> objects)
        {
            foreach (var o in objects.ToList())
                if (o.activeSelf)
                {
                    yield return o;
                    foreach (var d in Walk(o.transform.children.Select(c => c.gameObject)))
                        yield return d;
                }
        }

        /// <summary>One line for each thing an active object shows, with the object's path.</summary>
        public static string Screen()
        {
            var screen = new StringBuilder();
            foreach (var o in Walk(roots))
            {
                var path = o.name;
                for (var p = o.transform.parent; p != null; p = p.parent)
                    path = p.name + "/" + path;
                var shown = o.components.Select(c => c.Show()).Where(s => s != null).ToList();
                if (o.components.Count == 1 && o.transform.childCount == 0)
                    shown.Add($"at {o.transform.position} turned {o.transform.rotation.eulerAngles} scale {o.transform.localScale}");
                foreach (var s in shown)
                    screen.AppendLine(path + ": " + s.Replace("\n", "\\n"));
            }
            return screen.ToString();
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            var started = new Routine(routine);
            if (!started.Advance())
                routines.Add(started);
        }

        /// <summary>A coroutine with the nested ones it waits on; yields null, WaitForSeconds or an AsyncOperation.</summary>
        class Routine
        {
            readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            object waitingOn;
            double until;
            long since;

            public Routine(IEnumerator routine) => stack.Push(routine);

            public bool Ready() => frame > since && (waitingOn is AsyncOperation operation ? operation.isDone : Time.time >= until);

            /// <summary>Runs up to the next wait; true once the coroutine has ended or thrown.</summary>
            public bool Advance()
            {
                try
                {
                    while (stack.Count > 0)
                    {
                        if (!stack.Peek().MoveNext())
                        {
                            stack.Pop();
                            continue;
                        }
                        waitingOn = stack.Peek().Current;
                        if (waitingOn is IEnumerator nested)
                        {
                            stack.Push(nested);
                            continue;
                        }
                        since = frame;
                        until = Time.time + (waitingOn is WaitForSeconds wait ? wait.seconds : 0);
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                return true;
            }
        }
    }
}
