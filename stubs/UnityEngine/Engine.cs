// A stand-in for the Unity engine, not the engine: the frame loop, time, input, level loading and
// the printed lines that take the place of speakers and a screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host drives: level builders in build order, the writer, frames.
    /// </summary>
    public static class Engine
    {
        public static TextWriter output;
        public static readonly List<Action> levels = new List<Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> pending = new List<(Object, float)>();
        internal static int load = -1;

        public static void Reset()
        {
            Unload();
            levels.Clear();
            load = -1;
            output = null;
            Time.frameCount = 0;
            Input.Reset();
        }

        /// <summary>
        /// Marks the object and its children as a prefab: out of the frame loop, cloned by
        /// Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject obj)
        {
            obj.prefab = true;
            foreach (GameObject child in obj.children)
                Prefab(child);
            return obj;
        }

        public static void Frame()
        {
            Time.frameCount++;
            Broadcast("Start");
            // FixedUpdate runs exactly once per frame here, unlike Unity, where it runs on its own
            // fixed step, zero or more times per frame; bodies then move by velocity alone, with
            // no gravity or collisions.
            Broadcast("FixedUpdate");
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
            Broadcast("Update");
            Broadcast("LateUpdate");
            EndOfFrame();
        }

        /// <summary>
        /// Carries out the destroys that are due and a pending level load.
        /// </summary>
        public static void EndOfFrame()
        {
            foreach ((Object obj, float due) entry in pending.Where(p => p.due <= Time.time).ToList())
            {
                pending.Remove(entry);
                if (!entry.obj.destroyed)
                    Remove(entry.obj, true);
            }
            if (load < 0)
                return;
            int level = load;
            load = -1;
            if (level >= levels.Count)
            {
                Log("there is no level " + level);
                return;
            }
            Unload();
            Application.loadedLevel = level;
            Log("loaded level " + level);
            levels[level]();
            Broadcast("Start");
        }

        internal static void Call(MonoBehaviour script, string method, object value)
        {
            if (script.destroyed || !script.enabled || !script.gameObject.activeInHierarchy)
                return;
            if (!script.started)
            {
                script.started = true;
                Invoke(script, "Start", null);
            }
            if (method != "Start")
                Invoke(script, method, value);
        }

        /// <summary>
        /// As in the engine, an exception in a script is printed and the frame goes on.
        /// </summary>
        static void Invoke(MonoBehaviour script, string method, object value)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { value }, null);
            } catch (Exception e)
            {
                Log("error in " + script.GetType().Name + "." + method + ": " + e.Message);
            }
        }

        static void Broadcast(string method)
        {
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
                Call(script, method, null);
        }

        static List<T> Live<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
        }

        static void Unload()
        {
            foreach (GameObject obj in objects.ToList())
                Remove(obj, false);
            pending.Clear();
        }

        static void Remove(Object obj, bool print)
        {
            if (obj is Component part)
            {
                part.gameObject.components.Remove(part);
                if (print)
                    Log("destroyed " + part.GetType().Name + " of " + part.name);
            } else
            {
                GameObject gone = (GameObject)obj;
                if (print)
                    Log("destroyed " + gone.name);
                foreach (GameObject child in gone.children)
                    Remove(child, false);
                foreach (Component each in gone.components)
                    each.destroyed = true;
                objects.Remove(gone);
            }
            obj.destroyed = true;
        }

        internal static void Log(string line)
        {
            output?.WriteLine(Time.time.ToString("0.000") + " " + line);
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }

        /// <summary>
        /// Fixed at 1/60 s whatever the real time, unlike Unity, where deltaTime is the measured
        /// length of the last frame; time is likewise frameCount / 60.
        /// </summary>
        public static float deltaTime => 1f / 60f;

        public static float time => frameCount / 60f;
    }

    /// <summary>
    /// Axis and button values are set by the host; a button counts as down in the first frame after
    /// it went down.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> pressed = new Dictionary<string, int>();
        static readonly HashSet<string> held = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        public static bool GetButtonDown(string buttonName) => pressed.TryGetValue(buttonName, out int frame) && frame == Time.frameCount;

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void SetButton(string buttonName, bool down)
        {
            if (down && held.Add(buttonName))
                pressed[buttonName] = Time.frameCount + 1;
            if (!down)
                held.Remove(buttonName);
        }

        internal static void Reset()
        {
            axes.Clear();
            pressed.Clear();
            held.Clear();
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index)
        {
            Engine.load = index;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360f + 360f) % 360f;
            if (delta > 180f)
                delta -= 360f;
            return a + delta * Math.Clamp(t, 0f, 1f);
        }

        public static float Abs(float f) => Math.Abs(f);

        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, so max is never returned, unlike Unity's float Range, which
        /// can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)source.NextDouble();

        public static int Range(int min, int max) => source.Next(min, max);
    }
}
