// Stand-in for the Unity engine: the host's side of it. It holds the scene and runs the frame loop
// at 1/60 s a frame, or the step the host sets; the host sets the input, runs frames and reads what
// was drawn and logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float step = 1.0f / 60;

        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>
        /// What the game did: levels asked for, sounds, particles, animations, spawns and the rest.
        /// </summary>
        public static readonly List<string> log = new List<string>();
        /// <summary>
        /// What the last frame showed on screen.
        /// </summary>
        public static readonly List<GUIDraw> drawn = new List<GUIDraw>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        /// <summary>
        /// A click at this screen point in the next frame's GUI.
        /// </summary>
        public static Vector2? click;
        public static object levelAsked;
        public static bool quitAsked;

        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> coroutines =
            new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Takes an object out of the scene, to be copied into it by Instantiate.
        /// </summary>
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
        }

        /// <summary>
        /// Empties the scene, as loading a level does.
        /// </summary>
        public static void Clear()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            doomed.Clear();
        }

        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void Step()
        {
            Time.time += step;
            Input.NextFrame();
            var scripts = Components<MonoBehaviour>();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in scripts) Send(script, "Update");
            foreach (var c in coroutines.Where(c => c.until <= Time.time).ToList())
            {
                coroutines.Remove(c);
                if (c.owner != null) Resume(c.owner, c.routine);
            }
            foreach (var script in scripts) Send(script, "LateUpdate");
            foreach (var body in Components<Rigidbody>()) body.transform.position += body.velocity * step;
            Touch();

            drawn.Clear();
            foreach (var shown in Components<Behaviour>().Where(b => b.enabled))
            {
                if (shown is GUITexture) drawn.Add(new GUIDraw("texture", shown.name, new Rect(0, 0, Screen.width, Screen.height)));
                if (shown is GUIText text) drawn.Add(new GUIDraw("label", text.text, new Rect()));
            }
            foreach (var script in scripts) Send(script, "OnGUI");
            GUI.groups.Clear();

            foreach (var o in doomed)
            {
                o.destroyed = true;
                if (o is GameObject gone && objects.Remove(gone)) log.Add("destroyed " + gone.name);
            }
            doomed.Clear();
            click = null;
        }

        internal static List<T> Components<T>()
        {
            return objects.SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>
        /// Calls a script's method by name, private ones too; an exception is printed and play goes on.
        /// </summary>
        internal static void Send(MonoBehaviour script, string methodName, params object[] args)
        {
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Safely(script, methodName, () => method.Invoke(script, args));
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            Safely(owner, "coroutine", () =>
            {
                if (routine.MoveNext())
                {
                    coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
                }
            });
        }

        static void Safely(MonoBehaviour script, string what, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Console.Error.WriteLine(script.name + " " + script.GetType().Name + "." + what + ": " + e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Sends OnTriggerEnter and OnTriggerExit to a trigger's scripts as other colliders start and
        /// stop overlapping it.
        /// </summary>
        static void Touch()
        {
            var colliders = Components<Collider>();
            var now = new HashSet<(Collider, Collider)>(
                from trigger in colliders
                where trigger.isTrigger
                from other in colliders
                where other.owner != trigger.owner &&
                    Vector3.SqrMagnitude(other.transform.position - trigger.transform.position) <
                    (trigger.radius + other.radius) * (trigger.radius + other.radius)
                select (trigger, other));
            foreach (var (trigger, other) in now.Except(touching)) Tell(trigger.owner, "OnTriggerEnter", other);
            foreach (var (trigger, other) in touching.Except(now)) Tell(trigger.owner, "OnTriggerExit", other);
            touching = now;
        }

        /// <summary>
        /// Calls the named method on every script of the object.
        /// </summary>
        internal static void Tell(GameObject target, string methodName, params object[] args)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, methodName, args);
            }
        }
    }
}
