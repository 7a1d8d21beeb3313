// A plain stand-in for the Unity engine: the frame loop that Unity runs, time, input and the small static helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<Object> destroys = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static List<T> All<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Each call runs FixedUpdate, one physics step and Update exactly once, so one Frame is
        /// one fixed step of 0.02 s; Unity runs FixedUpdate and physics zero or more times per
        /// rendered frame, on their own clock.
        /// </summary>
        public static void Frame()
        {
            foreach (var behaviour in All<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var behaviour in All<MonoBehaviour>().Where(b => b.awoken && !b.started && b.enabled))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in All<MonoBehaviour>().Where(b => b.started && b.enabled))
            {
                Call(behaviour, "FixedUpdate");
            }
            Physics.Step();
            Physics.Mouse();
            foreach (var behaviour in All<MonoBehaviour>().Where(b => b.started && b.enabled))
            {
                Call(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && (!Object.Alive(coroutine.owner) || !coroutine.owner.gameObject.activeInHierarchy || !coroutine.routine.MoveNext()))
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (var animator in All<Animator>().Where(a => a.enabled))
            {
                animator.Advance();
            }
            foreach (var particles in All<ParticleSystem>().Where(p => p.isPlaying))
            {
                particles.time += Time.deltaTime;
            }
            foreach (var obj in destroys.ToList())
            {
                Kill(obj);
            }
            destroys.Clear();
            Input.NextFrame();
            Time.frameCount++;
        }

        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            Physics.Clear();
            Input.Clear();
            SceneManagement.SceneManager.active = null;
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.children.ForEach(c => Kill(c.gameObject));
            }
        }

        // Messages are found by name, as Unity finds them, since the scripts declare them private.
        internal static void Call(MonoBehaviour behaviour, string message, object arg = null)
        {
            var key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        internal static void Send(GameObject gameObject, string message, object arg, bool evenDisabled)
        {
            foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>().Where(b => b.awoken && (evenDisabled || b.enabled)))
            {
                Call(behaviour, message, arg);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02; in Unity it is the measured frame time outside FixedUpdate.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Stored but never read here; frames advance only when Frame is called.
        /// </summary>
        public static int targetFrameRate;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public enum KeyCode
    {
        C,
        Joystick1Button6,
        Mouse0
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    // A device stand-in: it answers from what the example or a test sets.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        public static Vector3 mousePosition;

        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void SetButton(string name, bool pressed)
        {
            if (pressed ? held.Add(name) : held.Remove(name))
            {
                (pressed ? down : up).Add(name);
            }
        }

        public static void SetKey(KeyCode key, bool pressed) => SetButton("key " + key, pressed);

        /// <summary>
        /// Unknown names give 0 or false here and axes jump straight to the set value, whereas
        /// Unity throws for an axis or button not defined in its input settings and can smooth
        /// keyboard axes.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetKey(KeyCode key) => held.Contains("key " + key);
        public static bool GetKeyDown(KeyCode key) => down.Contains("key " + key);
        public static bool GetKeyUp(KeyCode key) => up.Contains("key " + key);

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Clear()
        {
            axes.Clear();
            held.Clear();
            NextFrame();
            mousePosition = Vector3.zero;
            PSVita.PSVitaInput.touchesSecondary = new Touch[0];
        }
    }
}

namespace UnityEngine.PSVita
{
    public static class PSVitaInput
    {
        public static Touch[] touchesSecondary = new Touch[0];
    }
}
